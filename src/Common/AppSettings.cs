/*
 * Reads entries from the application's appSettings section and exposes them as typed static
 * properties. Each property calls GetValue on every access and converts the text there. GetValue
 * turns a missing or empty entry into String.Empty, so the string properties never return null.
 * SendLetter treats an empty entry as false, while the int and bool properties throw
 * FormatException when their entry is empty.
 */
using System;
using System.Configuration;

namespace RenneDor.Ezsocio.Core.Common
{
    /// <summary>
    /// get settings value.
    /// </summary>
    public static class AppSettings
    {
        public static string ConnectionString
        {
            get
            {
                // Returns the appSettings value stored under this key as it stands; nothing is
                // read from the connectionStrings section.
                return GetValue("RepositoryConnectionName");
            }
        }

        public static bool SendLetter
        {
            get
            {
                var bValue = GetValue("sendLetter");
                // A missing or empty "sendLetter" entry means false. Any other text goes to
                // Boolean.Parse, which accepts "true" or "false" in any letter case and throws on
                // anything else.
                if (String.IsNullOrEmpty(bValue))
                {
                    return false;
                }
                else
                {
                    return Boolean.Parse(bValue);
                }
            }
        }

        public static string FromEmailAddress
        {
            get
            {
               return GetValue("RenneDor.Ezsocio.FromAddress");
            }
        }

        public static string EmailHost
        {
            get { return GetValue("RenneDor.Ezsocio.EmailHost"); }
        }

        public static int EmailPort
        {
            // A missing entry reaches Int32.Parse as an empty string and throws FormatException.
            get { return Int32.Parse(GetValue("RenneDor.Ezsocio.EmailPort")); }
        }

        public static string EmailUser
        {
            get { return GetValue("RenneDor.Ezsocio.EmailUser"); }
        }

        public static string EmailPassword
        {
            get { return GetValue("RenneDor.Ezsocio.EmailPassword"); }
        }

        public static bool EnableSSL
        {
            // This has no empty check like SendLetter's, so a missing entry makes Boolean.Parse
            // throw.
            get { return Boolean.Parse(GetValue("RenneDor.Ezsocio.EnableSSL")); }
        }

        public static string MainDomain
        {
            get { return GetValue("RenneDor.Ezsocio.MainDomain"); }
        }

        public static string DefaultCulture
        {
            get { return GetValue("RenneDor.Ezsocio.DefaultCulture"); }
        }

        public static int MaxImageSize
        {
            // A missing entry throws FormatException; "abc" would also throw.
            get { return Int32.Parse(GetValue("RenneDor.Ezsocio.MaxImageSize")); }
        }

        public static string SupportImageType
        {
            get { return GetValue("RenneDor.Ezsocio.SupportImageType"); }
        }

        /// <summary>
        /// A missing key (null) and an empty value both come back as String.Empty, so callers only
        /// need to test for empty.
        /// </summary>
        public static string GetValue(string key)
        {
            var settingValue =ConfigurationManager.AppSettings[key];
            if (String.IsNullOrEmpty(settingValue))
            {
                return String.Empty;
            }
            else
            {
                return settingValue;
            }
        }
    }
}
