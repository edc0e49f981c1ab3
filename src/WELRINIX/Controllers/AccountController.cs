/*
 * Handles an MVC site's account actions: login and logout with forms authentication, registration,
 * email verification, password recovery and change, and viewing or editing the signed-in user's
 * details. GET actions render views, while the posting actions return plain text such as "OK",
 * "0", "1" or an error message. The injected account service handles login, email checks, creation
 * and edits, and the account repository handles lookups by email or username and direct saves. The
 * signed-in user's name from User.Identity ties the change-password and account-info actions to a
 * stored account.
 */
using System;
using System.Web;
using System.Web.Mvc;
using SNFramework.Net.SNFramework.DomainServices;
using SNFramework.Net.SNFramework.DomainServices.InputModels;
using SNFramework.Net.SNFramework.RepositoryServices.AbstractServices;
using SNFramework.Net.SNFramework.Services.AbstractServices;
using SNFramework.Net.SNFramework.Services.ConcreteServices;
using WELRINIX.ExtensionClass;
using SNFramework.Net.SNFramework.Core;
using SNFramework.Net.SNFramework.Core.ConcreteServices;
using System.Web.Security;
using System.Security.Principal;
using System.Security.Cryptography;

namespace WELRINIX.Controllers
{
    public class AccountController : Controller
    {
        /// <summary>
        /// Both dependencies arrive through the constructor and are kept for the controller's
        /// lifetime; the service handles login, registration and edits, and the repository handles
        /// lookups and direct saves.
        /// </summary>
        IAccountService accountServices;
        IAccountRepository accountRepository;
        public AccountController(IAccountService _accountServices , IAccountRepository _accountRepository)
        {
            accountServices = _accountServices;
            accountRepository = _accountRepository;
        }
        /// <summary>
        /// Display Login
        /// </summary>
        /// <returns></returns>
        public ActionResult Login()
        {
            return View();
        }
        /// <summary>
        /// Logout
        /// </summary>
        /// <returns></returns>
        public ActionResult Logout()
        {
            // SignOut removes the forms authentication ticket before the browser is redirected to
            // Home/Index.
            FormsAuthentication.SignOut();
            return RedirectToAction("Index", "Home");
        }
        /// <summary>
        /// Valid login of system
        /// </summary>
        /// <param name="username"> Account name</param>
        /// <param name="password">Password (simple)</param>
        /// <param name="savepassword">Save password</param>
        /// <returns>If success ==> return "OK, Else will return error</returns>
        public ContentResult LoginValidate(string username, string password, string savepassword)
        {
            // Each branch calls accountServices.Login again with the same arguments, so Login has
            // run three times by the time the SUCCESS check is reached; any string that matches
            // none of the four known codes falls through to the final busy message.
            if (accountServices.Login(username, password) == SysCodeReturn.EXCEPTION.ToString())
            {
                return Content("Server is busy! Try to login later");
            }
            else if (accountServices.Login(username, password) == SysCodeReturn.FAIL.ToString())
            {
                return Content("Login fail! Maybe account or password is not correct/exists!. Please,try again");
            }
            else if (accountServices.Login(username, password) == SysCodeReturn.SUCCESS.ToString())
            {
                //Convert Authentication Cookie to User Principal to easy login manage
                HttpCookie authCookie = Request.Cookies[FormsAuthentication.FormsCookieName];
                // The cookie read here is the one sent with this request, so on a first login it
                // may be absent and HttpContext.User stays as it was; when it is present, the
                // decrypted ticket's name becomes the identity of a CustomPrincipal.
                if (authCookie != null)
                {
                    FormsAuthenticationTicket authTicket = FormsAuthentication.Decrypt(authCookie.Value);
                    GenericIdentity identity = new GenericIdentity(authTicket.Name, "Forms");
                    CustomPrincipal principal = new CustomPrincipal(identity);
                    HttpContext.User = principal;
                }
                // A checked HTML checkbox posts "on", which makes the cookie persistent so it
                // outlives the browser session; any other value, including null, gives a session
                // cookie. The name comes from User, which is HttpContext.User, so it reflects the
                // principal set above when the cookie existed.
                if (savepassword == "on")
                {
                    FormsAuthentication.SetAuthCookie(User.Identity.Name, true);
                }
                else
                {
                    FormsAuthentication.SetAuthCookie(User.Identity.Name, false);
                }
                return Content("OK");
            }
            else if (accountServices.Login(username, password) == SysCodeReturn.IMPROPER.ToString())
            {
                return Content("Your account hasn't been verified yet! Please , verify your email");
            }
            else
            {
                return Content("Server is busy! Try to login later");
            }
        }
        /// <summary>
        /// Display forget password
        /// </summary>
        /// <returns></returns>
        public ActionResult ForgetPassword()
        {
            return View();
        }
        /// <summary>
        /// Quik generate password
        /// </summary>
        /// <returns>Password</returns>
        public string GeneratePassword()
        {
            byte[] bytes = new byte[4];
            using (RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider())
            {
                rng.GetBytes(bytes);
            }
            // Four random bytes become an unsigned int, which is reduced modulo 190000 to
            // 0..189999 and shifted by 10000, so the result is a numeric string from 10000 to
            // 199999; for example, a value of 200005 gives 5 and the password "10005".
            return "" + (10000 + (int)(BitConverter.ToUInt32(bytes, 0) % 190000));
        }
        /// <summary>
        /// Recovery account password , new password (generated here) will sent to recovery account email
        /// </summary>
        /// <param name="email"> Recovery email</param>
        /// <returns>If success ==> return"OK", Else will return error</returns>
        [AcceptVerbs(HttpVerbs.Post)]
        public ContentResult ForgetPassword(string email)
        {
            try
            {
                Account account = new Account();
                account = accountRepository.GetAccountByEmail(email);
                // The new password is stored before the email is sent, so if sending throws, the
                // account already holds a password the user has not received; any exception from
                // lookup, save or send is returned as the response text instead of "OK".
                string newpass = GeneratePassword();
                account.Password = newpass;
                accountRepository.SaveAccount(account);
                IEmailService emailService = new EmailService();
                emailService.SendIndividualEmailsPerRecipient(new string[] { email }, "Recovery password", "You must change password when you recieve new password. Your new password: " + newpass);
                return Content("OK");
            }
            catch (Exception e)
            {

                return Content(e.Message);
            }
        }
        /// <summary>
        /// Display register
        /// </summary>
        /// <returns></returns>
        public ActionResult Register()
        {
            return View();
        }
        /// <summary>
        /// This function to verify email after user register
        /// </summary>
        /// <param name="id"> Encrypted of account information: Ex: ncshasdfasdf </param>
        /// <returns> Successfull? Error message?</returns>
        public ActionResult VerificationEmail(string id)
        {
            try
            {
                string username = "";
                // A failed decrypt is swallowed and leaves username empty, so the lookup below
                // still runs with that value.
                try
                {
                    //Decode username
                    username = Cryptography.Decrypt(id, Configuration.KEYENCRYPT);
                }
                catch{ }
                Account account = new Account();
                //Verified
                account = accountRepository.GetAccountByUsername(username);
                //if already verified , error!
                if (account.EmailVerified == true)
                {
                    // The cast to object selects the View overload that takes a model, so the
                    // message is the Error view's model rather than being read as a master page
                    // name; the success message uses the Error view as well.
                    return View("Error", (object)"Your account have already verified!");
                }
                account.EmailVerified = true;
                // EmailVerified is set and saved only when it was not already true, so a second
                // visit to the same link gets the already-verified message.
                accountRepository.SaveAccount(account);
                return View("Error", (object)"Welcome myPlace!");
            }
            catch(Exception ex)
            {
                ViewData["Message"] = ex.Message;
                return View("Error", (object)ex.Message);
            }
        }
        /// <summary>
        /// Register new account
        /// </summary>
        /// <param name="inputModel">Personinputmodel</param>
        /// <returns></returns>
        [AcceptVerbs(HttpVerbs.Post)]
        public ContentResult Register(PersonInputModel inputModel)
        {
            //Check if email is existed?
            if (accountServices.EmailInUse(inputModel.Email))
            {
                return Content("0"); //code0 is error EmailInUse
            }
            // EmailInUse runs outside the try, so an exception from it is not turned into a text
            // response; only CreateAccount failures are reported, with the required-information
            // hint appended.
            try
            {
                accountServices.CreateAccount(inputModel);
                return Content("1");//code1 is Success
            }
            catch (Exception e)
            {
                return Content(e.Message + ": You must fill all required information!");
            }
        }
        /// <summary>
        /// Change password of current account session
        /// </summary>
        /// <param name="oldpassword">Current Password (Old Password)</param>
        /// <param name="newpassword">New password</param>
        /// <returns></returns>
        [AcceptVerbs(HttpVerbs.Post)]
        public ContentResult ChangePassword(string oldpassword, string newpassword)
        {
            try
            {
                Account account = new Account();
                account = accountRepository.GetAccountByUsername(User.Identity.Name);
                // The account is found by the signed-in user's name, and the posted old password
                // is compared with the stored Password by ordinal string equality before the new
                // one is saved.
                if (account.Password != oldpassword)
                {
                    return Content("Old password is not correct!");
                }
                account.Password = newpassword;
                accountRepository.SaveAccount(account);
                return Content("OK");
            }
            catch (Exception e)
            {                
                return Content(e.Message);
            }
        }
        /// <summary>
        /// Edit account information
        /// </summary>
        /// <param name="firstname"></param>
        /// <param name="lastname"></param>
        /// <param name="birthday"></param>
        /// <param name="email"></param>
        /// <returns></returns>
        [AcceptVerbs(HttpVerbs.Post)]
        public ContentResult AccountInfo(string firstname, string lastname, string birthday, string email)
        {
            try
            {
                Account account = new Account();
                account = accountRepository.GetAccountByUsername(User.Identity.Name);
                account.FirstName = firstname;
                account.LastName = lastname;
                // DateTime.Parse uses the server's current culture, and a birthday it cannot parse
                // throws before EditAccount is reached, so the exception message is returned
                // instead of "OK".
                account.BirthDate = DateTime.Parse(birthday);
                account.Email = email;
                // Edits go through the service's EditAccount, while the password actions save
                // through the repository's SaveAccount.
                accountServices.EditAccount(account);
                return Content("OK");
            }
            catch (Exception e)
            {
                return Content(e.Message);
            }
        }
        /// <summary>
        /// Account Information
        /// </summary>
        /// <returns></returns>
        public ActionResult AccountInfo()
        {
            Account account = new Account();
            // The view's model is the account stored under the signed-in user's name, the same
            // account the POST AccountInfo action edits.
            account = accountRepository.GetAccountByUsername(User.Identity.Name);
            return View(account);
            
        }

	}
}
