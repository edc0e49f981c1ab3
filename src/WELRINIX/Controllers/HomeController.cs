/*
 * Renders the home, trial and closing pages. For a signed-in user, the home page gets the
 * account's last name and an avatar URL, read through the injected account and profile
 * repositories. A POST endpoint answers with the text OK for signed-in callers and raises an HTTP
 * 401 error for anonymous ones, so a client can use it to check whether its session is still
 * valid.
 */
using System;
using System.Web;
using System.Web.Mvc;
using WELRINIX;
using SNFramework.Net.SNFramework.DomainServices.InputModels;
using SNFramework.Net.SNFramework.Services.AbstractServices;
using SNFramework.Net.SNFramework.RepositoryServices.AbstractServices;
using SNFramework.Net.SNFramework.DomainServices;

namespace WELRINIX.Controllers
{
    public class HomeController : Controller
    {
        private IAccountRepository accountRepository;
        private IProfileRepository profileRepository;
        public HomeController(IAccountRepository _accountRepository,IProfileRepository _profileRepository)
        {
            this.accountRepository = _accountRepository;
            this.profileRepository = _profileRepository;
        }
        public ActionResult TrailPage()
        {
            return View();
        }
        public ActionResult CloseWeb()
        {
            return View();
        }
        public ActionResult Index()
        {
            // Anonymous requests skip this block and reach the view with none of the keys below
            // set, so the view has to cope with them missing.
            if (!string.IsNullOrEmpty(User.Identity.Name))
            {
                // A signed-in user with a matching account keeps 0 here; -1 marks a signed-in name
                // that has no account record.
                ViewData["idMember"] = 0;
                Account _account = new Account();
                _account = accountRepository.GetAccountByUsername(User.Identity.Name);
                Profile _profile = profileRepository.GetProfileByAccountUsername(User.Identity.Name);
                if (_account != null)
                {
                    ViewData["Name"] = _account.LastName;
                    // A profile without an avatar falls back to the shared anonymous image, so the
                    // view always has some URL to show.
                    if (_profile.Avatar == null)
                    {
                        ViewData["urlAvatar"] = "/images/anonymous_avatar.gif";
                    }
                    else
                    {
                        ViewData["urlAvatar"] = _profile.Avatar;
                    }

                }
                else
                {
                    // The keys are set to empty values rather than left out, so the view can read
                    // them without checking first.
                    ViewData["idMember"] = -1;
                    ViewData["Name"] = "";
                    ViewData["urlAvatar"] = "";
                }

            }
            return View();
        }
        [AcceptVerbs(HttpVerbs.Post)]
        public ContentResult DummyFakeServer()
        {
            try
            {
                // The catch below rethrows unchanged, so the 401 reaches the pipeline as an HTTP
                // error instead of an OK body.
                if (!string.IsNullOrEmpty(User.Identity.Name)) { return Content("OK"); }
                else { throw new HttpException(401, "Unauthorized"); }
            }
            catch
            {
                throw;
            }
        }
    }
}
