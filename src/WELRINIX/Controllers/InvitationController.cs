using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;

using SNFramework.Net.SNFramework.Services.AbstractServices;
using SNFramework.Net.SNFramework.DomainServices.InputModels;
using SNFramework.Net.SNFramework.DomainServices;
using SNFramework.Net.SNFramework.RepositoryServices.AbstractServices;
using SNFramework.Net.SNFramework.Core.AbstractServices;
using SNFramework.Net.SNFramework.Core.ConcreteServices;

namespace WELRINIX.Controllers
{
    /// <summary>
    /// Sends friend invitations and lists contacts, pending requests and friend suggestions for the
    /// signed-in user.
    /// </summary>
    public class InvitationController : Controller
    {
        private IFriendInvitationService friendInvitationService;
        private IFriendService friendServices;
        private IAccountRepository accountrepository;

        public InvitationController(
            IFriendInvitationService _friendInvitationService,
            IFriendService _friendServices,
            IAccountRepository _accountrepository
            )
        {
            friendInvitationService = _friendInvitationService;
            friendServices = _friendServices;
                accountrepository = _accountrepository;
        }

        public ActionResult Index()
        {
            return View();
        }

        /// <summary>
        ///GetListContactFromEmailAuto tra ve tat ca danh ba tu yahoo, gmail, hoac hotmail
        /// </summary>
        [AcceptVerbs(HttpVerbs.Post)]
        public ActionResult GetListContactFromEmailAuto( string sidx, string sord, int page, int rows, string search,string uname,string upass,string typeIM)
        {
            try
            {
              
                // The typed name and password go straight to the extractor for the chosen
                // provider. Only the exact values YAHOO and LIVE pick those two; anything else,
                // null included, is treated as Gmail.
                IContactExtract obj_contactExtract = new ContactExtract();
                OpenContactsNet.MailContactList list = new OpenContactsNet.MailContactList();
                if (typeIM == "YAHOO")
                {
                    list = obj_contactExtract.ExtractYahoo(uname, upass);
                }
                else if (typeIM == "LIVE")
                {
                    list = obj_contactExtract.ExtractLive(uname, upass);
                }
                else //gmail
                {
                    list = obj_contactExtract.ExtractGmail(uname, upass);
                }
                // No ordering is applied, so pages follow the order the provider returned. Email
                // doubles as the row id and fills the first two cells.
                var filteredFriendList = list.AsQueryable();
                
                int pageIndex = page - 1;
                int pageSize = rows;
                int totalRecords = filteredFriendList.Count();
                // For example, 45 contacts with rows = 20 give 3 pages, and page 3 holds the last
                // 5.
                int totalPages = (int)Math.Ceiling((float)totalRecords / (float)pageSize);
                var friendgrid = filteredFriendList.Skip(pageIndex * pageSize).Take(pageSize);
                var jsondata = new
               {
                   total = totalPages,
                   page = page,
                   records = totalRecords,
                   rows = (from mc in friendgrid
                           select new
                           {
                               i = mc.Email,
                               cell = new string[] { mc.Email, mc.Email, mc.Name }
                           }).ToArray()
               };


                //tra ve data kieu json phuc vu cho jqgrid
                return Json(jsondata);

            }
            catch (Exception ex)
            {

                //loi ngoai le
                throw new HttpException(404, "Error");
            }
        }

        /// <summary>
        /// InviteFriend gui loi moi ket ban toi list email gui xuong
        /// </summary>
        /// <param name="str_email"></param>
        /// <param name="message">thư mời</param>

        public ContentResult InviteFriend(string str_email,string message)
        {
           
            try
            {

                //tach chuoi email thanh tung email don le
                string[] arr_str_email = str_email.Split(';');

                //gui loi moi ket ban
                friendInvitationService.createInvitation(User.Identity.Name, arr_str_email, message);

                //tra ve thong bao  thanh cong
                return Content("OK");
            }
            catch (Exception ex)
            {
                return Content(ex.Message);
            }
        }

        /// <summary>
        /// InviteFriendByID gui loi moi ket ban toi email cua thanh vien
        /// </summary>
        /// <param name="idMember"></param>

        public ContentResult InviteFriendByID(int idMember)
        {
           
            try
            {
               // A missing account or null Email throws here, and the message is returned to the
               // caller. Email is split on ';' as in InviteFriend, so each piece becomes its own
               // target, always with the fixed message.
               Account domain_Account=accountrepository.GetAccountByID(idMember);

               string[] arr_str_email = domain_Account.Email.Split(';');

                //gui loi moi ket ban
                friendInvitationService.createInvitation(User.Identity.Name, arr_str_email, "Auto message Hello by Myplace!");

                //tra ve thong bao  thanh cong
                return Content("OK");
            }
            catch (Exception ex)
            {
                return Content(ex.Message);
            }
        }

        /// <summary>
        /// FriendListRequest tra ve tat ca loi moi ket ban gui toi minh
        /// </summary>
        [AcceptVerbs(HttpVerbs.Post)]
        public ActionResult FriendListRequest(string sidx, string sord, int page, int rows, string search)
        {
            //lay account
           Account domain_Account=new Account();
           // There is no try/catch, so an unknown user fails with the raw exception. The list is
           // paged in the order the service returns it, and each row id is the invitation GUID
           // string.
           domain_Account = accountrepository.GetAccountByUsername(User.Identity.Name);

           List<FriendInvitationObjectInputModel> list_fri = new List<FriendInvitationObjectInputModel>();
            //lay tat ca list ng moi ket ban
            list_fri=friendInvitationService.getListFriendInvitationRequest(domain_Account);
            int pageIndex = page - 1;
            int pageSize = rows;
            int totalRecords = list_fri.Count();
            int totalPages = (int)Math.Ceiling((float)totalRecords / (float)pageSize);
            var friendgrid =  list_fri.Skip(pageIndex * pageSize).Take(pageSize);
            var jsondata = new
            {
                total = totalPages,
                page = page,
                records = totalRecords,
                rows = (from fi in friendgrid
                        select new
                        {
                            i = fi.GUID,
                            cell = new string[] { fi.GUID, fi.urlShowOnGrid, fi.FullName,fi.BirthDate, fi.Email }

                        }).ToArray()
            };

            
            //tra ve data kieu json phuc vu cho jqgrid
            return Json(jsondata);
        }


        /// <summary>
        /// GetListSuggestFriend tra ve danh sach ban cua ban be de goi y ket ban
        /// </summary>
        [AcceptVerbs(HttpVerbs.Post)]
        public ActionResult GetListSuggestFriend(string sidx, string sord, int page, int rows, string search)
        {
           
            //lay danh sach ban cua ban be

            var filteredFriendList = friendServices.GetListFriendOfMyFriend(User.Identity.Name).AsQueryable();
            // Suggestions are paged in the order the service returns them, keyed by AccountID.
            int pageIndex = page - 1;
            int pageSize = rows;
            int totalRecords = filteredFriendList.Count();
            int totalPages = (int)Math.Ceiling((float)totalRecords / (float)pageSize);
            var friendgrid = filteredFriendList.Skip(pageIndex * pageSize).Take(pageSize);
            var jsondata = new
            {
                total = totalPages,
                page = page,
                records = totalRecords,
                rows = (from acc in friendgrid
                        select new
                        {
                            i = acc.AccountID,
                            cell = new string[] { acc.AccountID.ToString(), acc.urlShowOnGrid, acc.FullName,acc.Email, acc.BirthDate }

                        }).ToArray()
            };


            //tra ve data kieu json phuc vu cho jqgrid
            return Json(jsondata);
        }
    }
}
