using System;
using System.Configuration;
using System.Data.SQLite;
using System.IO;
using System.Reflection;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using Campaign.Controllers;
using Moq;
using Xunit;

// The tests share |DataDirectory| and the mail port: one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Campaign.Tests
{
    public static class Site
    {
        static Site()
        {
            // Mono's System.Web, once started outside a web host, swaps the configuration for the
            // machine's alone: start it here, then give back the test's own (src/Web.config).
            FieldInfo system = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.Static | BindingFlags.NonPublic);
            object own = system.GetValue(null);
            string started = HttpRuntime.AppDomainAppVirtualPath;
            system.SetValue(null, own);
        }

        public static HttpContextBase Request(string path)
        {
            Mock<HttpContextBase> context = new Mock<HttpContextBase>();
            context.Setup(c => c.Request.AppRelativeCurrentExecutionFilePath).Returns(path);
            context.Setup(c => c.Request.PathInfo).Returns("");
            context.Setup(c => c.Request.ApplicationPath).Returns("/");
            context.Setup(c => c.Request.Url).Returns(new Uri("http://campaign.test" + path.Substring(1)));
            context.Setup(c => c.Response.ApplyAppPathModifier(It.IsAny<string>())).Returns((string url) => url);
            return context.Object;
        }

        /// <summary>A HomeController on a request for ~/, with the site's routes and a new empty database.</summary>
        public static HomeController Controller()
        {
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(folder);
            AppDomain.CurrentDomain.SetData("DataDirectory", folder);
            using (SQLiteConnection connection = new SQLiteConnection("Data Source=" + Path.Combine(folder, "Campaign.db")))
            {
                connection.Open();
                string schema = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DonateModel.sql"));
                new SQLiteCommand(schema, connection).ExecuteNonQuery();
            }

            RouteCollection routes = new RouteCollection();
            MvcApplication.RegisterRoutes(routes);
            RequestContext request = new RequestContext(Request("~/"), new RouteData());
            HomeController controller = new HomeController();
            controller.ControllerContext = new ControllerContext(request, controller);
            controller.Url = new UrlHelper(request, routes);
            return controller;
        }
    }
}
