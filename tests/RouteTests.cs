using System.Web;
using System.Web.Routing;
using Moq;
using Xunit;

namespace Campaign.Tests
{
    public class RouteTests
    {
        public static HttpContextBase Request(string path)
        {
            Mock<HttpContextBase> context = new Mock<HttpContextBase>();
            context.Setup(c => c.Request.AppRelativeCurrentExecutionFilePath).Returns(path);
            context.Setup(c => c.Request.PathInfo).Returns("");
            context.Setup(c => c.Request.ApplicationPath).Returns("/");
            context.Setup(c => c.Request.Url).Returns(new System.Uri("http://campaign.test" + path.Substring(1)));
            context.Setup(c => c.Response.ApplyAppPathModifier(It.IsAny<string>())).Returns((string url) => url);
            return context.Object;
        }

        [Fact]
        public void PayPalReturnGoesToProcessAndRootToIndex()
        {
            RouteCollection routes = new RouteCollection();
            MvcApplication.RegisterRoutes(routes);

            RouteData payPal = routes.GetRouteData(Request("~/Home/Process/7/cancel"));
            Assert.Equal("Home", payPal.Values["controller"]);
            Assert.Equal("Process", payPal.Values["action"]);
            Assert.Equal("7", payPal.Values["id"]);
            Assert.Equal("cancel", payPal.Values["success"]);

            RouteData root = routes.GetRouteData(Request("~/"));
            Assert.Equal("Home", root.Values["controller"]);
            Assert.Equal("Index", root.Values["action"]);
        }
    }
}
