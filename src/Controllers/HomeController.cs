/*
 * Handles the donation flow: a form post is validated, stored as a DonateModel, and the browser is
 * redirected to PayPal with return and cancel links that point back to Process carrying the new
 * record's id. Process records the outcome once per record. On the first visit for an id it marks
 * the record Paid or Cancelled, increments Count and saves. After a payment it also mails the
 * donor details to the admin address. SendEmail returns null on success or the exception text,
 * which Process puts in ViewBag.Error for the Index view.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using Campaign.Repository;
using Campaign.Models;
using System.Net.Mail;
using Campaign.Properties;

namespace Campaign.Controllers
{
    public class HomeController : Controller
    {
        //
        // GET: /Home/

        public ActionResult Index()
        {
            return View();
        }

        [HttpPost]
        public ActionResult Index(DonateModel model)
        {
            // Input that fails validation, such as a missing City, State or Zip, is shown again
            // with its errors, and nothing is saved.
            if (!ModelState.IsValid)
            {
                return View(model);
            }

            model.Modified = DateTime.Now;
            using (DonateContext dc = new DonateContext())
            {
                // The record is saved before the PayPal URL is built, because both return links
                // carry model.Id as it stands after SaveChanges.
                dc.DonateModels.AddObject(model);
                dc.SaveChanges();
            }

            // Text is appended straight after PayPalCCUrl, so that setting must end with "?", as
            // its default does. Each value is URL-encoded, so the absolute return links travel as
            // single query parameters.
            string url = Settings.Default.PayPalCCUrl + "cmd=_xclick"
                + "&business=" + HttpUtility.UrlEncode(Settings.Default.PayPalEmail)
                + "&item_name=" + HttpUtility.UrlEncode(Settings.Default.PayPalItemName)
                + "&amount=" + HttpUtility.UrlEncode(model.Amount.ToString())
                + "&return=" + HttpUtility.UrlEncode(PayPalReturnUrl(model.Id, "success"))
                + "&cancel_return=" + HttpUtility.UrlEncode(PayPalReturnUrl(model.Id, "cancel"));
            return Redirect(url);
        }

        private string PayPalReturnUrl(int id, string success)
        {
            return Url.RouteUrl("PayPal", new { controller = "Home", action = "Process", id = id, success = success }, Request.Url.Scheme);
        }


        #region PayPal Return
        /// <summary>
        /// Any value of success other than "success" or "cancel", and any id of zero or less,
        /// changes nothing and only shows the form.
        /// </summary>
        public ActionResult Process(int id, string success)
        {
            switch (success)
            {
                case "success":
                    {
                        if (id > 0)
                        {
                            using (DonateContext dc = new DonateContext())
                            {
                                // Single throws if no record has this id.
                                DonateModel dm = dc.DonateModels.Single(d => d.Id == id);

                                // Count works as a once-only guard. For example, a record at Count
                                // 0 becomes Paid with Count 1, and a reload sees 1, so it neither
                                // changes state nor sends a second email.
                                if (dm.Count == 0)
                                {
                                    dm.PaymentProgress = DonateState.Paid;
                                    dm.Modified = DateTime.Now;
                                    dm.Count = dm.Count + 1;
                                    dc.SaveChanges();

                                    // The email is sent only after the Paid state is saved, so a
                                    // mail failure does not undo the payment state.
                                    ViewBag.Error = SendEmail(dm);
                                }
                            }
                        }
                        break;
                    }
                case "cancel":
                    {
                        if (id > 0)
                        {
                            using (DonateContext dc = new DonateContext())
                            {
                                DonateModel dm = dc.DonateModels.Single(d => d.Id == id);

                                // This is the same once-only guard, so a cancel that comes after a
                                // recorded payment leaves the record as Paid.
                                if (dm.Count == 0)
                                {
                                    dm.PaymentProgress = DonateState.Cancelled;
                                    dm.Modified = DateTime.Now;
                                    dm.Count = dm.Count + 1;
                                    dc.SaveChanges();
                                }
                            }
                        }
                        break;
                    }
            }
            // Both outcomes render the Index view rather than a separate confirmation page.
            return View("Index");
        }

        /// <summary>
        /// Every exception raised while building or sending the message is caught and returned as
        /// text, so this method does not throw.
        /// </summary>
        private string SendEmail(DonateModel model)
        {
            try
            {
                using (MailMessage oMessage = new MailMessage())
                using (SmtpClient oSmtp = new SmtpClient(Settings.Default.SmtpServer))
                {
                    oMessage.From = new MailAddress(Settings.Default.AdminEmail);
                    oMessage.To.Add(Settings.Default.AdminEmail);
                    oMessage.Subject = model.FirstName + " " + model.LastName + " donated!";
                    oMessage.Body = "Donation Information:" + Environment.NewLine + Environment.NewLine;
                    oMessage.Body += "Name: " + model.FirstName + " " + model.LastName + Environment.NewLine;
                    oMessage.Body += "Address1: " + model.Address1 + Environment.NewLine;
                    oMessage.Body += "Address2: " + model.Address2 + Environment.NewLine;
                    oMessage.Body += "City/State/Zip: " + model.City + ", " + model.State + " " + model.Zip + Environment.NewLine;
                    oMessage.Body += "Occupation: " + model.Occupation + Environment.NewLine;
                    oMessage.Body += "Email: " + model.EmailAddress + Environment.NewLine;
                    // The currency format follows the current culture.
                    oMessage.Body += "Donation: " + string.Format("{0:C}", model.Amount) + Environment.NewLine;

                    // Port and SSL settings are stored as strings and converted here, and a value
                    // that does not parse throws into the catch below.
                    oSmtp.Port = Convert.ToInt32(Settings.Default.SmtpPort);
                    oSmtp.Credentials = new System.Net.NetworkCredential(
                        Settings.Default.SmtpUser, Settings.Default.SmtpPassword);
                    oSmtp.EnableSsl = Convert.ToBoolean(Settings.Default.SmtpUseSSL);
                    oSmtp.Send(oMessage);
                    return null;
                }
            }
            catch (Exception e)
            {
                return e.ToString();
            }
        }
        #endregion
    }
}
