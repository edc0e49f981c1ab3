/*
 * Handles messaging for the signed-in account: creating a message, paging its sent and received
 * messages into JSON grid rows, and returning one message with sender and recipient labels. Each
 * action first looks up the current account by the signed-in user name, then works through the
 * message service with that account's id. Both list actions build the same shape: total pages, the
 * requested page, the record count, and rows that each carry an id and a string cell array.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using SNFramework.Net.SNFramework.Services.AbstractServices;
using SNFramework.Net.SNFramework.RepositoryServices.AbstractServices;
using SNFramework.Net.SNFramework.DomainServices.ExtendObject;
using SNFramework.Net.SNFramework.DomainServices.InputModels;
using SNFramework.Net.SNFramework.DomainServices;

namespace WELRINIX.Controllers
{
    public class MessageController : Controller
    {
        private IAccountRepository accountRepository;
        private IMessageService messageService;
        public MessageController(IAccountRepository _accountRepository, IMessageService _messageRepository)
        {
            this.accountRepository = _accountRepository;
            this.messageService = _messageRepository;
        }

        // GET: /Message/
        public ActionResult Index()
        {
            return View();
        }
        /// <summary>
        /// The sender id comes from the signed-in account and overwrites any value posted in the
        /// model. Turning input validation off lets markup in the posted fields through.
        /// </summary>
        [AcceptVerbs(HttpVerbs.Post)]
        [ValidateInput(false)]
        public ContentResult CreateMessage(MessageInputModel model)
        {
            try
            {
                Account _account = new Account();
                _account = accountRepository.GetAccountByUsername(User.Identity.Name);
                model.SentByAccountID = _account.AccountID;
                messageService.CreateMessage(model);
                return Content("OK");
            }
            catch (Exception ex)
            {
                // Any failure, including a missing account, sends the exception text back as the
                // body, so callers tell success apart only by an exact OK.
                return Content(ex.Message);
            } 
        }
        [AcceptVerbs(HttpVerbs.Post)]
        public ActionResult GetListSentMessage(string sidx, string sord, int page, int rows, string search)
        {
            try
            {
                Account _account = new Account();
                _account = accountRepository.GetAccountByUsername(User.Identity.Name);
                IQueryable<MessageItem> listobjSentMess;
                listobjSentMess = messageService.getAllSentMessage(_account.AccountID).AsQueryable();
                // Pages arrive 1-based, and Skip needs a 0-based index: page 2 with rows 10 skips
                // 10 items and takes the next 10.
                int pageIndex = page - 1;
                int pageSize = rows;
                int totalRecords = listobjSentMess.Count();
                // The float division rounds partial pages up: 25 records at 10 rows gives 2.5, so
                // 3 pages.
                var totalPages = (int)Math.Ceiling((float)totalRecords / (float)pageSize);

                // No sort is applied here, so rows keep the order the service returned them in.
                var dataList = listobjSentMess
                    .Skip(pageIndex * pageSize)
                    .Take(pageSize);

                //Init jsonData
                var jsonData = new
                {
                    total = totalPages,
                    page = page,
                    records = totalRecords,
                    rows = (from mm in dataList
                            select new
                            {
                                // Cell order is id, recipient field, subject, date; the client
                                // grid reads its columns by position.
                                i = mm.MessageID,
                                cell = new string[] {
                                    mm.MessageID.ToString(),
                                    mm.To,
                                    mm.Subject,
                                    mm.Date
                                }
                            }).ToArray()
                };
                return Json(jsonData);
            }
            catch
            {
                // Every failure, such as an anonymous caller with no account, is reported as a 404
                // and not as the underlying error.
                throw new HttpException(404, "Error");
            }
        }

        [AcceptVerbs(HttpVerbs.Post)]
        public ActionResult GetListRecieveMessage(string sidx, string sord, int page, int rows, string search)
        {
            try
            {
                Account _account = new Account();
                _account = accountRepository.GetAccountByUsername(User.Identity.Name);
                IQueryable<MessageItem> listobjRecieveMess;
                // Same paging and JSON shape as the sent list, but drawn from received messages,
                // and the second cell holds the From field.
                listobjRecieveMess = messageService.getAllRecieveMessage(_account.AccountID).AsQueryable();
                int pageIndex = page - 1;
                int pageSize = rows;
                int totalRecords = listobjRecieveMess.Count();
                var totalPages = (int)Math.Ceiling((float)totalRecords / (float)pageSize);

                var dataList = listobjRecieveMess
                    .Skip(pageIndex * pageSize)
                    .Take(pageSize);

                //Init jsonData
                var jsonData = new
                {
                    total = totalPages,
                    page = page,
                    records = totalRecords,
                    rows = (from mm in dataList
                            select new
                            {
                                i = mm.MessageID,
                                cell = new string[] {
                                    mm.MessageID.ToString(),
                                    mm.From,
                                    mm.Subject,
                                    mm.Date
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
        public ActionResult GetMessage(int MessageID)
        {
            MessageInputModel model = new MessageInputModel();
            model = messageService.getMessage(MessageID);
            Account account = accountRepository.GetAccountByUsername(User.Identity.Name);
            // Access is allowed only to the sender or to a caller whose email matches one
            // semicolon-separated entry in TO exactly. For "a@x;b@x", caller b@x matches, but
            // "a@x; b@x" would not, because the split keeps the leading space.
            if (model.SentByAccountID != account.AccountID && !model.TO.Split(';').Contains(account.Email))
            {
                throw new HttpException(404, "Error");
            }
            // From the sender's side, the sender shows as "I" and a reply goes back to the same
            // recipient list.
            if (model.SentByAccountID == account.AccountID)
            {
                model.FullNameSent = "I";
                model.FullNameRecived = model.TO;
                model.ReplyTo = model.TO;
            }
            else
            {
                // From a recipient's side, the sender shows as last name then first name, and a
                // reply goes to the sender's account email.
                model.FullNameRecived = "I";
                model.FullNameSent = accountRepository.GetAccountByID(model.SentByAccountID).LastName + " " + accountRepository.GetAccountByID(model.SentByAccountID).FirstName;
                model.ReplyTo = accountRepository.GetAccountByID(model.SentByAccountID).Email;
            }
            return Json(model);
        }

    }
}
