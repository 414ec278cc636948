/*
 * Builds Unity containers from the "unity" configuration section, keyed by container name, and
 * caches them for the life of the process. A container is loaded from configuration the first time
 * its name is asked for. Every later call with that name returns the same context. Callers see
 * only IContainerContext, which forwards Resolve to the wrapped container.
 */
using System.Collections.Generic;
using System.Configuration;
using Microsoft.Practices.Unity;
using Microsoft.Practices.Unity.Configuration;

namespace RenneDor.Ezsocio.DependenceInjection
{
    /// <summary>
    /// 按名称提供配置文件unity节中的容器，每个容器只加载一次
    /// </summary>
    public static class ContainerManager
    {
        private static readonly Dictionary<string, IContainerContext> containers = new Dictionary<string, IContainerContext>();

        public static IContainerContext GetContainer(string name)
        {
            // The whole check-then-add runs under one lock, so two threads asking for a new name
            // at once load it only once.
            lock (containers)
            {
                IContainerContext container;
                if (!containers.TryGetValue(name, out container))
                {
                    var section = (UnityConfigurationSection)ConfigurationManager.GetSection("unity");
                    // The name picks the container element within the unity section.
                    container = new ContainerContext(new UnityContainer().LoadConfiguration(section, name));
                    containers.Add(name, container);
                }
                return container;
            }
        }

        private class ContainerContext : IContainerContext
        {
            private readonly IUnityContainer container;

            public ContainerContext(IUnityContainer container)
            {
                this.container = container;
            }

            public T Resolve<T>()
            {
                return container.Resolve<T>();
            }
        }
    }
}
