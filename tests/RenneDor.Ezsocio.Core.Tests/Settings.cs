using System;
using System.IO;
using System.Text.RegularExpressions;

namespace RenneDor.Ezsocio.Core.Tests
{
    /// <summary>
    /// Runs a job in a new application domain whose config file is App.config with one setting changed,
    /// since the library reads its settings through ConfigurationManager.
    /// </summary>
    public static class Settings
    {
        public static object With(string key, string value, Func<object> job)
        {
            var config = Path.GetTempFileName();
            File.WriteAllText(config, Regex.Replace(File.ReadAllText(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile),
                "(key=\"" + Regex.Escape(key) + "\" value=\")[^\"]*", "${1}" + value));
            var setup = new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = config };
            var domain = AppDomain.CreateDomain(key, null, setup);
            try
            {
                domain.SetData("job", job);
                domain.DoCallBack(Run);
                return domain.GetData("result");
            }
            finally
            {
                AppDomain.Unload(domain);
            }
        }

        private static void Run()
        {
            var domain = AppDomain.CurrentDomain;
            domain.SetData("result", ((Func<object>)domain.GetData("job"))());
        }
    }
}
