/*
 * Action filter that lets an action run only for users in the given role; for anyone else, setting
 * Result skips the action and redirects to the relative URL "Error".
 */
using System.Web.Mvc;

namespace WELRINIX.ExtensionClass
{
    public class UserInRoleAttribute : ActionFilterAttribute
    {
        private readonly string roleName;

        public UserInRoleAttribute(string roleName)
        {
            this.roleName = roleName;
        }

        public override void OnActionExecuting(ActionExecutingContext filterContext)
        {
            if (filterContext.HttpContext.User.IsInRole(roleName)) return;
            filterContext.Result = new RedirectResult("Error");
        }
    }
}
