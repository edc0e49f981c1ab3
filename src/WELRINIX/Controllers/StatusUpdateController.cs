/*
 * An ASP.NET MVC controller behind a status feed for the signed-in user. It serves two plain views
 * and three paged JSON lists, one of statuses, one of statuses at a position and one of a status's
 * comments. Small actions add, delete, like and comment. Every action that calls the status
 * service first looks up the current account by User.Identity.Name through the account repository.
 * The list actions turn any failure into a 404 HttpException. The write actions answer with the
 * text "1" on success or with the exception message on failure. Posting a status also uses the
 * profile repository and the location service to decide where the status was placed.
 */
namespace WELRINIX.Controllers
{
    using System;
    using System.Data;
    using System.Linq;
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using SNFramework.Net.SNFramework.RepositoryServices.AbstractServices;
    using SNFramework.Net.SNFramework.Services.AbstractServices;
    using SNFramework.Net.SNFramework.DomainServices;
    using SNFramework.Net.SNFramework.DomainServices.ExtendObject;
    using SNFramework.Net.SNFramework.DomainServices.InputModels;

    public class StatusUpdateController : Controller
    {
        /// <summary>
        /// Set once in the constructor from the injected arguments and only read afterwards.
        /// </summary>
        IAccountRepository accountRepository;
        IStatusService statusService;
        ILocationService locationService;
        IProfileRepository profileRepository;

        public StatusUpdateController(IAccountRepository _accountRepository,
            IStatusService _statusService, ILocationService _locationService, IProfileRepository _profileRepository)
        {
            this.accountRepository = _accountRepository;
            this.statusService = _statusService;
            this.locationService = _locationService;
            this.profileRepository = _profileRepository;
        }

        public ActionResult StatusNotification()
        {
            return View();
        }

        public ActionResult Index()
        {
            return View();
        }

        #region Ajax Function

        /// <summary>
        /// Builds one page of statuses in the grid JSON shape (total, page, records, rows). The
        /// page number is 1-based, and rows is the page size.
        /// </summary>
        [AcceptVerbs(HttpVerbs.Post)]
        public ActionResult GetListStatus(string sidx, string sord, int page, int rows, string search)
        {
            
            try
            {
                Account account = new Account();
                account = this.accountRepository.GetAccountByUsername(User.Identity.Name);
                // AsQueryable lets the count, ordering and paging below run over whatever sequence
                // the service returns.
                var lst = this.statusService.GetListItemShowOnStatusPanel(account.AccountID,account).AsQueryable(); 
            
                int pageIndex = page - 1;
                int pageSize = rows;
                int totalRecords = lst.Count();
                // The float casts stop integer division from truncating. For example, 23 records
                // with rows = 10 give 2.3, which rounds up to 3 pages.
                var totalPages = (int)Math.Ceiling((float)totalRecords / (float)pageSize);
                // Newest first by StatusID, then the requested page. For example, page 3 with rows
                // = 10 skips 20 and takes the remaining 3 of 23.
                var itemList = lst.OrderByDescending(x => x.StatusID).Skip(pageIndex * pageSize).Take(pageSize);
                var jsonData = new
                               {
                                   total = totalPages,
                                   page,
                                   records = totalRecords,
                                   rows = (
                                          from ab in itemList
                                          select new
                                          {
                                            // Each row carries its StatusID as the id. The cell
                                            // array is positional, so the order of its entries
                                            // sets the column order seen by the caller.
                                            i = ab.StatusID,
                                            cell = new[] { 
                                            ab.StatusID.ToString(),                                            
                                            ab.AccountID.ToString(),
                                            ab.urlAvatar,
                                            ab.SummaryContentStatus,
                                            ab.Placed,
                                            ab.listMemberLike,
                                            ab.CreateDate,
                                            ab.IsOwner.ToString(),
                                            ab.IsAlreadyLike.ToString(),
                                            ab.AttachVideoUrl,
                                            ab.AttachContentUrl                                    
                                            }
                                          }
                                          ).ToArray()
                               };
                return Json(jsonData);
            }
            catch
            {
                // The original exception is dropped. A failed account lookup, a service error or a
                // paging error all reach the caller as the same 404.
                throw new System.Web.HttpException(404, "Error");
                
            }
        }


        /// <summary>
        /// Same paging and row shape as GetListStatus. The only difference is that the service is
        /// asked for statuses tied to the given X, Y and Z coordinates.
        /// </summary>
        [AcceptVerbs(HttpVerbs.Post)]
        public ActionResult GetListStatusAtPosition(string sidx, string sord, int page, int rows, string search,double CoordX, double CoordY, double CoordZ)
        {

            try
            {
                Account account = new Account();
                account = this.accountRepository.GetAccountByUsername(User.Identity.Name);
                var lst = this.statusService.GetListStatusAtPosition(account.AccountID, account,CoordX, CoordY, CoordZ).AsQueryable();

                int pageIndex = page - 1;
                int pageSize = rows;
                int totalRecords = lst.Count();
                var totalPages = (int)Math.Ceiling((float)totalRecords / (float)pageSize);
                var itemList = lst.OrderByDescending(x => x.StatusID).Skip(pageIndex * pageSize).Take(pageSize);
                var jsonData = new
                {
                    total = totalPages,
                    page,
                    records = totalRecords,
                    rows = (
                           from ab in itemList
                           select new
                           {
                               i = ab.StatusID,
                               cell = new[] { 
                                            ab.StatusID.ToString(),                                            
                                            ab.AccountID.ToString(),
                                            ab.urlAvatar,
                                            ab.SummaryContentStatus,
                                            ab.Placed,
                                            ab.listMemberLike,
                                            ab.CreateDate,
                                            ab.IsOwner.ToString(),
                                            ab.IsAlreadyLike.ToString(),
                                            ab.AttachVideoUrl,
                                            ab.AttachContentUrl                                    
                                            }
                           }
                           ).ToArray()
                };
                return Json(jsonData);
            }
            catch
            {
                throw new System.Web.HttpException(404, "Error");

            }
        }
        /// <summary>
        /// Served over GET, unlike the status lists. Comments are paged newest first by CommentID.
        /// </summary>
        [AcceptVerbs(HttpVerbs.Get)]
        [ValidateInput(false)]
        public ActionResult GetListCommentOnStatus(string sidx, string sord, int page, int rows, string _search, string nd, int idRowStatus)
        {
            try
            {
                
                Account account = new Account();
                account = this.accountRepository.GetAccountByUsername(User.Identity.Name);
                
                // The account is passed along with the status id, and the service's IsOwner flag
                // comes back in each row.
                var lst = this.statusService.GetListCommentStatus(idRowStatus, account).AsQueryable();

                int pageIndex = page - 1;
                int pageSize = rows;
                int totalRecords = lst.Count();
                var totalPages = (int)Math.Ceiling((float)totalRecords / (float)pageSize);
                var itemList = lst.OrderByDescending(x => x.CommentID).Skip(pageIndex * pageSize).Take(pageSize);
                var jsonData = new
                {
                    total = totalPages,
                    page,
                    records = totalRecords,
                    rows = (
                           from ab in itemList
                           select new
                           {
                               i = ab.StatusID,
                               cell = new[] { ab.CommentID.ToString(), ab.AccountCommentID.ToString(), 
                                                   ab.urlAvatar,                                                   
                                                  ab.CommentBody,
                                                  ab.CreateDate,
                                                  ab.IsOwner.ToString()                                                                       
                                                }
                           }
                           ).ToArray()
                };
                // AllowGet is required because MVC refuses to return JSON to a GET request without
                // it.
                return Json(jsonData, JsonRequestBehavior.AllowGet);
            }
            catch
            {
                throw new System.Web.HttpException(404, "Error");

            }
        }



        /// <summary>
        /// Saves a new status for the current user after deciding its location. A position given in
        /// the request is saved as a location first, and without one the profile's stored place is
        /// used.
        /// </summary>
        [AcceptVerbs(HttpVerbs.Post)]
        public ActionResult AddNewStatus(StatusInputModel inputmodel)
        {
            try {
                Account account = new Account();                
                account = this.accountRepository.GetAccountByUsername(User.Identity.Name);
                // The account id always comes from the signed-in user, so any AccountID posted in
                // the model is overwritten.
                inputmodel.AccountID = account.AccountID;
                
                // All three coordinates being zero is treated as "no position sent". A real point
                // at exactly 0,0,0 therefore also falls back to the profile.
                if (inputmodel.CoordX == 0 && inputmodel.CoordY == 0 && inputmodel.CoordZ == 0)
                {
                    Profile profileinfo = profileRepository.GetProfileByAccountID(account.AccountID);
                    // Each .Value throws InvalidOperationException when the profile field is null.
                    // That exception reaches the catch below, whose reply adds the hint about
                    // setting a location in the profile.
                    inputmodel.LocationID = profileinfo.LocationID.Value;
                    inputmodel.ServiceLocationTypeID = profileinfo.ServiceLocationTypeID.Value;
                    inputmodel.CoordX = profileinfo.CoordX.Value;
                    inputmodel.CoordY = profileinfo.CoordY.Value;
                    inputmodel.CoordZ = profileinfo.CoordZ.Value;
                    inputmodel.Placed = profileinfo.MyPlace;
                }
                else
                {
                    // Copies the posted position and place name into a location record. Placed
                    // fills both the description and the name, and the date is the server's local
                    // date as a short string.
                    LocationInputModel optionalLocation = new LocationInputModel();
                    optionalLocation.AccountID = account.AccountID;
                    optionalLocation.CoordX = inputmodel.CoordX;
                    optionalLocation.CoordY = inputmodel.CoordY;
                    optionalLocation.CoordZ = inputmodel.CoordZ;
                    optionalLocation.CreateDate =DateTime.Now.ToShortDateString();
                    optionalLocation.Descripttion = inputmodel.Placed;
                    optionalLocation.ExtendUrlService = "";
                    optionalLocation.Hidden = false;
                    optionalLocation.LocationID = inputmodel.LocationID;
                    optionalLocation.MethodLocation = inputmodel.MethodLocation;
                    optionalLocation.NameLocation = inputmodel.Placed;
                    optionalLocation.TypeLocationID =inputmodel.TypeLocation;
                   
                    // When the router returns an object, its location id, type, coordinates and
                    // place name replace the posted ones. When it returns null, the posted values
                    // are saved unchanged.
                    RouterServiceLocationObject result = locationService.RouterSaveOptionalLocation(optionalLocation);
                    if (result != null)
                    {
                        inputmodel.LocationID = result.LocationID;
                        inputmodel.ServiceLocationTypeID = result.ServiceLocationTypeID;
                        inputmodel.CoordX = result.CoordX;
                        inputmodel.CoordY = result.CoordY;
                        inputmodel.CoordZ = result.CoordZ;
                        inputmodel.Placed = result.PlaceName;

                    }
                }
                // Saving happens only after one of the two branches has filled in the location
                // fields.
                statusService.SaveItem(inputmodel);
                // "1" is the success marker. Any other content is an error message, and for this
                // action it always ends with the profile-location hint, whatever the cause.
                return Content("1");
            }
            catch (Exception ex) { return Content(ex.Message + " You must set your location in profile before you post quick status!"); }
        }

        [AcceptVerbs(HttpVerbs.Post)]
        public ActionResult DeleteStatus(int StatusID)
        {
            try
            {
                // Only the status id and the current account's id are passed to the service. The
                // same account lookup is repeated in DeleteComment below.
                statusService.DeleteSatus(StatusID, accountRepository.GetAccountByUsername(User.Identity.Name).AccountID);
                return Content("1");
            }
            catch (Exception ex) { return Content(ex.Message); }
        }

        [AcceptVerbs(HttpVerbs.Post)]
        public ActionResult AddCommentOnStatus(CommentStatusInputModel inputmodel)
        {
            try
            {
                Account account = new Account();
                account = this.accountRepository.GetAccountByUsername(User.Identity.Name);
                // The commenter is always the signed-in account, whatever AccountCommentID was
                // posted.
                inputmodel.AccountCommentID = account.AccountID;
                statusService.CommentOnStatus(inputmodel);
                return Content("1");
            }
            catch (Exception ex) { return Content(ex.Message); }
        }

        [AcceptVerbs(HttpVerbs.Post)]
        public ActionResult DeleteComment(int CommentID)
        {
            try
            {
                // The current account's id goes with the comment id. A lookup or service failure
                // comes back as its message instead of "1".
                statusService.DeleteComment(CommentID, accountRepository.GetAccountByUsername(User.Identity.Name).AccountID);
                return Content("1");
            }
            catch (Exception ex) { return Content(ex.Message); }
        }
        /// <summary>
        /// Has no AcceptVerbs attribute, so it answers requests of any HTTP verb, unlike the other
        /// write actions.
        /// </summary>
        public ActionResult LikeOnStatus(int StatusID)
        {
            try
            {
                Account account = new Account();
                account = this.accountRepository.GetAccountByUsername(User.Identity.Name);
                statusService.LikeOnStatus(StatusID, account.AccountID);
                return Content("1");
            }
            catch (Exception ex) { return Content(ex.Message); }
        }

        [AcceptVerbs(HttpVerbs.Post)]
        public ActionResult GetLastestStatusUpdate(int UserID)
        {
            try
            {
                // The lookup runs even when another user's id is given, so a failed lookup ends in
                // the catch in either case.
                Account account = this.accountRepository.GetAccountByUsername(User.Identity.Name);                
                
                // A UserID of 0 means "me" and is replaced by the current account's id. Both
                // branches then make the same service call.
                if (UserID==0)
                {
                    UserID = account.AccountID;
                StatusInputModel result = new StatusInputModel();
                result = statusService.GetLastestStatus(UserID);
                return Json(result);
                }
                else
                {
                    StatusInputModel result = new StatusInputModel();
                    result = statusService.GetLastestStatus(UserID);
                    return Json(result);
                }
            }
            catch (Exception ex) {
                // Failures still return JSON, as a model whose SummaryContentStatus holds the
                // error message, so the caller always gets the same shape back.
                StatusInputModel result = new StatusInputModel();
                result.SummaryContentStatus = ex.Message;
                return Json(result);
            }
        }
        #endregion
    }
}
