/*
 * Serves the privacy settings for profile fields. Index loads the privacy flag for one field of
 * one profile and renders it, with a combobox tag id and the flag's visibility level name passed
 * through ViewData. SetPrivacy applies a posted model to the profile of the signed-in user, looked
 * up by username rather than by an ID from the request. Both replies to the client are plain text:
 * "OK", or an exception message.
 */
using System;
using System.Web;
using System.Web.Mvc;
using SNFramework.Net.SNFramework.Services.AbstractServices;
using SNFramework.Net.SNFramework.DomainServices;
using SNFramework.Net.SNFramework.DomainServices.InputModels;
using SNFramework.Net.SNFramework.RepositoryServices.AbstractServices;

namespace WELRINIX.Controllers
{
    public class PrivacyController : Controller
    {
        private IPrivacyService privacyService;
        private IProfileRepository profileRepository;
        private IPrivacyFlagRepository privacyFlagRepository;
        private IVisibilityLevelRepository visibleLevelRepository;

        //hien thi giao dien privacy
        public ActionResult Index(string fieldName,int profileID)
        {
            //lay thong tin privacy flag theo field Name
            PrivacyFlag domain_privacyflag = new PrivacyFlag();
            // The new PrivacyFlag above is replaced by this lookup, and its VisibilityLevelID then
            // gives the level name; for fieldName "Email" the tag id becomes
            // "EmailPrivacyCombobox".
            domain_privacyflag = privacyFlagRepository.getPrivacyFlag(fieldName, profileID);
            //truyen idTag
            ViewData["idTag"]=fieldName+"PrivacyCombobox";
            //truyen ten visible level
            ViewData["visibleLevelName"] = visibleLevelRepository.getNameVisibleLevel(domain_privacyflag.VisibilityLevelID);
            //tra ve view
            return View(domain_privacyflag);
        }

        public PrivacyController(
            IPrivacyService _privacyService,
            IProfileRepository _profileRepository,
            IPrivacyFlagRepository _privacyFlagRepository,
            IVisibilityLevelRepository _visibleLevelRepository
            )
        {
            privacyService = _privacyService;
            profileRepository = _profileRepository;
            privacyFlagRepository = _privacyFlagRepository;
            visibleLevelRepository = _visibleLevelRepository;
        }

        /// <summary>
        /// Only POST requests reach this action; the model is bound from the posted form.
        /// </summary>
        [AcceptVerbs(HttpVerbs.Post)]
        public ContentResult SetPrivacy(PrivacyInputModel model )
        {
            try
            {
                Profile domain_Profile = new Profile();
                //lay thong tin cua mot profile
                domain_Profile = profileRepository.GetProfileByAccountUsername(User.Identity.Name);
                //cap nhap lai privacy
                privacyService.UpdatePrivacy(domain_Profile, model);

                //tra ve thong bao  thanh cong
                return Content("OK");
            }
            catch (Exception ex)
            {
                // Errors come back as text, so the client tells success from failure only by
                // comparing the reply to "OK".
                return Content(ex.Message);
            }
        }
    }
}
