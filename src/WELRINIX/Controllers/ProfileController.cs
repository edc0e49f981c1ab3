/*
 * Lets the signed-in user view and edit their profile. Index fills the edit form with the current
 * profile and three drop-down lists, and the POST actions save changes sent by client script. The
 * profile actions find the user through User.Identity.Name, load that user's Profile from
 * IProfileRepository and, when saving, write it back through IProfileService.SaveProfile. An
 * avatar change takes two calls: AjaxUploadAvatar stores the file and returns its URL, which the
 * client then passes to UpdateAvatarProfile. The profile-saving actions answer with plain text,
 * "OK" on success or the exception message.
 */
using System.Web;
using System.Web.Mvc;
using System.Web.Security;
using System;
using System.IO;
using System.Collections.Generic;
using SNFramework.Net.SNFramework.RepositoryServices.AbstractServices;
using SNFramework.Net.SNFramework.RepositoryServices.ConcreteServices;
using SNFramework.Net.SNFramework.Services.AbstractServices;
using SNFramework.Net.SNFramework.Services.ConcreteServices;
using SNFramework.Net.SNFramework.DomainServices;
using System.Linq;
using SNFramework.Net.SNFramework.DomainServices.InputModels;
using SNFramework.Net.SNFramework.DomainServices.ExtendObject;
using WELRINIX.ExtensionClass;

namespace WELRINIX.Controllers
{
    /// <summary>
    /// Pairs a married-status flag with its display text for the status drop-down built in Index.
    /// </summary>
    public class SexClass
    {
        private bool _value;
        private string _text;
        public bool value
        {
            get { return _value; }
            set { _value = value; }
        }
        public string text
        {
            get { return _text; }
            set { _text = value; }
        }
        public SexClass(bool _value, string _text)
        {
            this.value = _value;
            this.text = _text;
        }
    }
    public class ProfileController : Controller
    {
        IProfileRepository profileRepository;

        IAccountRepository accountRepository;

        IJobRepository jobRepository;

        IDiplomaRepository diplomaRepository;

        IProfileService profileService;

        ILocationService locationService;

        public ProfileController(
            IProfileRepository _profileRepository,
            IAccountRepository _accountRepository,
            IJobRepository _jobRepository,
            IDiplomaRepository _diplomaRepository,
            IProfileService _profileService,
            ILocationService _locationService
            )
        {
            this.accountRepository = _accountRepository;
            this.profileService = _profileService;
            this.profileRepository = _profileRepository;
            this.jobRepository = _jobRepository;
            this.diplomaRepository = _diplomaRepository;
            this.locationService = _locationService;
        }

        //
        // GET: /Profile/

        [Authorize]
        public ActionResult Index()
        {
            // Requires a profile for the signed-in user; if none is found, reading
            // model.StatusMarried below throws.
            Profile model = profileRepository.GetProfileByAccountUsername(User.Identity.Name);
            
            List<SexClass> lstsex = new List<SexClass>();
            lstsex.Add(new SexClass(false, "Single"));
            lstsex.Add(new SexClass(true, "Married"));
            // SelectList reads values and texts by property name, so the anonymous type's names
            // must match the strings passed to it; the last argument preselects the profile's
            // current value.
            var listSex = lstsex.Select(sx => new { statusCompobox = sx.value, StatusText = sx.text });
            ViewData["dsSex"] = new SelectList(listSex.AsEnumerable(), "statusCompobox", "StatusText", model.StatusMarried);
            
            var listJob = jobRepository.getListJob().Select(job => new { jobCombobox = job.JobID, JobName = job.JobName });
            ViewData["dsJob"] = new SelectList(listJob.AsEnumerable(), "jobCombobox", "JobName", model.JobID);

            var listDiploma = diplomaRepository.getListDiploma().Select(dip => new { diplomaCombobox = dip.DiplomaID, DipName = dip.DiplomaName });
            ViewData["dsDiploma"] = new SelectList(listDiploma.AsEnumerable(), "diplomaCombobox", "DipName", model.DiplomaID);

            ViewData["ProfileID"] = model.ProfileID;
            return View(model);
        }
        [AcceptVerbs(HttpVerbs.Post)]
        public ActionResult AjaxUploadAvatar(HttpPostedFileBase fileData)
        {
            IAvatarFileNameRepository _avatarFileNameRepository = new AvatarFileNameRepository();
            _avatarFileNameRepository.CreateItem();
            // The index read after CreateItem becomes the file name's suffix; e.g. index 42 with
            // the default template gives "myplaceavatar42".
            int index = _avatarFileNameRepository.GetMaxIndex();
            string resultFileName = Properties.Settings.Default.TempalteFilenameAvatar + index;
            string folder = Properties.Settings.Default.FolderUploadAvatar;
            string ext = ".jpg";
            // An empty upload saves nothing and keeps the .jpg extension, yet an index is still
            // used up and a URL is still returned.
            if (fileData.ContentLength > 0)
            {
                ext = fileData.AllowedExtension(ext, UploadedFile.Images);
                // folder is reused here: it changes from the virtual folder to the full physical
                // file path.
                folder = Path.Combine(Server.MapPath(folder), (resultFileName + ext));
                fileData.SaveAs(folder);
            }
            try
            {
                // Returns the site-relative URL, not the physical path, for the client to show and
                // later pass to UpdateAvatarProfile.
                return Content(Properties.Settings.Default.FolderUploadAvatar + "/" + resultFileName + ext);
            }
            catch
            {
                return Content("/Images/warning.png");
            }
        }
        [AcceptVerbs(HttpVerbs.Post)]
        public ActionResult UpdateAvatarProfile(string urlAvatar)
        {
            try
            {
                Profile p = new Profile();
                p = profileRepository.GetProfileByAccountUsername(User.Identity.Name);
                p.Avatar = urlAvatar;
                profileService.SaveProfile(p);
                return Content("OK");
            }
            catch (Exception ex)
            {
                return Content(ex.Message);
            }
        }
        [AcceptVerbs(HttpVerbs.Post)]
        public ContentResult EditProfile(ProfileInputModel inputModel)
        {
            try
            {

                Profile p = new Profile();
                p = profileRepository.GetProfileByAccountUsername(User.Identity.Name);

                p.IMMSN = inputModel.IMMSN;
                p.IMYH = inputModel.IMYH;
                p.IMSKYPE = inputModel.IMSKYPE;
                p.Singature = inputModel.Singature;
                p.Hobby = inputModel.Hobby;
                // int.Parse and Boolean.Parse throw on text that is not a number or "True"/"False"
                // (in any case); the exception message is then returned and nothing is saved.
                p.JobID = int.Parse(inputModel.CurrentJob);
                p.StatusMarried = Boolean.Parse(inputModel.StatusMarried);
                p.DiplomaID = int.Parse(inputModel.Diploma);
                p.MyPlace = inputModel.MyPlace;
                p.CoordX = inputModel.CoordX;
                p.CoordY = inputModel.CoordY;
                p.CoordZ = inputModel.CoorZ;

                Account account = new Account();
                account = accountRepository.GetAccountByUsername(User.Identity.Name);
                LocationInputModel locationInput = new LocationInputModel();
                locationInput.AccountID = account.AccountID;
                locationInput.CoordX = inputModel.CoordX;
                locationInput.CoordY = inputModel.CoordY;
                locationInput.CoordZ = inputModel.CoorZ;
                // Stored as text in the server's short date format.
                locationInput.CreateDate = DateTime.Now.ToShortDateString();
                locationInput.Descripttion = inputModel.MyPlace;
                locationInput.ExtendUrlService = "";
                locationInput.Hidden = false;
                locationInput.LocationID = inputModel.IDLocation;
                locationInput.MethodLocation = inputModel.MethodLocation;
                locationInput.NameLocation = inputModel.MyPlace;
                locationInput.TypeLocationID = inputModel.TypeLocation;

                // When the router returns null, the profile keeps its previous location link;
                // otherwise it takes the saved location's ID and service type.
                RouterServiceLocationObject rl = locationService.RouterSaveOptionalLocation(locationInput);
                if (rl != null)
                {
                    p.LocationID = rl.LocationID;
                    p.ServiceLocationTypeID = rl.ServiceLocationTypeID;
                }
                // The profile is saved last, so any failure above leaves it unchanged, although
                // the location may already have been saved.
                profileService.SaveProfile(p);
                return Content("OK");
            }
            catch (Exception ex)
            {
                return Content(ex.Message);
            }
        }
    }
}
