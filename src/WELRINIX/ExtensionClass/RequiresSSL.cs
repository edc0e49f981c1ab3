/*
 * Action filter that redirects plain-HTTP requests from other machines to the same URL over HTTPS
 * on port 443. Secure requests and local requests pass through untouched.
 */
using System;
using System.Web.Mvc;

namespace WELRINIX.ExtensionClass
{
    public class RequiresSSL : ActionFilterAttribute
    {
        public override void OnActionExecuting(ActionExecutingContext filterContext)
        {
            var req = filterContext.HttpContext.Request;
            var res = filterContext.HttpContext.Response;

            if (!req.IsSecureConnection && !req.IsLocal)
            {
                var builder = new UriBuilder(req.Url)
                {
                    Scheme = Uri.UriSchemeHttps,
                    Port = 443
                };
                // The single-argument Redirect ends the response, so the base call below runs only
                // for requests that were not redirected.
                res.Redirect(builder.Uri.ToString());
            }

            base.OnActionExecuting(filterContext);
        }
    }
}
