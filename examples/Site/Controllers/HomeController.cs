/*
 * Demo MVC actions, each of which exercises one helper of the library and writes its result as
 * plain text. Greeting looks up a resource, and Find reports the path of the view it finds. Cache
 * stores a value and reads it back through an ASP.NET cache policy. Themes works on the Unity
 * container that Application_Start keeps in application state. Roots prints the site's root paths.
 */
using System.Web.Mvc;
using ExampleSite.Models;
using Microsoft.Practices.EnterpriseLibrary.Caching;
using Microsoft.Practices.Unity;
using RenneDor.Ezsocio.Core;
using RenneDor.Ezsocio.Core.Caching;
using RenneDor.Ezsocio.Core.Web;

namespace ExampleSite.Controllers
{
    public class HomeController : Controller
    {
        public ActionResult Index()
        {
            return View();
        }

        public ActionResult Greeting(string id)
        {
            return Content(this.Resource("Welcome", id));
        }

        public ActionResult Find(string id)
        {
            // The as cast gives null both for a view that is not a WebFormView and for a missing
            // view, and either case prints "no view".
            var view = ViewUtils.FindView(ControllerContext, id).View as WebFormView;
            return Content(view == null ? "no view" : view.ViewPath);
        }

        public ActionResult Cache()
        {
            var policy = new AspNetCachePolicy();
            policy.Add("visits", 1);
            // A key that was never added returns null, so the ?? prints the word null. For
            // example, the action prints 1|null.
            return Content(policy.Get("visits") + "|" + (policy.Get("other") ?? "null"));
        }

        public ActionResult Themes()
        {
            var container = (IUnityContainer)HttpContext.Application["repositoryContainer"];
            var cache = container.Resolve<ThemeCache>();
            // The cache was built with the "UCenterCacheManager" dependency, and that name is
            // registered with a container-controlled lifetime, so this comparison is meant to be
            // true.
            var shared = cache.CacheManager == container.Resolve<ICacheManager>("UCenterCacheManager");
            cache.CacheManager.Add("theme", "Standard");
            // The count is taken right after the Add, and the last count is read after Flush, so
            // the two numbers show the cache before and after it is cleared.
            var count = cache.CacheManager.Count;
            cache.GetAllDependencies();
            cache.Flush();
            // ThemeCatalog is a container singleton, so Resolve returns the same instance that
            // ThemeCache was given, and its call count is visible here.
            var requests = ((ThemeCatalog)container.Resolve<IBusinessCache<string>>()).Requests;
            return Content(shared + "|" + count + "|" + requests + "|" + cache.CacheManager.Count);
        }

        public ActionResult Roots()
        {
            return Content(Utils.RelativeWebRoot + "|" + Utils.ThemesRoot + "|" + Utils.AbsoluteWebRoot);
        }
    }
}
