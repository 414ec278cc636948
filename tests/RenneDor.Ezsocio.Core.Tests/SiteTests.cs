/*
 * Hosts the example site in its own ASP.NET application domain and checks its rendered pages. The
 * fixture builds one SiteHost per test class, and each test calls Get to run a request path and
 * compare the output text.
 */
using System;
using System.IO;
using System.Web;
using System.Web.Hosting;
using Xunit;

namespace RenneDor.Ezsocio.Core.Tests
{
    /// <summary>
    /// Runs requests inside examples/Site, hosted in its own application domain by Mono's ASP.NET.
    /// </summary>
    public class SiteHost : MarshalByRefObject
    {
        /// <summary>
        /// Runs one request for the page path with an empty query string and returns everything the
        /// response wrote.
        /// </summary>
        public string Get(string page)
        {
            var writer = new StringWriter();
            HttpRuntime.ProcessRequest(new SimpleWorkerRequest(page, "", writer));
            return writer.ToString();
        }
    }

    public class SiteFixture
    {
        public readonly SiteHost Site;

        public SiteFixture()
        {
            // Climbs five levels from the test output folder to reach examples/Site.
            var site = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../examples/Site"));
            var assembly = typeof(SiteHost).Assembly.Location;
            // CreateApplicationHost loads SiteHost from the site's bin folder, so this test
            // assembly must be copied there first, overwriting any older copy.
            File.Copy(assembly, Path.Combine(site, "bin", Path.GetFileName(assembly)), true);
            Site = (SiteHost)ApplicationHost.CreateApplicationHost(typeof(SiteHost), "/", site);
        }
    }

    public class SiteTests : IClassFixture<SiteFixture>
    {
        private readonly SiteHost site;

        public SiteTests(SiteFixture fixture)
        {
            site = fixture.Site;
        }

        [Fact]
        public void BaseViewPageRendersInsideTheThemeMaster()
        {
            // The view's first paragraph must follow the theme master's head directly.
            Assert.Matches("<title>Standard theme</title>\\s*</head>\\s*<body>\\s*<p>", site.Get(""));
        }

        [Fact]
        public void ResourcesAreFormattedInViewsAndControllers()
        {
            Assert.Contains("<p>Welcome, visitor!</p>", site.Get(""));
            // A controller action returns the formatted resource string as the whole response.
            Assert.Equal("Welcome, you!", site.Get("Home/Greeting/you"));
        }

        [Fact]
        public void ViewsAreFoundWithPartialFallback()
        {
            Assert.Contains("<p>~/Views/Home/Index.aspx</p>", site.Get(""));
            Assert.Equal("~/Views/Home/Index.aspx", site.Get("Home/Find/Index"));
            // A name not found under Views/Home falls back to the Shared folder; an unknown name
            // yields "no view".
            Assert.Equal("~/Views/Shared/Menu.ascx", site.Get("Home/Find/Menu"));
            Assert.Equal("no view", site.Get("Home/Find/Missing"));
        }

        [Fact]
        public void AspNetCacheGivesBackWhatWasAdded()
        {
            // The page prints the cached value, then null, separated by a bar.
            Assert.Equal("1|null", site.Get("Home/Cache"));
        }

        [Fact]
        public void CacheBaseUsesTheContainersCacheManager()
        {
            // shared manager | items before Flush | catalog requests | items after Flush
            Assert.Equal("True|1|1|0", site.Get("Home/Themes"));
        }

        [Fact]
        public void SiteRootsComeFromSettingsAndRequest()
        {
            // The fields are the site root, the theme root and the absolute root built from the
            // request.
            Assert.Equal("/|/Themes/Standard/|http://127.0.0.1/", site.Get("Home/Roots"));
            // Outside a request there is no absolute root, so reading it throws.
            Assert.Throws<Exception>(() => Utils.AbsoluteWebRoot);
        }
    }
}
