using System.Net;
using System.Web.Mvc;
using System.Web.Routing;
using WELRINIX.Controllers;
using WELRINIX.ExtensionClass;
using Xunit;

namespace WELRINIX.Tests
{
    public class SiteTests : IClassFixture<SiteFixture>
    {
        private readonly SiteFixture site;

        public SiteTests(SiteFixture site)
        {
            this.site = site;
        }

        private ActionExecutingContext Executing(FakeContext context)
        {
            HomeController controller = site.Controller<HomeController>();
            // The action descriptor is found through the fixture controller's own context, but the
            // filter sees the fake context passed in, so each test controls the user and URL.
            return new ActionExecutingContext(new ControllerContext(context, new RouteData(), controller), new ReflectedControllerDescriptor(typeof(HomeController)).FindAction(controller.ControllerContext, "TrailPage"), new System.Collections.Generic.Dictionary<string, object>());
        }

        [Fact]
        public void UserInRoleRedirectsAMemberWithoutTheRoleToError()
        {
            // No role provider is configured, so no member is in the Admin role.
            ActionExecutingContext member = Executing(site.Context("a@example.com", "http://127.0.0.1:8083/"));
            new UserInRoleAttribute("Admin").OnActionExecuting(member);
            // A member without the role is redirected to the relative URL "Error" rather than
            // being let into the action.
            Assert.Equal("Error", ((RedirectResult)member.Result).Url);
        }

        [Fact]
        public void RequiresSSLRedirectsRemoteHttpToHttpsOn443Only()
        {
            FakeContext remote = site.Context("", "http://myplace.example:8083/Account/Login", false);
            new RequiresSSL().OnActionExecuting(Executing(remote));
            // A request to a non-local host on port 8083 is sent to https with the port dropped,
            // meaning the default 443, and the path kept.
            Assert.Equal("https://myplace.example/Account/Login", remote.Response.RedirectLocation);

            FakeContext local = site.Context("", "http://127.0.0.1:8083/Account/Login");
            new RequiresSSL().OnActionExecuting(Executing(local));
            // A request to the loopback address is not redirected.
            Assert.Null(local.Response.RedirectLocation);
        }

        // The views compile at run time: every page that needs no member is opened on the started site.
        [Fact]
        public void PagesOpenOnTheStartedSite()
        {
            // Space-separated paths, some with query strings that the actions need in order to
            // render.
            string pages = "Home/TrailPage Home/Index Home/CloseWeb Group/Index Account/Login Account/Register Account/ForgetPassword Message/Index "
                + "Notification/Index Invitation/Index Search/SearchResult StatusUpdate/Index StatusUpdate/StatusNotification Public/PublicProfile?idMember=1 "
                + "Map/PreviewPrint?url=u&zoom=1&pathlength=2 Map/DrawPolygon Map/DrawCircle Map/MapTooltip Map/PositionSelector Map/DrawPath Map/TakePhoto "
                + "Map/MarkerControl Map/NotesMarkerControl Map/PhotoMarkerControl Map/VideoMarkerControl Map/AudioMarkerControl Map/MemberMarkerControl "
                + "Map/QuickAddEntryPanel Map/Settings Friend/FriendList Friend/FriendNotes Friend/FriendPhoto Friend/FriendVideo Friend/FriendAudio "
                + "Friend/FriendLink Entry/Notes Entry/Photo Entry/Film Entry/Audio Entry/Video Entry/Link Public/PublicFriendList Public/PublicNotes "
                + "Public/PublicAudio Public/PublicPhoto Public/PublicVideo Public/PublicGroup Public/PublicStatusNotification";
            using (WebClient client = new WebClient())
            {
                foreach (string page in pages.Split(' '))
                {
                    // DownloadString throws on an error status, which fails the test; the check
                    // for "<" only confirms that markup came back.
                    Assert.Contains("<", client.DownloadString("http://127.0.0.1:8083/" + page));
                }
            }
        }

    }
}
