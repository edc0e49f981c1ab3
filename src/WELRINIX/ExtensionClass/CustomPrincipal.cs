/*
 * Wraps an identity as a principal whose role checks go to the ASP.NET role provider. It answers
 * false whenever role management is disabled.
 */
using System.Web;
using System.Web.Mvc;
using System.Security.Principal;
using System.Web.Security;

namespace WELRINIX.ExtensionClass
{
    public class CustomPrincipal : IPrincipal
    {
        public CustomPrincipal(IIdentity identity)
        {
            Identity = identity;
        }

        public bool IsInRole(string roles)
        {
            // Checking Enabled first short-circuits the provider call, which throws when role
            // management is turned off.
            return Roles.Enabled && Roles.IsUserInRole(identity.Name, roles);
        }
        private IIdentity identity;
        public IIdentity Identity
        {
            get => identity;
            private set => identity = value;
        }
    }
}
