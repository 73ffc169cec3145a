/*
 * Tests the Process action that PayPal's return links reach. A small SMTP server on a loopback
 * port keeps each mail's text. A success must mark the donation paid, raise its count, stamp
 * Modified and mail the admin. A repeated success must change nothing, a cancel must send no mail,
 * and a failed send must show in ViewData["Error"] while the donation stays paid. Store runs the
 * donate action first so a row with a known id exists.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Web.Mvc;
using Campaign.Controllers;
using Campaign.Models;
using Campaign.Properties;
using Campaign.Repository;
using Xunit;

namespace Campaign.Tests
{
    public class ProcessTests
    {
        /// <summary>An SMTP server on a free local port, where SmtpServer and SmtpPort now point; it keeps each mail's text.</summary>
        class MailServer : IDisposable
        {
            /// <summary>
            /// Port 0 lets the system choose a free port; the constructor reads the real one back
            /// after Start.
            /// </summary>
            readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            public readonly List<string> Mails = new List<string>();

            public MailServer()
            {
                listener.Start();
                // These settings change for the whole process and stay until the next MailServer,
                // one reason the assembly turns off parallel tests.
                Settings.Default["SmtpServer"] = "127.0.0.1";
                Settings.Default["SmtpPort"] = ((IPEndPoint)listener.LocalEndpoint).Port.ToString();
                // A background thread does not keep the test process alive after the tests end.
                new Thread(Serve) { IsBackground = true }.Start();
            }

            /// <summary>
            /// Serves clients one after another. It sends a greeting, answers 250 to each command
            /// and 354 to DATA, then gathers the mail's lines until a lone dot.
            /// </summary>
            void Serve()
            {
                try
                {
                    while (true)
                    {
                        using (TcpClient client = listener.AcceptTcpClient())
                        using (StreamReader reader = new StreamReader(client.GetStream()))
                        using (StreamWriter writer = new StreamWriter(client.GetStream()) { AutoFlush = true, NewLine = "\r\n" })
                        {
                            writer.WriteLine("220 ready");
                            // The loop's step sends "250 OK" after every command, including after
                            // the mail body, which is the reply the client waits for once the
                            // message ends.
                            for (string line; (line = reader.ReadLine()) != "QUIT"; writer.WriteLine("250 OK"))
                            {
                                if (line == "DATA")
                                {
                                    writer.WriteLine("354 go on");
                                    string mail = "";
                                    while ((line = reader.ReadLine()) != ".")
                                    {
                                        // Lines are joined with "\n", so the tests can match one
                                        // header or body line, such as the Subject.
                                        mail += line + "\n";
                                    }
                                    Mails.Add(mail);
                                }
                            }
                            writer.WriteLine("221 bye");
                        }
                    }
                }
                catch (SocketException)
                {
                    // stopped
                }
            }

            public void Dispose()
            {
                // Stopping the listener makes the waiting AcceptTcpClient throw, and Serve catches
                // that as its signal to end.
                listener.Stop();
            }
        }

        /// <summary>
        /// Posts the sample donation through Index and returns the id it ends up with.
        /// </summary>
        static int Store(HomeController controller)
        {
            DonateModel dm = DonateTests.Donation();
            controller.Index(dm);
            return dm.Id;
        }

        static DonateModel Stored()
        {
            return new DonateContext().DonateModels.Single();
        }

        [Fact]
        public void SuccessMarksTheFirstDonationPaidAndMailsTheAdminOnce()
        {
            HomeController controller = Site.Controller();
            int id = Store(controller);
            using (MailServer server = new MailServer())
            {
                ViewResult result = (ViewResult)controller.Process(id, "success");

                DonateModel dm = Stored();
                // Each test has a new database, so the first row gets id 1.
                Assert.Equal(1, dm.Id);
                Assert.Equal(DonateState.Paid, (DonateState)dm.PaymentProgress);
                Assert.Equal(1, dm.Count);
                Assert.NotEqual(DateTime.MinValue, dm.Modified);
                Assert.Null(controller.ViewData["Error"]);
                Assert.Equal("Index", result.ViewName);
                string mail = Assert.Single(server.Mails);
                Assert.Contains("To: " + Settings.Default.AdminEmail, mail);
                Assert.Contains("Subject: Jane Doe donated!", mail);
                Assert.Contains("Name: Jane Doe", mail);
                // "TX" comes from the model's default State, since Donation sets none.
                Assert.Contains("City/State/Zip: Austin, TX 78701", mail);
                Assert.Contains("25.50", mail);

                // A second success for the same id is expected to send no mail and to leave Count
                // and Modified unchanged.
                controller.Process(id, "success");

                Assert.Single(server.Mails);
                Assert.Equal(1, Stored().Count);
                Assert.Equal(dm.Modified, Stored().Modified);
            }
        }

        [Fact]
        public void CancelMarksCancelledWithoutMail()
        {
            HomeController controller = Site.Controller();
            using (MailServer server = new MailServer())
            {
                controller.Process(Store(controller), "cancel");

                Assert.Equal(DonateState.Cancelled, (DonateState)Stored().PaymentProgress);
                Assert.Equal(1, Stored().Count);
                Assert.Empty(server.Mails);
            }
        }

        [Fact]
        public void FailedMailIsShownAndTheDonationStaysPaid()
        {
            HomeController controller = Site.Controller();
            // Making and disposing a server at once points the settings at a port where nothing
            // listens, so the send fails.
            new MailServer().Dispose();

            controller.Process(Store(controller), "success");

            Assert.Equal(DonateState.Paid, (DonateState)Stored().PaymentProgress);
            // The shown error must include the exception's type name.
            Assert.Contains("SmtpException", (string)controller.ViewData["Error"]);
        }
    }
}
