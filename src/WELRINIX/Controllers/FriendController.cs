/*
 * Serves the friend pages and the JSON feeds that fill their grids for the signed-in user. Each
 * feed action finds the current user from the request identity and asks a service for a full list.
 * It wraps that list as an IQueryable, counts it, orders it by descending ID, cuts out one page
 * and returns an object with total, page, records and rows. Friend lists, invitation acceptance
 * and members at a map position go through the friend service. Friends' notes, photos, videos and
 * audio come from the entry service. No state is kept between requests beyond the three injected
 * services.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using SNFramework.Net.SNFramework.Services.AbstractServices;
using SNFramework.Net.SNFramework.Services;
using SNFramework.Net.SNFramework.DomainServices;
using SNFramework.Net.SNFramework.DomainServices.InputModels;
using SNFramework.Net.SNFramework.RepositoryServices.AbstractServices;
using SNFramework.Net.SNFramework.RepositoryServices;

namespace WELRINIX.Controllers
{
    public class FriendController : Controller
    {
        /// <summary>
        /// These collaborators are set once by the constructor and only read afterwards. The friend
        /// service and account repository are called with the user name or account, and the entry
        /// service with the account's AccountID.
        /// </summary>
        IFriendService friendService;
        IAccountRepository accountRepository;
        IEntryFriendService entryFriendService;

        public FriendController(IFriendService _friendService, IAccountRepository _accountRepository, IEntryFriendService _entryFriendService)
        {
            this.friendService = _friendService;
            this.accountRepository = _accountRepository;
            this.entryFriendService = _entryFriendService;
        }

        /// <summary>
        /// The GET actions only render their views. FriendList shares its name with the POST
        /// overload below, and the AcceptVerbs attribute on that overload sends GET requests here.
        /// </summary>
        public ActionResult FriendList()
        {
            return View();
        }

        public ActionResult FriendNotes()
        {
            return View();
        }

        public ActionResult FriendPhoto()
        {
            return View();
        }

        public ActionResult FriendVideo()
        {
            return View();
        }

        public ActionResult FriendAudio()
        {
            return View();
        }

        public ActionResult FriendLink()
        {
            return View();
        }

        /// <summary>
        /// Runs the friend lookup for the signed-in user and replies with the plain text OK. There
        /// is no catch, so an exception from the lookup propagates to the framework.
        /// </summary>
        public ContentResult GetListFriendFromYourFriend()
        {
            List<FriendInputModel> friendInputModels = new List<FriendInputModel>();
            friendInputModels = this.friendService.GetFriendsAccountsByUsername(HttpContext.User.Identity.Name);

            return Content("OK");
        }

        [AcceptVerbs(HttpVerbs.Post)]
        public ActionResult FriendList(string sidx, string sord, int page, int rows, string searchString)
        {
            // The service returns a List, so AsQueryable only wraps it. The count, filter and
            // paging below run in memory over the full friend list.
            var query = (this.friendService.GetFriendsAccountsByUsername(User.Identity.Name)).AsQueryable();

            // The page number from the client is one-based. With page 3 and rows 10, the slice
            // skips 20 items and takes the next 10.
            int pageIndex = page - 1;
            int pageSize = rows;
            // The count uses the same case-insensitive FullName test as the page query below, so
            // records and total match the filtered rows. A null or empty search counts every
            // friend.
            int totalRecords = query.Count(x => String.IsNullOrEmpty(searchString) || x.FullName.ToUpper().Contains(searchString.ToUpper()));
            // Rounds up so that a partial last page still counts. For example, 23 matches with
            // rows 10 gives 2.3, which becomes 3.
            var totalPages = (int)Math.Ceiling((float)totalRecords / (float)rows);

            List<FriendInputModel> account = new List<FriendInputModel>();

            if (!String.IsNullOrEmpty(searchString))
            {
                // Ordering before Skip and Take keeps each page's slice consistent between
                // requests, with the highest AccountID first.
                account = query.OrderByDescending(x => x.AccountID).Where(x => (x.FullName.ToUpper()).Contains(searchString.ToUpper())).Skip(pageIndex * pageSize).Take(pageSize).ToList();
            }
            else
            {
                account = query.OrderByDescending(x => x.AccountID).Skip(pageIndex * pageSize).Take(pageSize).ToList();
            }

            // The response holds the total page count, the echoed page number and the total
            // matching records. Each row carries its ID and a string array of cell values in
            // column order.
            var jsonData = new
            {
                total = totalPages,
                page = page,
                records = totalRecords,
                rows = (from acc in account
                        select new
                        {
                            i = acc.AccountID,
                            cell = new string[] { acc.AccountID.ToString(), acc.urlShowOnGrid, acc.FullName, acc.Email, acc.BirthDate }
                        }).ToArray()
            };
            return Json(jsonData);
        }

        [AcceptVerbs(HttpVerbs.Post)]
        public ContentResult AddFriend(string GUID)
        {
            try
            {
                Account account = new Account();
                // Looks up the signed-in user's account, which is handed to the service together
                // with the invitation code.
                account = this.accountRepository.GetAccountByUsername(HttpContext.User.Identity.Name);//Chủ nhân

                // A string that is not a valid GUID throws FormatException, and null throws
                // ArgumentNullException. Both are caught below.
                Guid code = new Guid(GUID);

                this.friendService.CreateFriendFromFriendInvitation(code, account);

                // The caller tells the outcome by the body alone: exactly OK on success, otherwise
                // the exception's message text.
                return Content("OK");
            }
            catch (Exception ex)
            {
                return Content(ex.Message);
            }
        }

        [AcceptVerbs(HttpVerbs.Post)]
        public ActionResult LoadListNotesOfFriend(string sidx, string sord, int page, int rows, string searchString)
        {
            Account account;
            IQueryable<AlbumFileInputModel> query;
            int pageIndex, pageSize, totalRecords, totalPages;
            List<AlbumFileInputModel> albumFileInputModels;

            try
            {
                account = new Account();
                account = this.accountRepository.GetAccountByUsername(HttpContext.User.Identity.Name);
                // Asks the entry service for note entries only, keyed by the current user's
                // AccountID.
                query = (this.entryFriendService.GetListEntryOfFriendOnMyPage(account.AccountID, MediaParameterTypes.Note)).AsQueryable();

                pageIndex = page - 1;
                pageSize = rows;
                // The search matches on Title instead of FullName, upper-casing both sides so the
                // match ignores case.
                totalRecords = query.Count(x => String.IsNullOrEmpty(searchString) || x.Title.ToUpper().Contains(searchString.ToUpper()));
                totalPages = (int)Math.Ceiling((float)totalRecords / (float)rows);

                albumFileInputModels = new List<AlbumFileInputModel>();

                // The branch test is written the other way round from FriendList, but the result
                // is the same: no search means no filter.
                if (String.IsNullOrEmpty(searchString))
                {
                    albumFileInputModels = query.OrderByDescending(x => x.AlbumFileID).Skip(pageIndex * pageSize).Take(pageSize).ToList();
                }
                else
                {
                    albumFileInputModels = query.OrderByDescending(x => x.AlbumFileID).Where(x => (x.Title.ToUpper()).Contains(searchString.ToUpper())).Skip(pageIndex * pageSize).Take(pageSize).ToList();
                }

                var jsonData = new
                {
                    total = totalPages,
                    page = page,
                    records = totalRecords,
                    rows = (from ab in albumFileInputModels
                            select new
                            {
                                i = ab.AlbumFileID,
                                cell = new string[] { ab.AlbumFileID.ToString(), ab.urlShowOnGrid, ab.Title, ab.CreateDate }
                            }).ToArray()
                };
                return Json(jsonData);
            }
            catch
            {
                // Any failure in the try block, from account lookup to paging, is reported as HTTP
                // 404 with the message Error. The original exception is not passed on.
                throw new HttpException(404, "Error");
            }
        }

        [AcceptVerbs(HttpVerbs.Post)]
        public ActionResult LoadListAlbumMediasOfFriend(string sidx, string sord, int page, int rows, string searchString, string TypeMedia)
        {
            Account account;
            MediaParameterTypes mediaType;
            IQueryable<AlbumFileInputModel> query;
            int pageIndex, pageSize, totalRecords, totalPages;
            List<AlbumFileInputModel> albumFileInputModels;

            try
            {
                account = new Account();
                account = this.accountRepository.GetAccountByUsername(HttpContext.User.Identity.Name);

                mediaType = MediaParameterTypes.NULL;
                // The comparisons are exact and case-sensitive. PHOTO and VIDEO select those
                // types, and any other value, including null or a lowercase photo, falls through
                // to Audio.
                if (TypeMedia == "PHOTO")
                {
                    mediaType = MediaParameterTypes.Photo;
                }
                else if (TypeMedia == "VIDEO")
                {
                    mediaType = MediaParameterTypes.Video;
                }
                else
                {
                    mediaType = MediaParameterTypes.Audio;
                }

                // Apart from the chosen media type, the query, count, paging and response below
                // work the same way as in the notes action.
                query = (this.entryFriendService.GetListEntryOfFriendOnMyPage(account.AccountID, mediaType)).AsQueryable();

                pageIndex = page - 1;
                pageSize = rows;
                totalRecords = query.Count(x => String.IsNullOrEmpty(searchString) || x.Title.ToUpper().Contains(searchString.ToUpper()));
                totalPages = (int)Math.Ceiling((float)totalRecords / (float)rows);

                albumFileInputModels = new List<AlbumFileInputModel>();

                if (String.IsNullOrEmpty(searchString))
                {
                    albumFileInputModels = query.OrderByDescending(x => x.AlbumFileID).Skip(pageIndex * pageSize).Take(pageSize).ToList();
                }
                else
                {
                    albumFileInputModels = query.OrderByDescending(x => x.AlbumFileID).Where(x => (x.Title.ToUpper()).Contains(searchString.ToUpper())).Skip(pageIndex * pageSize).Take(pageSize).ToList();
                }

                var jsonData = new
                {
                    total = totalPages,
                    page = page,
                    records = totalRecords,
                    rows = (from ab in albumFileInputModels
                            select new
                            {
                                i = ab.AlbumFileID,
                                cell = new string[] { ab.AlbumFileID.ToString(), ab.urlShowOnGrid, ab.Title, ab.CreateDate }
                            }).ToArray()
                };
                return Json(jsonData);
            }
            catch
            {
                throw new HttpException(404, "Error");
            }
        }

        [AcceptVerbs(HttpVerbs.Post)]
        public ActionResult GetListEntryOfFriendOnMyPageOnMap(string sidx, string sord, int page, int rows, string search, string TypeNode, double CoordX, double CoordY, double CoordZ)
        {
            Account account;
            MediaParameterTypes mediaType;
            IQueryable<AlbumFileInputModel> query;
            int pageIndex, pageSize, totalRecords, totalPages;

            try
            {
                account = new Account();
                account = this.accountRepository.GetAccountByUsername(HttpContext.User.Identity.Name);

                mediaType = MediaParameterTypes.NULL;
                // This action expects lowercase names and also accepts note. An unmatched value
                // maps to Audio here too.
                if (TypeNode == "note")
                {
                    mediaType = MediaParameterTypes.Note;
                }
                else if (TypeNode == "photo")
                {
                    mediaType = MediaParameterTypes.Photo;
                }
                else if (TypeNode == "video")
                {
                    mediaType = MediaParameterTypes.Video;
                }
                else
                {
                    mediaType = MediaParameterTypes.Audio;
                }

                // The service is given the owner's AccountID, the media type and all three
                // coordinates. Which entries count as being at that position is decided there.
                query = (this.entryFriendService.GetListEntryOfFriendOnMyPageOnMap(account.AccountID, mediaType, CoordX, CoordY, CoordZ)).AsQueryable();

                pageIndex = page - 1;
                pageSize = rows;
                // No text filter is applied, so records counts every entry the service returned
                // for this position.
                totalRecords = query.Count();
                totalPages = (int)Math.Ceiling((float)totalRecords / (float)rows);

                // The query is deferred. It runs once, when the projection below calls ToArray.
                var query2 = query.OrderByDescending(x => x.AlbumFileID).Skip(pageIndex * pageSize).Take(pageSize);


                var jsonData = new
                {
                    total = totalPages,
                    page = page,
                    records = totalRecords,
                    rows = (from ab in query2
                            select new
                            {
                                i = ab.AlbumFileID,
                                cell = new string[] { ab.AlbumFileID.ToString(), ab.urlShowOnGrid, ab.Title, ab.CreateDate }
                            }).ToArray()
                };
                return Json(jsonData);
            }
            catch
            {
                // Errors are reported the same way as in the other list actions: any exception
                // becomes a 404 with the message Error.
                throw new HttpException(404, "Error");
            }
        }

        [AcceptVerbs(HttpVerbs.Post)]
        public ActionResult MemberAtPosition(string sidx, string sord, int page, int rows, string search, string TypeNode, double CoordX, double CoordY, double CoordZ)
        {
            Account account = new Account();
            // The signed-in account is passed to the service with the coordinates. There is no
            // try/catch in this action, so exceptions reach the framework unchanged.
            account = this.accountRepository.GetAccountByUsername(HttpContext.User.Identity.Name);//Chủ nhân

            IQueryable<MemberInputModel> query = (this.friendService.GetListMemberAtPosition(CoordX, CoordY, CoordZ, account)).AsQueryable();

            int pageIndex = page - 1;
            int pageSize = rows;
            int totalRecords = query.Count();
            int totalPages = (int)Math.Ceiling((float)totalRecords / (float)rows);

            // Members are paged by descending AccountID, with the same page arithmetic as the
            // friend list.
            var query2 = query.OrderByDescending(x => x.AccountID).Skip(pageIndex * pageSize).Take(pageSize);

            var jsonData = new
            {
                total = totalPages,
                page = page,
                records = totalRecords,
                rows = (from ab in query2
                        select new
                        {
                            // Each row's ID is the member's AccountID. After BirthDate come two
                            // extra cells holding IsFriend and IsInvitation, converted to text
                            // with ToString.
                            i = ab.AccountID,
                            cell = new string[] { ab.AccountID.ToString(), 
                                                  ab.urlShowOnGrid, 
                                                  ab.FullName, 
                                                  ab.BirthDate,
                                                  ab.IsFriend.ToString(),
                                                  ab.IsInvitation.ToString() }
                        }).ToArray()
            };
            return Json(jsonData);
        }
    }
}
