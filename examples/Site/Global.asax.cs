/*
 * Sets up the site at start-up. It maps the default route and leaves one WebForm view engine that
 * looks in the controller's own folder and then in Shared. It builds a Unity container with
 * singleton registrations, which HomeController.Themes reads back from the "repositoryContainer"
 * application key.
 */
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using ExampleSite.Models;
using Microsoft.Practices.EnterpriseLibrary.Caching;
using Microsoft.Practices.Unity;
using RenneDor.Ezsocio.Core.Caching;

namespace ExampleSite
{
    public class MvcApplication : HttpApplication
    {
        protected void Application_Start()
        {
            RouteTable.Routes.MapRoute("Default", "{controller}/{action}/{id}",
                new { controller = "Home", action = "Index", id = UrlParameter.Optional });

            // ViewUtils.FindView takes the single engine: pages are views, user controls partial views.
            ViewEngines.Engines.Clear();
            ViewEngines.Engines.Add(new WebFormViewEngine { ViewLocationFormats = new[] { "~/Views/{1}/{0}.aspx", "~/Views/Shared/{0}.aspx" } });

            var container = new UnityContainer();
            // This name must match the Dependency attribute on ThemeCache's constructor. Otherwise
            // the constructor gets a different manager, or none.
            container.RegisterType<ICacheManager, CacheManager>("UCenterCacheManager", new ContainerControlledLifetimeManager());
            container.RegisterType<IBusinessCache<string>, ThemeCatalog>(new ContainerControlledLifetimeManager());
            Application["repositoryContainer"] = container;
        }
    }
}
