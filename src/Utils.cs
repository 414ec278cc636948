/*
 * Central access to site-wide settings: the virtual root and theme paths, the absolute site URL,
 * the database connection string and the password storage format, all read from application
 * configuration. The two paths are resolved once and kept in static fields. The absolute URL is
 * cached per request in HttpContext.Items.
 */
using System;
using System.Configuration;
using System.Web;
using RenneDor.Ezsocio.Core.Security;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;

namespace RenneDor.Ezsocio.Core
{
    public static class Utils
    {
        #region methods
        private static string _RelativeWebRoot;
        /// <summary>
        /// 系统相对根路径
        /// </summary>
        public static string RelativeWebRoot
        {
            get
            {
                // Resolved on first read and kept for the life of the process, so a changed
                // setting takes effect only after an application restart.
                if (_RelativeWebRoot == null)
                    _RelativeWebRoot = VirtualPathUtility.ToAbsolute(ConfigurationManager.AppSettings["RenneDor.Ezsocio.VirtualPath"]);
                return _RelativeWebRoot;
            }
        }

        private static string _ThemesRoot;
        /// <summary>
        /// 系统主题路径
        /// </summary>
        public static string ThemesRoot
        {
            get
            {
                if (_ThemesRoot == null)
                    _ThemesRoot = VirtualPathUtility.ToAbsolute(ConfigurationManager.AppSettings["RenneDor.Ezsocio.ThemesPath"]);
                return _ThemesRoot;
            }
        }

        /// <summary>
        /// 系统绝对URL
        /// </summary>
        public static Uri AbsoluteWebRoot
        {
            get
            {
                HttpContext context = HttpContext.Current;

                if (context == null)
                    throw new Exception("当前HttpContext为空");

                //访问一次后缓存以提高性能
                if (context.Items["absoluteurl"] == null)
                    context.Items["absoluteurl"] = new Uri(context.Request.Url.GetLeftPart(UriPartial.Authority) + Utils.RelativeWebRoot);

                return context.Items["absoluteurl"] as Uri;
            }
        }

        /// <summary>
        /// 数据库连接字符串
        /// </summary>
        public static string DatabaseConnectionString
        {
            // Read on every access. This throws NullReferenceException if no connection string has
            // that name.
            get { return ConfigurationManager.ConnectionStrings["RenneDor.Ezsocio.DBConnection"].ConnectionString; }
        }

        /// <summary>
        /// 密码存储格式
        /// </summary>
        public static PasswordFormat PasswordFormat
        {
            get
            {
                string passwordFormat = ConfigurationManager.AppSettings["RenneDor.Ezsocio.PasswordFormat"];
                PasswordFormat result = PasswordFormat.Clear;
                // Only the exact, case-sensitive values Encrypted and Hashed change the result. A
                // missing value or any other value falls back to Clear.
                switch (passwordFormat)
                {
                    case "Encrypted":
                        result = PasswordFormat.Encrypted;
                        break;
                    case "Hashed":
                        result = PasswordFormat.Hashed;
                        break;
                }
                return result;
            }
        }

        #endregion

    }
}
