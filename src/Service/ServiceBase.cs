/*
 * Base class for services. It resolves repositories and other services from named
 * dependency-injection containers and raises save events that subclasses fire around their
 * updates. LoadRepository and LoadService look up the container by name on every call and ask it
 * to resolve the requested type. The protected On methods raise BeforeUpdated, AfterUpdated and
 * UpdateFailed only when a handler is attached, and they pass the affected object both as the
 * sender and as the event payload.
 */
using System;
using RenneDor.Ezsocio.Core.Common;
using RenneDor.Ezsocio.DependenceInjection;

namespace RenneDor.Ezsocio.Core.Service
{
    
    public abstract class ServiceBase
    {
        public TRepository LoadRepository<TRepository>()
        {
            // Repositories come from the container named "repositoryContainer" and services from
            // "serviceContainer"; each name must match a container known to ContainerManager.
            IContainerContext container =ContainerManager.GetContainer("repositoryContainer");
            return container.Resolve<TRepository>();
        }
        public TService LoadService<TService>()
        {
            IContainerContext container = ContainerManager.GetContainer("serviceContainer");
            return container.Resolve<TService>();
        }
        #region Event Definition
        /// <summary>
        /// Occurs when service has entity(ies) which will be processed.
        /// </summary>
        public event EventHandler<SavedEventArgs> BeforeUpdated;

        /// <summary>
        /// Occurs when update entity(ies) successfully.
        /// </summary>
        public event EventHandler<SavedEventArgs> AfterUpdated;

        /// <summary>
        /// Occurs when update entity(ies) Failed.
        /// </summary>
        public event EventHandler<FailedEventArgs> UpdateFailed;
        #endregion

        #region Invoke Events
        protected virtual void OnBeforeUpdated(object obj, SaveAction action)
        {
            // The null check skips raising the event when no subscriber is attached.
            if (BeforeUpdated != null)
            {
                BeforeUpdated(obj, new SavedEventArgs(obj, action));
            }
        }
        protected virtual void OnAfterUpdated(object obj, SaveAction action)
        {
            if (AfterUpdated != null)
            {
                AfterUpdated(obj, new SavedEventArgs(obj, action));
            }
        }
        /// <summary>
        /// This raises UpdateFailed; sender is passed both as the event source and as the data in
        /// FailedEventArgs, along with the exception.
        /// </summary>
        protected virtual void OnSaveFailed(object sender, Exception exception)
        {
            if (UpdateFailed != null)
            {
                UpdateFailed(sender, new FailedEventArgs(sender, exception));
            }
        }
        #endregion
    }
}
