/*
 * Serves another member's public page: the entry page, a privacy-filtered profile, the avatar
 * panel, and grid data for that member's friends, notes, media and status posts. Index checks who
 * is viewing and stores the target id and a friendship flag in ViewData, while the partial actions
 * each receive idMember and look the member up again. Most actions find the viewer by matching
 * User.Identity.Name to an account. PublicProfile asks privacyService, field by field, whether the
 * viewer may see each value, and the POST actions return paged JSON of the form total, page,
 * records, rows.
 */
using System;
using System.Data;
using System.Linq;
using System.Security.Cryptography;
using System.Web;
using System.Web.Mvc;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;

using System.Web.UI.HtmlControls;


using System.Collections.Generic;
using SNFramework.Net.SNFramework.DomainServices;
using SNFramework.Net.SNFramework.RepositoryServices.AbstractServices;
using SNFramework.Net.SNFramework.RepositoryServices;
using SNFramework.Net.SNFramework.Services.AbstractServices;
using SNFramework.Net.SNFramework.Services;
using SNFramework.Net.SNFramework.DomainServices.InputModels;
using SNFramework.Net.SNFramework.DomainServices.ExtendObject;


namespace WELRINIX.Controllers
{
    public class PublicController : Controller
    {
        //
        // GET: /Public/
        IFriendService friendService;
        IProfileRepository profileRepository;
        IAccountRepository accountRepository;
        IPrivacyService privacyService;
        IPrivacyFlagRepository privacyFlagRepository;
        IEntryFriendService entryFriendService;        

        IStatusService statusService;     
        /// <summary>
        /// Stores each injected service. None is checked for null here, so a missing service only
        /// shows up when an action uses it.
        /// </summary>
        public PublicController(IStatusService _statusService, IFriendService _friendService, IProfileRepository _profileRepository, IAccountRepository _accountRepository, IPrivacyService _privacyService, IPrivacyFlagRepository _privacyFlagRepository,
            IEntryFriendService _entryFriendService)
        {            
            this.friendService = _friendService;
            this.profileRepository = _profileRepository;
            this.accountRepository = _accountRepository;
            this.privacyService = _privacyService;
            this.privacyFlagRepository = _privacyFlagRepository;
            this.entryFriendService = _entryFriendService;
            this.statusService = _statusService;
        }
        [Authorize]
        public ActionResult Index(int friendid)
        {
            Account account = accountRepository.GetAccountByUsername(User.Identity.Name);
            // A user opening their own public page is sent to the home page instead.
            if (account.AccountID == friendid)
            {
                return RedirectToAction("Index", "Home");
            }
            else
            {
                if (account != null)
                {
                    // The view reads idMember from ViewData, and -1 stands for no viewer account.
                    ViewData["idMember"] = friendid;
                }
                else
                {
                    ViewData["idMember"] = -1;
                }
                Account friend = accountRepository.GetAccountByID(friendid);
                // The flag is stored as the string "TRUE" or "FALSE", not a bool, so the view has
                // to compare strings.
                if (friendService.IsFriend(account, friend))
                {
                    //Variale to check
                    ViewData["IsFriend"] = "TRUE";
                }
                else
                {
                    ViewData["IsFriend"] = "FALSE";
                }

                return View();
            }
        }
        public ActionResult PublicProfile(int idMember)
        {
            // Any exception in the lookups below, such as an unknown idMember, ends in the view
            // with an empty AttributeItemOfProfile rather than an error page.
            try
            {
                //Data of Member
                Account account = new Account();
                // The member is found by id, then found again with its Email used as the username.
                // The names and email come from the first result, while the privacy checks and the
                // profile lookup use the second.
                account = accountRepository.GetAccountByID(idMember);
                string username = account.Email;
                Account friend = new Account();
                friend = accountRepository.GetAccountByUsername(username);
                Account acc = new Account();
                // acc is the signed-in viewer, against whom every ShouldShow call below is judged.
                acc = accountRepository.GetAccountByUsername(User.Identity.Name);
                //Check Friend
                bool flagFriend = friendService.IsFriend(acc, friend);
                //Member Profile
                Profile prof = new Profile();
                prof = profileRepository.GetProfileByAccountUsername(friend.Username);
                //Privacy
                List<PrivacyFlag> privacyListFlags = new List<PrivacyFlag>();
                // The member's privacy flags are loaded once and passed to every ShouldShow call.
                privacyListFlags = privacyFlagRepository.getListPrivacyFlag(prof.ProfileID);
                //Attribute items on Edit Profile Page
                AttributeItemOfProfile attrItems = new AttributeItemOfProfile();
                attrItems.isFriend = flagFriend;
                attrItems.Avatar = prof.Avatar;
                // Each ShouldShow call takes a numeric field code: 1 first name, 2 last name, 3
                // birthday, 6 email, 4 marital status, 5 place, 7 job, 8 diploma, 9 hobby, and 10
                // to 12 the messenger ids. A field that is not allowed keeps its default value.
                if (privacyService.ShouldShow(1, friend, acc, privacyListFlags))
                {
                    attrItems.FirstName = account.FirstName;
                }
                if (privacyService.ShouldShow(2, friend, acc, privacyListFlags))
                {
                    attrItems.LastName = account.LastName;
                }
                if (privacyService.ShouldShow(3, friend, acc, privacyListFlags))
                {
                    // A null BirthDate gives a null Birthday instead of throwing.
                    attrItems.Birthday = account.BirthDate?.ToShortDateString();
                }
                if (privacyService.ShouldShow(6, friend, acc, privacyListFlags))
                {
                    attrItems.Email = account.Email;
                }
                if (privacyService.ShouldShow(4, friend, acc, privacyListFlags))
                {
                    // Only true sets "Married", so false, null and a hidden value all leave
                    // StatusMarried unset and look the same in the view.
                    if (prof.StatusMarried == true)
                    {
                        attrItems.StatusMarried = "Married";
                    }
                }

                if (privacyService.ShouldShow(5, friend, acc, privacyListFlags))
                {
                    attrItems.MyPlace = prof.MyPlace;
                }
                if (privacyService.ShouldShow(7, friend, acc, privacyListFlags))
                {
                    attrItems.CurrentJob = profileRepository.getJob(prof.ProfileID);
                }
                if (privacyService.ShouldShow(8, friend, acc, privacyListFlags))
                {
                    attrItems.Diploma = profileRepository.getDiploma(prof.ProfileID);
                }
                if (privacyService.ShouldShow(9, friend, acc, privacyListFlags))
                {
                    attrItems.Hobby = prof.Hobby;
                }
                if (privacyService.ShouldShow(10, friend, acc, privacyListFlags))
                {
                    attrItems.IMYH = prof.IMYH;
                }

                if (privacyService.ShouldShow(11, friend, acc, privacyListFlags))
                {
                    attrItems.IMSKYPE = prof.IMSKYPE;
                }
                if (privacyService.ShouldShow(12, friend, acc, privacyListFlags))
                {
                    // The profile's IMMSN value goes into the property spelled IMMNS.
                    attrItems.IMMNS = prof.IMMSN;
                }
                // Casting a null coordinate to double throws. The catch then sets all three
                // coordinates to 0, so a single missing value zeroes the whole position.
                try
                {
                    attrItems.CoordX = (double)prof.CoordX;
                    attrItems.CoordY = (double)prof.CoordY;
                    attrItems.CoordZ = (double)prof.CoordZ;
                }
                catch
                {
                    attrItems.CoordX = 0;
                    attrItems.CoordY = 0;
                    attrItems.CoordZ = 0;
                }

                return View(attrItems);
            }
            catch
            {
                return View(new AttributeItemOfProfile());
            }

        }
        /// <summary>
        /// CODE VIEW OF FRIENDS OF MEMBER
        /// </summary>
        public ActionResult PublicFriendList()
        {
            // Only renders the view. Its rows come from the POST overload below.
            return View();
        }
        [AcceptVerbs(HttpVerbs.Post)]
        public ActionResult PublicFriendList(string sidx, string sord, int page, int rows, string search, int? idMember)
        {
            Account account = new Account();
            account = accountRepository.GetAccountByID(idMember);
            // Friends are fetched with the member's Email as the username, and the viewer is
            // removed from the list. The viewer lookup inside the lambda runs once for each
            // friend.
            var lst = (friendService.GetFriendsAccountsByUsername(account.Email)).Where(x => x.AccountID != accountRepository.GetAccountByUsername(User.Identity.Name).AccountID).AsQueryable();
            int pageIndex = page - 1;
            int pageSize = rows;
            int totalRecords = lst.Count();
            // With 23 records and rows = 10, 23/10 = 2.3 rounds up to 3 pages. For page 3,
            // Skip(20) then Take(10) returns the last 3 rows.
            var totalPages = (int)Math.Ceiling((float)totalRecords / (float)rows);
            // No ordering is applied, so rows keep the order the friend service returned.
            var itemList = lst.Skip(pageIndex * pageSize).Take(pageSize);
            // Each row has i as the account id and a cell array in column order: id,
            // urlShowOnGrid, FullName, Email, BirthDate.
            var jsonData = new { total = totalPages, page = page, records = totalRecords, rows = itemList.Select(acc => new { i = acc.AccountID, cell = new string[] { acc.AccountID.ToString(), acc.urlShowOnGrid, acc.FullName, acc.Email, acc.BirthDate } }).ToArray() };
            return Json(jsonData);
        }
        public ActionResult PublicNavigatorLeft(int idMember)
        {
            Account account = accountRepository.GetAccountByID(idMember);
            // The profile is looked up only when the account exists, which keeps the null check
            // below meaningful.
            Profile profile = account == null ? null : profileRepository.GetProfileByAccountUsername(account.Username);
            if (account != null)
            {
                // A profile without an avatar gets the anonymous image, and an unknown member gets
                // an empty URL.
                if (profile.Avatar == null)
                {
                    ViewData["urlAvatarMember"] = "/images/anonymous_avatar.gif";
                }
                else
                {
                    ViewData["urlAvatarMember"] = profile.Avatar;
                }
            }
            else
            {
                ViewData["urlAvatarMember"] = "";
            }
            return View();

        }
        public ActionResult PublicLogo(int idMember)
        {
            // The name shown comes from the signed-in account, not from the account for idMember.
            Account account = accountRepository.GetAccountByUsername(User.Identity.Name);
            ViewData["Name"] = account.LastName;

            return View();
        }
        /// <summary>
        /// These actions only render views. The note, media and status grids are filled by the POST
        /// actions below.
        /// </summary>
        public ActionResult PublicNotes()
        {
            return View();
        }

        public ActionResult PublicAudio()
        {
            return View();
        }
        public ActionResult PublicPhoto()
        {
            return View();
        }
        public ActionResult PublicVideo()
        {
            return View();
        }
        public ActionResult PublicGroup()
        {
            return View();
        }

        public ActionResult PublicStatusNotification()
        {
            return View();
        }
        [AcceptVerbs(HttpVerbs.Post)]
        public ActionResult LoadListNotesOfFriend(string sidx, string sord, int page, int rows, string search, int? idMember)
        {
            try
            {
                Account account = new Account();
                account = accountRepository.GetAccountByUsername(User.Identity.Name);
                // Fetches note entries on the member's page as the viewer may see them. A null
                // idMember makes .Value throw, which the catch turns into a 404.
                var lst = (entryFriendService.GetListEntryOnMemberPage(idMember.Value, account.AccountID, MediaParameterTypes.Note)).AsQueryable();
                int pageIndex = page - 1;
                int pageSize = rows;
                int totalRecords = lst.Count();
                var totalPages = (int)Math.Ceiling((float)totalRecords / (float)rows);
                // Sorting by AlbumFileID in descending order before paging puts the newest entries
                // first and keeps page boundaries stable between requests.
                var itemList = lst.OrderByDescending(x => x.AlbumFileID).Skip(pageIndex * pageSize).Take(pageSize);
                var jsonData = new { total = totalPages, page = page, records = totalRecords, rows = itemList.Select(acc => new { i = acc.AlbumFileID, cell = new string[] { acc.AlbumFileID.ToString(), acc.urlShowOnGrid, acc.Title, acc.CreateDate } }).ToArray() };
                return Json(jsonData);
            }
            catch
            {
                // Every failure, including bad input, is reported to the grid as HTTP 404.
                throw new HttpException(404, "Error");
            }
        }
        [AcceptVerbs(HttpVerbs.Post)]
        public ActionResult LoadListAlbumPhotosOfFriend(string sidx, string sord, int page, int rows, string search, int? idMember, string MediaType)
        {
            try
            {
                Account account = new Account();
                account = accountRepository.GetAccountByUsername(User.Identity.Name);
                // Matching is case-insensitive through ToUpper. A string that matches none of the
                // three leaves the enum's default value, and a null MediaType throws and becomes a
                // 404.
                MediaParameterTypes mediaType = default(MediaParameterTypes);
                if (MediaType.ToUpper() == "PHOTO")
                    mediaType = MediaParameterTypes.Photo;
                if (MediaType.ToUpper() == "VIDEO")
                    mediaType = MediaParameterTypes.Video;
                if (MediaType.ToUpper() == "AUDIO")
                    mediaType = MediaParameterTypes.Audio;
                // Same member and viewer arguments as the notes grid, with the media type chosen
                // above.
                var lst = (entryFriendService.GetListEntryOnMemberPage(idMember.Value, account.AccountID, mediaType)).AsQueryable();
                int pageIndex = page - 1;
                int pageSize = rows;
                int totalRecords = lst.Count();
                var totalPages = (int)Math.Ceiling((float)totalRecords / (float)rows);
                var itemList = lst.OrderByDescending(x => x.AlbumFileID).Skip(pageIndex * pageSize).Take(pageSize);
                var jsonData = new { total = totalPages, page = page, records = totalRecords, rows = itemList.Select(acc => new { i = acc.AlbumFileID, cell = new string[] { acc.AlbumFileID.ToString(), acc.urlShowOnGrid, acc.Title, acc.CreateDate } }).ToArray() };
                return Json(jsonData);

            }
            catch
            {
                throw new HttpException(404, "Error");
            }

        }
        [AcceptVerbs(HttpVerbs.Post)]
        public ActionResult PublicStatusNotification(string sidx, string sord, int page, int rows, string search, int? idMember)
        {
            // The viewer's account is passed with the member id. There is no try block here, so a
            // null idMember or a failed lookup surfaces as an unhandled exception.
            List<StatusInputModel> lstStatus = statusService.GetListItemShowOnStatusPanel(idMember.Value, accountRepository.GetAccountByUsername(User.Identity.Name));
            int pageIndex = page - 1;
            int pageSize = rows;
            int totalRecords = lstStatus.Count();
            // The page count uses the same ceiling rule as the other grids, for example 5 statuses
            // with rows = 2 gives 3 pages.
            var totalPages = (int)Math.Ceiling((float)totalRecords / (float)rows);
            // Newest statuses come first, by descending StatusID, before paging.
            var itemList = lstStatus.OrderByDescending(x => x.StatusID).Skip(pageIndex * pageSize).Take(pageSize);
            // Cell column order is id, AccountID, avatar URL, summary, place, list of members who
            // liked it, date, IsOwner, IsAlreadyLike, video URL, content URL. The two booleans are
            // sent as the strings "True" or "False".
            var jsonData = new
            {
                total = totalPages,
                page = page,
                records = totalRecords,
                rows = itemList.Select
                (ab => new { i = ab.StatusID, cell = new string[] { ab.StatusID.ToString(), ab.AccountID.ToString(), ab.urlAvatar, ab.SummaryContentStatus, ab.Placed, ab.listMemberLike, ab.CreateDate, ab.IsOwner.ToString(), ab.IsAlreadyLike.ToString(),ab.AttachVideoUrl,ab.AttachContentUrl } }).ToArray()
            };
            return Json(jsonData);

        }
    }
}
