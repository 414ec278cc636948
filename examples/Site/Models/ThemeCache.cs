/*
 * Theme caching for the demo site. ThemeCatalog is the data source, and it counts each GetAllData
 * call in Requests. ThemeCache gets its cache manager through the named Unity dependency and makes
 * that manager public for the controller.
 */
using System.Collections.Generic;
using Microsoft.Practices.EnterpriseLibrary.Caching;
using Microsoft.Practices.Unity;
using RenneDor.Ezsocio.Core.Caching;

namespace ExampleSite.Models
{
    /// <summary>
    /// The site's themes, the data the theme cache depends on.
    /// </summary>
    public class ThemeCatalog : IBusinessCache<string>
    {
        public int Requests { get; private set; }

        public List<string> GetAllData()
        {
            Requests++;
            return new List<string> { "Standard" };
        }
    }

    public class ThemeCache : CacheBase<string>
    {
        [InjectionConstructor]
        public ThemeCache([Dependency("UCenterCacheManager")] ICacheManager cacheManager)
            : base(cacheManager)
        {
        }

        /// <summary>
        /// The new modifier hides the base member so that callers outside the class can reach the
        /// same manager instance.
        /// </summary>
        public new ICacheManager CacheManager
        {
            get { return base.CacheManager; }
        }
    }
}
