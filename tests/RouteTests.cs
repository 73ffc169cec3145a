/*
 * Checks the site's routes. The PayPal return path must map to Home/Process with its id and
 * outcome segments, and the root must map to Home/Index.
 */
using System.Web.Routing;
using Xunit;

namespace Campaign.Tests
{
    public class RouteTests
    {
        [Fact]
        public void PayPalReturnGoesToProcessAndRootToIndex()
        {
            RouteCollection routes = new RouteCollection();
            MvcApplication.RegisterRoutes(routes);

            RouteData payPal = routes.GetRouteData(Site.Request("~/Home/Process/7/cancel"));
            Assert.Equal("Home", payPal.Values["controller"]);
            Assert.Equal("Process", payPal.Values["action"]);
            Assert.Equal("7", payPal.Values["id"]);
            // The segment named success holds the outcome as text, here "cancel".
            Assert.Equal("cancel", payPal.Values["success"]);

            RouteData root = routes.GetRouteData(Site.Request("~/"));
            Assert.Equal("Home", root.Values["controller"]);
            Assert.Equal("Index", root.Values["action"]);
        }
    }
}
