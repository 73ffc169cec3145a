/*
 * Tests the donate action and its model rules. A valid donation is stored in its initial state
 * with a count of zero, and the action redirects to a PayPal URL. That URL's query carries the
 * configured business and item, the amount, and return links built from the stored id. A
 * model-state error returns the same form and model and stores nothing. The data annotations
 * require city, state and zip, and an area code of three digits.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using Campaign.Controllers;
using Campaign.Models;
using Campaign.Properties;
using Campaign.Repository;
using Xunit;

namespace Campaign.Tests
{
    public class DonateTests
    {
        /// <summary>
        /// Builds a valid sample donation that ProcessTests also use. State is left at the model's
        /// own default, which the validation test sets to null to get its error.
        /// </summary>
        internal static DonateModel Donation()
        {
            return new DonateModel { FirstName = "Jane", LastName = "Doe", City = "Austin", Zip = "78701", Amount = 25.50m };
        }

        [Fact]
        public void DonationIsStoredAndSentToPayPal()
        {
            HomeController controller = Site.Controller();

            // The cast fails the test if a valid donation gets anything but a redirect.
            RedirectResult result = (RedirectResult)controller.Index(Donation());

            // Single checks that exactly one row was written, and a new context reads it back from
            // the database.
            DonateModel stored = new DonateContext().DonateModels.Single();
            Assert.Equal(DonateState.Initial, (DonateState)stored.PaymentProgress);
            Assert.Equal(0, stored.Count);
            Assert.StartsWith(Settings.Default.PayPalCCUrl + "cmd=_xclick&", result.Url);
            // Cutting off the configured base URL leaves the query for ParseQueryString, which
            // also decodes the encoded return links.
            NameValueCollection query = HttpUtility.ParseQueryString(result.Url.Substring(Settings.Default.PayPalCCUrl.Length));
            Assert.Equal(Settings.Default.PayPalEmail, query["business"]);
            Assert.Equal(Settings.Default.PayPalItemName, query["item_name"]);
            Assert.Equal("25.50", query["amount"]);
            // Return links are absolute on the mocked host campaign.test, with the id and the
            // outcome word as path segments.
            Assert.Equal("http://campaign.test/Home/Process/" + stored.Id + "/success", query["return"]);
            Assert.Equal("http://campaign.test/Home/Process/" + stored.Id + "/cancel", query["cancel_return"]);
        }

        [Fact]
        public void InvalidDonationShowsTheFormAgainAndStoresNothing()
        {
            HomeController controller = Site.Controller();
            DonateModel model = Donation();
            // Calling the action directly runs no model binding or validation, so the error is
            // added by hand to make ModelState invalid.
            controller.ModelState.AddModelError("City", "The City field is required.");

            ViewResult result = (ViewResult)controller.Index(model);

            // An empty ViewName means the action's default view, the form itself.
            Assert.Equal("", result.ViewName);
            Assert.Same(model, result.Model);
            Assert.Empty(new DonateContext().DonateModels);
        }

        [Fact]
        public void CityStateZipAreRequiredAndAreaCodeHasThreeDigits()
        {
            DonateModel model = new DonateModel { State = null, PhoneAreaCode = "12" };
            List<ValidationResult> results = new List<ValidationResult>();

            // Passing true checks every validation attribute, not only Required, so the area
            // code's length is tested too.
            Assert.False(Validator.TryValidateObject(model, new ValidationContext(model, null, null), results, true));
            // The names are sorted so the check does not depend on the order the rules run in.
            Assert.Equal(new[] { "City", "PhoneAreaCode", "State", "Zip" }, results.SelectMany(r => r.MemberNames).OrderBy(n => n));

            model = Donation();
            model.PhoneAreaCode = "512";
            // results still holds the earlier errors, because TryValidateObject only appends, so
            // only the return value is checked.
            Assert.True(Validator.TryValidateObject(model, new ValidationContext(model, null, null), results, true));
        }
    }
}
