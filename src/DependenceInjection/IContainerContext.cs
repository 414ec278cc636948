/*
 * Exposes only Resolve<T>, which ContainerManager forwards to a Unity container.
 */
namespace RenneDor.Ezsocio.DependenceInjection
{
    /// <summary>
    /// 依赖注入容器上下文
    /// </summary>
    public interface IContainerContext
    {
        T Resolve<T>();
    }
}
