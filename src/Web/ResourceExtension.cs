/*
 * Fetches localized strings for views and controllers through ASP.NET resource expressions. Both
 * Resource overloads normalize the key with GetExpression, then GetResource parses it with
 * ResourceExpressionBuilder. It reads a global resource when a class key is present, otherwise a
 * local resource for the virtual path, and formats the result with the caller's args in the
 * current culture.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Compilation;
using System.Web.Mvc;

namespace RenneDor.Ezsocio.Core.Web
{
    /// <summary>
    /// 访问本地化资源
    /// </summary>
    public static class ResourceExtension
    {
        /// <summary>
        /// 指定视图访问本地化资源
        /// </summary>
        /// <param name="helper"></param>
        /// <param name="expression"></param>
        /// <param name="args"></param>
        /// <returns></returns>
        public static string Resource(this HtmlHelper helper, string expression, params object[] args)
        {
            // The view's own virtual path lets local resources resolve against that view.
            string virtualPath = ViewUtils.GetVirtualPath(helper);
            return GetResource(helper.ViewContext.HttpContext, GetExpression(expression), virtualPath, args);
        }
        /// <summary>
        /// 指定控制器访问本地化资源
        /// </summary>
        /// <param name="controller"></param>
        /// <param name="expression"></param>
        /// <param name="args"></param>
        /// <returns></returns>
        public static string Resource(this Controller controller, string expression, params object[] args)
        {
            // A controller has no view file, so the application root serves as the path for local
            // lookups.
            string virtualPath = "~/";
            return GetResource(controller.HttpContext, GetExpression(expression), virtualPath, args);
        }

        /// <summary>
        /// A missing resource yields a null format string, and string.Format then throws
        /// ArgumentNullException.
        /// </summary>
        private static string GetResource(HttpContextBase httpContext, string expression, string virtualPath, object[] args)
        {

            ExpressionBuilderContext context = new ExpressionBuilderContext(virtualPath);
            ResourceExpressionBuilder builder = new ResourceExpressionBuilder();
            ResourceExpressionFields fields = builder.ParseExpression(expression, typeof(string), context) as ResourceExpressionFields;

            // A class key selects a global resource file; because GetExpression adds labels to
            // bare keys, those always take this branch.
            if (!string.IsNullOrEmpty(fields.ClassKey))
                return string.Format((string)httpContext.GetGlobalResourceObject(fields.ClassKey, fields.ResourceKey,
                                                                 System.Globalization.CultureInfo.CurrentCulture), args);

            return string.Format((string)httpContext.GetLocalResourceObject(virtualPath, fields.ResourceKey,
                                                                  System.Globalization.CultureInfo.CurrentCulture), args);
        }

        /// <summary>
        /// 构造表达式
        /// </summary>
        /// <param name="expression"></param>
        /// <returns></returns>
        private static string GetExpression(string expression)
        {
            // A comma means the caller already gave class and key; for example Title becomes
            // "labels, Title", read from the global labels resources.
            if (expression.Contains(','))
                return expression;

            return "labels, " + expression;
        }
    }
}
