/*
 * Serves notifications for the signed-in account. It offers a paged JSON grid list filtered by
 * alert type, a call that hands notification ids to the alert service to save as read, and a
 * plain-text count for a badge. The account is resolved from the signed-in user name, and its id
 * is what the alert service queries by.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using SNFramework.Net.SNFramework.Services.AbstractServices;
using SNFramework.Net.SNFramework.RepositoryServices.AbstractServices;
using SNFramework.Net.SNFramework.DomainServices;

namespace WELRINIX.Controllers
{
    public class NotificationController : Controller
    {
        private IAlertService alertService;
        private IAccountRepository accountRepository;
        public NotificationController(IAlertService _alertService, IAccountRepository _accountRepository)
        {
            this.alertService = _alertService;
            this.accountRepository = _accountRepository;
        }
        // GET: /Notification/
        public ActionResult Index()
        {
            return View();
        }

        [AcceptVerbs(HttpVerbs.Post)]
        public ActionResult LoadListNotification(string sidx, string sord, int page, int rows, string search, string strAlertType)
        {
            try
            {
                Account _account = new Account();
                _account = accountRepository.GetAccountByUsername(User.Identity.Name);
                IQueryable<SNFramework.Net.SNFramework.DomainServices.InputModels.NotificationInputModel> listobjNotification;

                // The alert type string is handed to the service unchanged; any filtering by it
                // happens there.
                listobjNotification = alertService.getListNotification_objModel(_account.AccountID, strAlertType).AsQueryable();

                int pageIndex = page - 1;
                int pageSize = rows;
                int totalRecords = listobjNotification.Count();
                var totalPages = (int)Math.Ceiling((float)totalRecords / (float)pageSize);


                // Unlike the message lists, rows are sorted newest-id first before paging, so page
                // 1 holds the highest notification ids.
                var dataList = listobjNotification
                    .OrderByDescending(x => x.NotificationID)
                    .Skip(pageIndex * pageSize)
                    .Take(pageSize);

                //Init jsonData
                var jsonData = new
                {
                    total = totalPages,
                    page = page,
                    records = totalRecords,
                    rows = (from notify in dataList
                            select new
                            {
                                // Cell order is id, message, date, tag id, read flag, friend flag,
                                // object type. The flags come out as "True" or "False" text.
                                i = notify.NotificationID,
                                cell = new string[] {
                                    notify.NotificationID.ToString(),
                                    notify.Message,
                                    notify.CreateDate,
                                    notify.ExtTagID,
                                    notify.IsRead.ToString(),
                                    notify.IsFriend.ToString(),
                                    notify.ObjectType
                                }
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
        public ActionResult UpdateIsReadForAllNotification(string arr_idNotification)
        {
            // The id string goes to the service as is, so its format is set there; a failure here
            // is not caught and surfaces as a server error.
            alertService.SaveNotifcation(arr_idNotification);
            return Content("OK");
        }

        public ActionResult GetAmountOfNotification()
        {
            try
            {
                Account _account = new Account();
                _account = accountRepository.GetAccountByUsername(User.Identity.Name);
                int _count = 0;
                // The count is the size of the list the service returns for the account, with no
                // paging or type filter applied.
                _count = alertService.getListNotification(_account.AccountID).Count;
                return Content(_count.ToString());
            }
            catch
            {
                // Any failure, including an anonymous caller, reports 0, so a badge shows zero
                // instead of an error.
                return Content("0");
            }

        }
    }
}
