/*
 * Serves the group page by rendering its default view, with no data attached.
 */
using System;
using System.Web;
using System.Web.Mvc;

namespace WELRINIX.Controllers
{
    public class GroupController : Controller
    {
        public ActionResult Index()
        {
            return View();
        }
    }
}
