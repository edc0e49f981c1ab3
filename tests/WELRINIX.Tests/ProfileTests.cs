/*
 * These tests cover the profile, privacy and public-profile controllers and the route table, with
 * each test creating its own member by address and calling actions as that member. Results are
 * checked in ViewData, view models and text replies, and against Profiles, UserLocations,
 * AvatarFileNames and PrivacyFlags through SQL. Helpers stand in for the rest of the request
 * pipeline: Anonymous runs Index's Authorize filter by hand, Upload is a posted file that writes a
 * small file to disk, and PathRequest feeds a chosen path to route matching.
 */
using System;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using SNFramework.Net.SNFramework.DomainServices;
using SNFramework.Net.SNFramework.DomainServices.ExtendObject;
using SNFramework.Net.SNFramework.DomainServices.InputModels;
using WELRINIX.Controllers;
using Xunit;

namespace WELRINIX.Tests
{
    public class ProfileTests : IClassFixture<SiteFixture>
    {
        private readonly SiteFixture site;

        public ProfileTests(SiteFixture site)
        {
            this.site = site;
        }

        // An anonymous user gets 401 from an [Authorize] Index, which forms authentication turns into the login page.
        private ActionResult Anonymous<T>() where T : Controller
        {
            // Created without an address, so its context carries no signed-in user.
            ControllerContext context = site.Controller<T>().ControllerContext;
            // Finds the Index action by reflection, so the attribute read below is the one
            // declared on that action.
            ActionDescriptor index = new ReflectedControllerDescriptor(typeof(T)).FindAction(context, "Index");
            AuthorizationContext authorization = new AuthorizationContext(context, index);
            ((AuthorizeAttribute)index.GetCustomAttributes(typeof(AuthorizeAttribute), true).Single()).OnAuthorization(authorization);
            // A refusing filter sets Result; a null here would mean the anonymous request was let
            // through.
            return authorization.Result;
        }

        private object Profile(string columns, int accountID)
        {
            // Returns the first column of the first row, with columns spliced in as a raw SQL
            // expression, so callers can concatenate several fields into one string.
            return site.Scalar("SELECT " + columns + " FROM Profiles WHERE AccountID = " + accountID);
        }

        /// <summary>
        /// A posted file that reports a fixed length of 3 and writes three characters on SaveAs, so
        /// the saved avatar really exists on disk; Name can be changed to test how the extension is
        /// handled.
        /// </summary>
        private class Upload : HttpPostedFileBase
        {
            public string Name = "me.png";
            public override string FileName { get { return Name; } }
            public override int ContentLength { get { return 3; } }
            public override void SaveAs(string filename) { File.WriteAllText(filename, "png"); }
        }

        /// <summary>
        /// Route matching reads AppRelativeCurrentExecutionFilePath, so overriding it alone decides
        /// which route the path selects.
        /// </summary>
        private class PathRequest : FakeRequest
        {
            private readonly string path;
            public PathRequest(string path) : base(new Uri("http://127.0.0.1:8083/"), true) { this.path = path; }
            public override string AppRelativeCurrentExecutionFilePath { get { return path; } }
        }

        [Fact]
        public void IndexShowsProfileWithListsAndSendsAnonymousToLogin()
        {
            int id = site.CreateMember("index@example.com");
            ViewResult view = (ViewResult)site.Controller<ProfileController>("index@example.com").Index();
            // Scalar returns a long, so the profile ID is converted to int before it is compared
            // with ViewData.
            Assert.Equal(Convert.ToInt32(Profile("ProfileID", id)), view.ViewData["ProfileID"]);
            // The sex, job and diploma drop-downs are expected to hold 2, 5 and 4 entries.
            Assert.Equal(new[] { 2, 5, 4 }, new[] { "dsSex", "dsJob", "dsDiploma" }.Select(list => ((SelectList)view.ViewData[list]).Count()));
            Assert.IsType<HttpUnauthorizedResult>(Anonymous<ProfileController>());
        }

        [Fact]
        public void EditProfileSavesFieldsAndTheLocationOfEachRouterMethod()
        {
            int id = site.CreateMember("edit@example.com");
            ProfileController controller = site.Controller<ProfileController>("edit@example.com");
            // Posts the same profile each time and varies only MethodLocation and IDLocation, so
            // each call tests one way of choosing the location; every call must answer "OK".
            Action<string, int> edit = (method, locationID) => Assert.Equal("OK", SiteFixture.Text(controller.EditProfile(new ProfileInputModel { IMMSN = "msn", IMYH = "yh",
                IMSKYPE = "sky", Singature = "sig", Hobby = "maps", CurrentJob = "2", StatusMarried = "true", Diploma = "3", MyPlace = "Cafe", CoordX = 10.78,
                CoordY = 106.7, CoorZ = 1, IDLocation = locationID, TypeLocation = 4, MethodLocation = method })));
            // Reads the profile's location as "LocationID ServiceLocationTypeID".
            Func<object> location = () => Profile("LocationID || ' ' || ServiceLocationTypeID", id);

            edit("NEW", 0);
            // Text fields are stored as sent; CurrentJob "2", StatusMarried "true" and Diploma "3"
            // become 2, 1 and 3, and CoorZ 1 reads back as "1.0" from CoordZ.
            Assert.Equal("msn yh sky sig maps 2 1 3 Cafe 10.78 106.7 1.0", Profile("IMMSN || ' ' || IMYH || ' ' || IMSKYPE || ' ' || Singature || ' ' || Hobby || ' ' || JobID "
                + "|| ' ' || StatusMarried || ' ' || DiplomaID || ' ' || MyPlace || ' ' || CoordX || ' ' || CoordY || ' ' || CoordZ", id));
            // NEW adds a UserLocations row for the member, named after MyPlace and carrying
            // TypeLocation 4.
            object created = site.Scalar("SELECT LocationID FROM UserLocations WHERE AccountID = " + id + " AND NameLocation = 'Cafe' AND TypeLocationID = 4");
            // NEW points the profile at that new row, with type 2.
            Assert.Equal(created + " 2", location());
            edit("SYSTEM", 3);
            // SYSTEM uses IDLocation as given, with type 1.
            Assert.Equal("3 1", location());
            edit("USER", Convert.ToInt32(created));
            // USER uses IDLocation as the member's own location, with type 2 again.
            Assert.Equal(created + " 2", location());
            edit("MAC", 1);
            // MAC gives type 3.
            Assert.Equal("1 3", location());
            edit(null, 5);
            // An unknown method, here null, leaves the location as it was.
            Assert.Equal("1 3", location());
        }

        [Fact]
        public void UploadedAvatarGetsTheNextNameAndIsStoredOnTheProfile()
        {
            int id = site.CreateMember("avatar@example.com");
            ProfileController controller = site.Controller<ProfileController>("avatar@example.com");
            string first = SiteFixture.Text(controller.AjaxUploadAvatar(new Upload())), second = SiteFixture.Text(controller.AjaxUploadAvatar(new Upload()));
            // Each upload takes the next AvatarFileNameID, so the two uploads get the last ID
            // minus one and the last ID.
            long index = (long)site.Scalar("SELECT MAX(AvatarFileNameID) FROM AvatarFileNames");
            Assert.Equal(new[] { "/UploadFiles/Avatar/myplaceavatar" + (index - 1) + ".png", "/UploadFiles/Avatar/myplaceavatar" + index + ".png" }, new[] { first, second });
            // The returned URL maps to a file under the site root, so the reply is a real path and
            // not only a name.
            Assert.True(File.Exists(Path.Combine(site.Root, second.TrimStart('/'))));
            // A name ending in ".aspx" comes back with a ".jpg" extension instead of being kept.
            Assert.EndsWith(".jpg", SiteFixture.Text(controller.AjaxUploadAvatar(new Upload { Name = "me.aspx" })));
            // Stores the returned URL on the profile as Avatar.
            Assert.Equal("OK", SiteFixture.Text(controller.UpdateAvatarProfile(second)));
            Assert.Equal(second, Profile("Avatar", id));
        }

        [Fact]
        public void PrivacyPageShowsTheFlagAndSetPrivacyChangesOneField()
        {
            int profileID = Convert.ToInt32(Profile("ProfileID", site.CreateMember("privacy@example.com")));
            PrivacyController controller = site.Controller<PrivacyController>("privacy@example.com");
            // Sets the Hobby field to visibility level 3.
            Assert.Equal("OK", SiteFixture.Text(controller.SetPrivacy(new PrivacyInputModel { FieldName = "Hobby", VisibilityLevelID = 3 })));
            ViewResult view = (ViewResult)controller.Index("Hobby", profileID);
            // The Hobby flag is type 9, the view targets the "HobbyPrivacyCombobox" element, and
            // level 3 is named "Private".
            Assert.Equal(new object[] { 9, "HobbyPrivacyCombobox", "Private" }, new[] { ((PrivacyFlag)view.Model).PrivacyFlagTypeID, view.ViewData["idTag"], view.ViewData["visibleLevelName"] });
            // Only one flag on this profile has level 3, so SetPrivacy changed just the named
            // field.
            Assert.Equal(1L, site.Scalar("SELECT COUNT(*) FROM PrivacyFlags WHERE VisibilityLevelID = 3 AND ProfileID = " + profileID));
        }

        [Fact]
        public void PublicIndexByBothRoutesRedirectsSelfAndTellsFriendship()
        {
            int me = site.CreateMember("pub-me@example.com"), other = site.CreateMember("pub-other@example.com");
            RouteCollection routes = new RouteCollection();
            // Uses the application's own route table, so this checks the real URL patterns.
            MvcApplication.RegisterRoutes(routes);
            foreach (string path in new[] { "~/Public/Index/socialnetworkmember/id" + other, "~/Public/Index" })
            {
                RouteValueDictionary values = routes.GetRouteData(new FakeContext(null, new PathRequest(path), site.Root)).Values;
                // Both URLs reach Public/Index; the long form carries the friend's ID, parsed from
                // after "id", as friendid, and the short form has none.
                Assert.Equal("Public Index " + (path.EndsWith("Index") ? "" : other.ToString()), values["controller"] + " " + values["action"] + " " + values["friendid"]);
            }

            PublicController controller = site.Controller<PublicController>("pub-me@example.com");
            // Opening one's own public page redirects to Home/Index.
            RouteValueDictionary home = ((RedirectToRouteResult)controller.Index(me)).RouteValues;
            Assert.Equal("Home Index", home["controller"] + " " + home["action"]);
            ViewResult view = (ViewResult)controller.Index(other);
            // The flag is the text "FALSE" until the two become friends, then "TRUE".
            Assert.Equal(new object[] { other, "FALSE" }, new[] { view.ViewData["idMember"], view.ViewData["IsFriend"] });
            site.MakeFriends(other, me);
            Assert.Equal("TRUE", ((ViewResult)controller.Index(other)).ViewData["IsFriend"]);
        }

        [Fact]
        public void PublicProfileShowsEachFieldByItsLevelToOwnerFriendStrangerAndAnonymous()
        {
            int owner = site.CreateMember("owner@example.com", "Anna", "Tran");
            site.CreateMember("stranger@example.com");
            site.MakeFriends(owner, site.CreateMember("friend@example.com"));
            site.Execute("UPDATE Profiles SET Hobby = 'chess', IMYH = 'anna.yh', StatusMarried = 1 WHERE AccountID = " + owner);
            // Flag types 4 and 9 get level 2 and type 10 gets level 3 on the owner's profile only;
            // the views below show that level 2 reaches friends and the owner, and level 3 only
            // the owner.
            site.Execute("UPDATE PrivacyFlags SET VisibilityLevelID = CASE PrivacyFlagTypeID WHEN 10 THEN 3 ELSE 2 END WHERE PrivacyFlagTypeID IN (4, 9, 10) "
                + "AND ProfileID = " + Profile("ProfileID", owner));
            Func<string, AttributeItemOfProfile> view = viewer => (AttributeItemOfProfile)((ViewResult)site.Controller<PublicController>(viewer).PublicProfile(owner)).Model;
            // The model fields whose visibility differs by viewer, in a fixed order for
            // comparison.
            Func<AttributeItemOfProfile, object[]> fields = m => new object[] { m.isFriend, m.FirstName, m.CurrentJob, m.Hobby, m.StatusMarried, m.IMYH };

            // A friend sees the level 2 fields, with StatusMarried 1 shown as "Married", but not
            // the level 3 IMYH.
            Assert.Equal(new object[] { true, "Anna", "Student", "chess", "Married", null }, fields(view("friend@example.com")));
            Assert.Equal(new object[] { false, "Anna", "Student", null, null, null }, fields(view("stranger@example.com")));
            // An empty address means no signed-in member, who sees exactly what a stranger sees.
            Assert.Equal(new object[] { false, "Anna", "Student", null, null, null }, fields(view("")));
            // The owner sees every field, and isFriend stays false for one's own profile.
            Assert.Equal(new object[] { false, "Anna", "Student", "chess", "Married", "anna.yh" }, fields(view("owner@example.com")));
            site.Execute("UPDATE Accounts SET BirthDate = NULL WHERE AccountID = " + owner + "; UPDATE Profiles SET StatusMarried = NULL WHERE AccountID = " + owner);
            // A null StatusMarried shows as null, and a null BirthDate does not stop the rest of
            // the profile from loading.
            Assert.Equal(new object[] { false, "Anna", "Student", "chess", null, "anna.yh" }, fields(view("owner@example.com")));
            // An unknown member ID gives an empty model rather than an exception.
            Assert.Null(((AttributeItemOfProfile)((ViewResult)site.Controller<PublicController>("friend@example.com").PublicProfile(9999)).Model).FirstName);
        }

        [Fact]
        public void NavigatorShowsMembersAvatarAndLogoTheViewersLastName()
        {
            int plain = site.CreateMember("nav-plain@example.com", "Binh", "Nguyen"), pictured = site.CreateMember("nav-pic@example.com");
            site.Execute("UPDATE Profiles SET Avatar = '/UploadFiles/Avatar/a7.jpg' WHERE AccountID = " + pictured);
            PublicController controller = site.Controller<PublicController>("nav-plain@example.com");
            // A profile with no avatar gets the default anonymous picture.
            Assert.Equal("/images/anonymous_avatar.gif", ((ViewResult)controller.PublicNavigatorLeft(plain)).ViewData["urlAvatarMember"]);
            Assert.Equal("/UploadFiles/Avatar/a7.jpg", ((ViewResult)controller.PublicNavigatorLeft(pictured)).ViewData["urlAvatarMember"]);
            // PublicLogo shows the viewer's last name, Nguyen, not the name of the member passed
            // in.
            Assert.Equal("Nguyen", ((ViewResult)controller.PublicLogo(pictured)).ViewData["Name"]);
        }
    }
}
