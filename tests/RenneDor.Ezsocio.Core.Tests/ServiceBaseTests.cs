/*
 * Checks that ServiceBase resolves its repository and service through configuration and raises its
 * save events in order. ItemService exposes the protected loaders and event raisers so the test
 * can drive them directly.
 */
using System;
using System.Collections.Generic;
using RenneDor.Ezsocio.Core.Common;
using RenneDor.Ezsocio.Core.Repository;
using RenneDor.Ezsocio.Core.Service;
using Xunit;

namespace RenneDor.Ezsocio.Core.Tests
{
    public class ItemService : ServiceBase
    {
        public RepositoryBase Repository() { return LoadRepository<RepositoryBase>(); }
        public ServiceBase Service() { return LoadService<ServiceBase>(); }

        /// <summary>
        /// Raises BeforeUpdated first, then AfterUpdated when error is null, or UpdateFailed
        /// carrying the error otherwise.
        /// </summary>
        public void Save(object item, Exception error)
        {
            OnBeforeUpdated(item, SaveAction.Update);
            if (error == null) OnAfterUpdated(item, SaveAction.Update);
            else OnSaveFailed(item, error);
        }
    }

    public class ServiceBaseTests
    {
        [Fact]
        public void LoadsConfiguredRepositoryAndServiceAndRaisesItsEvents()
        {
            var service = new ItemService();
            // Configuration maps the requested base types to these concrete classes.
            Assert.IsType<ItemRepository>(service.Repository());
            Assert.IsType<ItemService>(service.Service());

            var seen = new List<string>();
            service.BeforeUpdated += (s, e) => seen.Add("before " + e.Data + " " + e.Action);
            service.AfterUpdated += (s, e) => seen.Add("after " + e.Data + " " + e.Action);
            service.UpdateFailed += (s, e) => seen.Add("failed " + e.Data + " " + e.Exception.Message);
            service.Save("a", null);
            service.Save("b", new InvalidOperationException("broken"));
            // A failed save still raises BeforeUpdated but never AfterUpdated.
            Assert.Equal(new[] { "before a Update", "after a Update", "before b Update", "failed b broken" }, seen);
        }
    }
}
