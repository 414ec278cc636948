/*
 * View lookup helpers for the WebForms view engine. One reports the path of the view being
 * rendered; the other finds a view by name and falls back to a partial view.
 */
using System.Linq;
using System.Web.Mvc;

namespace RenneDor.Ezsocio.Core.Web
{
    public class ViewUtils
    {
        /// <summary>
        /// 获取视图所在的相对路径
        /// </summary>
        /// <param name="helper"></param>
        /// <returns></returns>
        public static string GetVirtualPath(HtmlHelper helper)
        {
            // Stays null unless the view context holds a Controller and the view is a WebFormView.
            string path = null;
            Controller controller = helper.ViewContext.Controller as Controller;
            if (controller != null)
            {
                WebFormView wfv = helper.ViewContext.View as WebFormView;
                if (wfv != null)
                {
                    path = wfv.ViewPath;
                }
            }
            return path;
        }


        public static ViewEngineResult FindView(ControllerContext controllerContext, string viewName)
        {
            // SingleOrDefault throws when more than one engine is registered and yields null when
            // none is. The cast also yields null for any engine that is not a WebFormViewEngine.
            WebFormViewEngine viewEngine = ViewEngines.Engines.SingleOrDefault() as WebFormViewEngine;
            ViewEngineResult viewResult = viewEngine.FindView(controllerContext, viewName, "", false);
            if (viewResult.View == null)
            {
                //fall back to partial view
                viewResult = viewEngine.FindPartialView(controllerContext, viewName, false);
            }
            return viewResult;
        }

    }
}
