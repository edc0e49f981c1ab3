using System.Web;
using System.Web.Mvc;
using System.Security.Principal;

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
            return roles == "Admin" ? true : false;
        }
        private IIdentity identity;
        public IIdentity Identity
        {
            get => identity;
            private set => identity = value;
        }
    }
}
