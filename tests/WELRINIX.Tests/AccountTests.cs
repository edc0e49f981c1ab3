/*
 * Integration tests of the account and home controllers, run against a site that SiteFixture
 * builds; its database is read with Scalar and changed with Execute. Controllers come from
 * site.Controller, optionally for a logged-in username. Login and logout need a live
 * HttpContext.Current, which Live sets up and Dispose clears after each test. Registration,
 * password reset and verification are checked through the mails they queue in MailMessageDatas,
 * and login through the forms cookie left in the response. One test makes the database fail by
 * renaming the Accounts table and restores it in a finally block.
 */
using System;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using System.Web.Security;
using SNFramework.Net.SNFramework.DomainServices;
using SNFramework.Net.SNFramework.DomainServices.InputModels;
using SNFramework.Net.SNFramework.ScheduleServices;
using SNFramework.Net.SNFramework.Services.ConcreteServices;
using WELRINIX.Controllers;
using Xunit;
using static WELRINIX.Tests.SiteFixture;

namespace WELRINIX.Tests
{
    public class AccountTests : IClassFixture<SiteFixture>, IDisposable
    {
        private readonly SiteFixture site;

        public AccountTests(SiteFixture site)
        {
            this.site = site;
        }

        public void Dispose()
        {
            // Clears the static context that Live set, so the next test doesn't see this test's
            // request or cookies.
            HttpContext.Current = null;
        }

        // A controller on a real HttpContext.Current, as Login needs. Outside a host, Mono's FormsAuthentication needs an application
        // path and its settings read before a request is current; the first HttpRequest gives the process's configuration to System.Web
        // (which then reads only machine.config), so the test host's one is put back.
        private AccountController Live()
        {
            AppDomain.CurrentDomain.SetData(".appVPath", "/");
            HttpContext.Current = null;
            FormsAuthentication.Initialize();
            // Cookies the controller sets land in this response, which FormsCookie reads back.
            HttpContext.Current = new HttpContext(new HttpRequest("", "http://127.0.0.1:8083/", ""), new HttpResponse(new StringWriter()));
            SiteFixture.UseTestHostConfig();
            AccountController controller = site.Controller<AccountController>();
            // The controller's context wraps the same HttpContext.Current, so the controller and
            // FormsCookie see one response.
            controller.ControllerContext = new ControllerContext(new HttpContextWrapper(HttpContext.Current), new RouteData(), controller);
            return controller;
        }

        private string Login(string username, string password, string savepassword = null)
        {
            return Text(Live().LoginValidate(username, password, savepassword));
        }

        // The forms cookie a browser keeps: the last one set (LoginValidate sets it more than once).
        private static HttpCookie FormsCookie()
        {
            HttpCookieCollection cookies = HttpContext.Current.Response.Cookies;
            // Count - 1 is the cookie added last; the assert fails the test if that cookie is
            // anything but the forms cookie.
            Assert.Equal(FormsAuthentication.FormsCookieName, cookies.GetKey(cookies.Count - 1));
            return cookies[cookies.Count - 1];
        }

        private string Register(string email)
        {
            // pw is the password LoginAnswersEachSysCodeReturn uses for a registered but still
            // unverified account.
            return Text(site.Controller<AccountController>().Register(new PersonInputModel { Email = email, Password = "pw",
                FirstName = "Ann", LastName = "Lee", BirthDate = new DateTime(1990, 2, 3) }));
        }

        private string LastMailBody(string to)
        {
            // Takes the newest mail for the address, the one with the highest MailMessageDataID.
            return (string)site.Scalar("SELECT Body FROM MailMessageDatas WHERE ToAddress = '" + to + "' ORDER BY MailMessageDataID DESC LIMIT 1");
        }

        [Fact]
        public void RegisterCreatesAccountProfileFlagsAndQueuesMail()
        {
            Assert.IsType<ViewResult>(site.Controller<AccountController>().Register());
            // Register answers "1" on success and "0" when the e-mail is already taken, as the
            // second call shows.
            Assert.Equal("1", Register("reg@example.com"));
            // Registration creates 12 privacy flags, all at level 1, and leaves the account
            // unverified.
            Assert.Equal(12L, site.Scalar("SELECT COUNT(*) FROM PrivacyFlags f JOIN Profiles p ON p.ProfileID = f.ProfileID JOIN Accounts a ON a.AccountID = p.AccountID "
                + "WHERE a.Username = 'reg@example.com' AND a.EmailVerified = 0 AND f.VisibilityLevelID = 1"));
            Assert.Contains("/Account/VerificationEmail/", LastMailBody("reg@example.com"));
            Assert.Equal("0", Register("reg@example.com"));
            // A model holding only an e-mail is refused with the required-fields message, and no
            // account is stored for it.
            Assert.EndsWith(": You must fill all required information!", Text(site.Controller<AccountController>().Register(new PersonInputModel { Email = "half@example.com" })));
            Assert.Equal(0L, site.Scalar("SELECT COUNT(*) FROM Accounts WHERE Email = 'half@example.com'"));
        }

        [Fact]
        public void EmailServiceQueuesAndTheProviderSendsIntoThePickupFolderPastABadAddress()
        {
            // The unique subject picks out this test's mails from others queued in the shared
            // database.
            string folder = Directory.CreateDirectory(Path.Combine(site.Root, "mail")).FullName, subject = "Hello " + Guid.NewGuid();
            new EmailService().SendIndividualEmailsPerRecipient(new[] { "not-an-address", "m1@example.com", " m2@example.com" }, subject, "Body text");
            Assert.Equal(3L, site.Scalar("SELECT COUNT(*) FROM MailMessageDatas WHERE Subject = '" + subject + "' AND IsSent = 0"));
            SendMailProviderService.SendQueuedMail();
            // Afterwards no row is left unsent, not even the bad one, so one failing address
            // neither stops the queue nor stays queued.
            Assert.Equal(0L, site.Scalar("SELECT COUNT(*) FROM MailMessageDatas WHERE IsSent = 0"));
            // Sent mails appear as files in the mail folder under site.Root, which serves as the
            // pickup folder.
            string[] sent = Directory.GetFiles(folder).Select(File.ReadAllText).Where(m => m.Contains(subject)).ToArray();
            Assert.Equal(2, sent.Length);
            Assert.Contains(sent, m => m.Contains("To: m2@example.com") && m.Contains("Body text"));
        }

        [Fact]
        public void VerificationLinkRoundTripsTheUsernameAndVerifiesOnce()
        {
            Register("verify@example.com");
            // The verification ID is the last path segment of the link in the mail.
            string id = LastMailBody("verify@example.com").Split('/').Last();
            Func<string, string> verify = link => (string)((ViewResult)site.Controller<AccountController>().VerificationEmail(link)).Model;
            // The same link verifies only once; the second use reports that the account is already
            // verified.
            Assert.Equal("Welcome myPlace!", verify(id));
            Assert.Equal("Your account have already verified!", verify(id));
            // An unknown ID gives some other message, and never null.
            Assert.DoesNotContain(verify("made-up"), new[] { "Welcome myPlace!", "Your account have already verified!", null });
        }

        [Fact]
        public void LoginSetsTheFormsCookieForTheUserAndLogoutEndsIt()
        {
            site.CreateMember("login@example.com");
            Assert.Equal("OK", Login("login@example.com", "secret"));
            // The forms ticket in the cookie carries the username.
            Assert.Equal("login@example.com", FormsAuthentication.Decrypt(FormsCookie().Value).Name);
            // Without savepassword the cookie has no expiry (DateTime.MinValue), which makes it a
            // session cookie; with "on" it expires in the future.
            Assert.Equal(DateTime.MinValue, FormsCookie().Expires);
            Assert.Equal("OK", Login("login@example.com", "secret", "on"));
            Assert.True(FormsCookie().Expires > DateTime.Now);
            Live().Logout();
            // Logout leaves the cookie with an expiry in the past, which makes a browser drop it.
            Assert.True(FormsCookie().Expires < DateTime.Now);
        }

        [Fact]
        public void LoginAnswersEachSysCodeReturn()
        {
            Register("unverified@example.com");
            // A registered but unverified account is turned away. CreateMember accounts log in
            // with "secret", as the later calls show.
            Assert.StartsWith("Your account hasn't been verified yet!", Login("unverified@example.com", "pw"));
            site.CreateMember("rules@example.com");
            Assert.StartsWith("Login fail!", Login("rules@example.com", "wrong"));
            Assert.StartsWith("Login fail!", Login("unknown@example.com", "secret"));
            // Failed logins set no cookie at all.
            Assert.Empty(HttpContext.Current.Response.Cookies.AllKeys);
            // Renaming the table makes the account query fail, which Login reports as the
            // busy-server message; finally renames it back so later tests still have the table.
            site.Execute("ALTER TABLE Accounts RENAME TO AccountsOff");
            try
            {
                Assert.Equal("Server is busy! Try to login later", Login("rules@example.com", "secret"));
            }
            finally
            {
                site.Execute("ALTER TABLE AccountsOff RENAME TO Accounts");
            }
            // Once the table is restored, the same account logs in again.
            Assert.Equal("OK", Login("rules@example.com", "secret"));
        }

        [Fact]
        public void ForgetPasswordStoresAGeneratedPasswordAndMailsIt()
        {
            site.CreateMember("forget@example.com");
            AccountController controller = site.Controller<AccountController>();
            Assert.IsType<ViewResult>(controller.ForgetPassword());
            Assert.Equal("OK", Text(controller.ForgetPassword("forget@example.com")));
            string password = (string)site.Scalar("SELECT Password FROM Accounts WHERE Email = 'forget@example.com'");
            // The generated password is stored as digits no smaller than 10000, and the mail body
            // ends with that same string.
            Assert.True(int.Parse(password) >= 10000);
            Assert.EndsWith("Your new password: " + password, LastMailBody("forget@example.com"));
            // An unknown address gives something other than OK.
            Assert.NotEqual("OK", Text(controller.ForgetPassword("nobody@example.com")));
        }

        [Fact]
        public void ChangePasswordNeedsTheOldOneAndTheNewOneLogsIn()
        {
            site.CreateMember("change@example.com");
            AccountController controller = site.Controller<AccountController>("change@example.com");
            Assert.Equal("Old password is not correct!", Text(controller.ChangePassword("wrong", "fresh")));
            Assert.Equal("OK", Text(controller.ChangePassword("secret", "fresh")));
            // The new password then works through the full login path.
            Assert.Equal("OK", Login("change@example.com", "fresh"));
        }

        [Fact]
        public void AccountInfoShowsAndSavesTheAccount()
        {
            site.CreateMember("info@example.com", "Ann", "Lee");
            AccountController controller = site.Controller<AccountController>("info@example.com");
            Assert.Equal("Lee", ((Account)((ViewResult)controller.AccountInfo()).Model).LastName);
            Assert.Equal("OK", Text(controller.AccountInfo("Anna", "Leigh", "1991-04-05", "info2@example.com")));
            // The birth date is stored with a zero time, so "1991-04-05" comes back as 1991-04-05
            // 00:00:00.
            Assert.Equal("Anna Leigh 1991-04-05 00:00:00 info2@example.com", site.Scalar("SELECT FirstName || ' ' || LastName || ' ' || BirthDate || ' ' || Email "
                + "FROM Accounts WHERE Username = 'info@example.com'"));
            // A date that doesn't parse is answered with DateTime.Parse's own FormatException
            // message, so the expected text is built the same way.
            Assert.Equal(Assert.Throws<FormatException>(() => DateTime.Parse("someday")).Message, Text(controller.AccountInfo("A", "B", "someday", "c@example.com")));
        }

        [Fact]
        public void HomeShowsTheMemberOnlyWhenLoggedIn()
        {
            site.CreateMember("home@example.com", "Ann", "Lee");
            HomeController member = site.Controller<HomeController>("home@example.com");
            // A logged-in member's home view gets the last name as Name, and the default avatar
            // when none is set.
            ViewResult index = (ViewResult)member.Index();
            Assert.Equal("Lee", index.ViewData["Name"]);
            Assert.Equal("/images/anonymous_avatar.gif", index.ViewData["urlAvatar"]);
            Assert.Equal("OK", Text(member.DummyFakeServer()));
            HomeController anonymous = site.Controller<HomeController>();
            Assert.Null(((ViewResult)anonymous.Index()).ViewData["Name"]);
            // The anonymous controller throws on DummyFakeServer; any exception type passes.
            Assert.ThrowsAny<Exception>(() => anonymous.DummyFakeServer());
        }
    }
}
