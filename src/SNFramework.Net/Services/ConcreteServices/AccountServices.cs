/*
 * AccountService signs members in, creates and edits accounts through the account, profile and
 * privacy-flag repositories, and EmailService queues the outgoing mail. Creating an account runs
 * in a fixed order: the account row is saved, a profile is made for its AccountID, public privacy
 * flags are attached to that profile, and a verification mail is queued. Login only succeeds once
 * the e-mail is verified, so a new account cannot sign in until that mail's link has been
 * followed. Queued mails are stored as MailMessageData rows and sent later by a timer.
 */
using System;
using System.Collections.Generic;
using System.Security.Principal;
using System.Web;
using System.Web.Security;
using SNFramework.Net.SNFramework.Core;
using SNFramework.Net.SNFramework.Core.ConcreteServices;
using SNFramework.Net.SNFramework.DomainServices;
using SNFramework.Net.SNFramework.DomainServices.ExtendObject;
using SNFramework.Net.SNFramework.DomainServices.InputModels;
using SNFramework.Net.SNFramework.RepositoryServices.AbstractServices;
using SNFramework.Net.SNFramework.Services.AbstractServices;
using StructureMap;

namespace SNFramework.Net.SNFramework.Services.ConcreteServices
{
    public class AccountService : IAccountService
    {
        /// <summary>
        /// Repositories and the mail service arrive through the constructor, so the container
        /// supplies them.
        /// </summary>
        private readonly IAccountRepository accountRepository;
        private readonly IProfileRepository profileRepository;
        private readonly IPrivacyFlagRepository privacyFlagRepository;
        private readonly IEmailService emailService;

        public AccountService(IAccountRepository _accountRepository, IProfileRepository _profileRepository,
            IPrivacyFlagRepository _privacyFlagRepository, IEmailService _emailService)
        {
            accountRepository = _accountRepository;
            profileRepository = _profileRepository;
            privacyFlagRepository = _privacyFlagRepository;
            emailService = _emailService;
        }

        // On SUCCESS the user is signed in for this request: the forms cookie is set and the user is the request's user.
        public string Login(string username, string password)
        {
            try
            {
                Account account = accountRepository.GetAccountByUsername(username);
                // A missing account and a wrong password both give FAIL, so the caller cannot tell
                // them apart; the password is compared as an exact string.
                if (account == null || account.Password != password)
                {
                    return SysCodeReturn.FAIL.ToString();
                }
                // Anything but true blocks sign-in, so a correct password on an unverified account
                // gives IMPROPER.
                if (account.EmailVerified != true)
                {
                    return SysCodeReturn.IMPROPER.ToString();
                }
                // false makes the cookie last only for the browser session.
                FormsAuthentication.SetAuthCookie(account.Username, false);
                // The cookie is only read on the next request, so the user is also set on this
                // request to count as signed in at once.
                HttpContext.Current.User = new GenericPrincipal(new GenericIdentity(account.Username, "Forms"), null);
                return SysCodeReturn.SUCCESS.ToString();
            }
            catch
            {
                // Any exception, from the repository or from the web context, is swallowed and
                // reported as EXCEPTION.
                return SysCodeReturn.EXCEPTION.ToString();
            }
        }

        public bool EmailInUse(string email)
        {
            return accountRepository.GetAccountByEmail(email) != null;
        }

        public void CreateAccount(PersonInputModel inputModel)
        {
            // BirthDate is compared to null, so a missing date is rejected like an empty string.
            if (string.IsNullOrEmpty(inputModel.Email) || string.IsNullOrEmpty(inputModel.Password) || string.IsNullOrEmpty(inputModel.FirstName)
                || string.IsNullOrEmpty(inputModel.LastName) || inputModel.BirthDate == null)
            {
                throw new ArgumentException("Missing account information");
            }
            // The e-mail doubles as the username, and the account starts unverified.
            Account account = new Account { Username = inputModel.Email, Email = inputModel.Email, Password = inputModel.Password,
                FirstName = inputModel.FirstName, LastName = inputModel.LastName, BirthDate = inputModel.BirthDate, EmailVerified = false };
            accountRepository.SaveAccount(account);
            // account.AccountID is read after SaveAccount, so the save must come first; the new
            // profile's id then receives flags at PrivacyService.PUBLIC.
            privacyFlagRepository.CreatePrivacyFlags(profileRepository.CreateProfile(account.AccountID), PrivacyService.PUBLIC);
            // The link carries the username encrypted with Configuration.KEYENCRYPT, appended to
            // DOMAIN_NAME + "/Account/VerificationEmail/".
            emailService.SendIndividualEmailsPerRecipient(new string[] { account.Email }, "Welcome to " + Configuration.SITENAME,
                "Verify your e-mail address: " + Configuration.DOMAIN_NAME + "/Account/VerificationEmail/" + Cryptography.Encrypt(account.Username, Configuration.KEYENCRYPT));
        }

        public void EditAccount(Account account)
        {
            accountRepository.SaveAccount(account);
        }
    }

    // Queues one mail per recipient; SendMailProviderService sends them.
    public class EmailService : IEmailService
    {
        /// <summary>
        /// Resolved from the container when the service is built, not passed to a constructor.
        /// </summary>
        private readonly IMailMessageDataRepository mailMessageDataRepository = ObjectFactory.GetInstance<IMailMessageDataRepository>();

        public void SendIndividualEmailsPerRecipient(string[] to, string subject, string body)
        {
            // An empty array queues nothing; a null entry in it fails on Trim.
            foreach (string recipient in to)
            {
                // Only the address is trimmed; subject and body are stored as given, stamped with
                // local time.
                mailMessageDataRepository.SaveMailMessageData(new MailMessageData { ToAddress = recipient.Trim(), Subject = subject, Body = body,
                    CreateDate = DateTime.Now });
            }
        }
    }
}
