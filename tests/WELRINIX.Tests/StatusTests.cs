/*
 * These tests drive StatusUpdateController, and one of PublicController's panels, against the
 * shared SiteFixture, using members whose addresses end in @s.org. Post adds a status at a new
 * place and returns the highest StatusID, which the tests use as that status's ID for likes,
 * comments and deletes. Results are read with the Text, Json and Cells helpers and the Column
 * helper, imported statically, or with direct SQL on StatusUpdates, StatusLikes,
 * CommentStatusUpdates and Notifications.
 */
using System;
using System.Linq;
using System.Web.Mvc;
using SNFramework.Net.SNFramework.DomainServices.InputModels;
using WELRINIX.Controllers;
using Xunit;
using static WELRINIX.Tests.EntryTests;
using static WELRINIX.Tests.SiteFixture;

namespace WELRINIX.Tests
{
    public class StatusTests : IClassFixture<SiteFixture>
    {
        private readonly SiteFixture site;

        public StatusTests(SiteFixture site)
        {
            this.site = site;
        }

        private StatusUpdateController Status(string user)
        {
            return site.Controller<StatusUpdateController>(user + "@s.org");
        }

        // At a new place "There" (coordX, 105.8).
        private int Post(string user, string text, double coordX = 0)
        {
            // AddNewStatus answers "1" on success; NEW with Placed creates the place named "There"
            // at the given coordinates.
            Assert.Equal("1", Text(Status(user).AddNewStatus(new StatusInputModel { SummaryContentStatus = text, CoordX = coordX, CoordY = 105.8,
                MethodLocation = "NEW", Placed = "There" })));
            // Read right after the insert, so the highest ID is the status just posted.
            return Convert.ToInt32(site.Scalar("SELECT MAX(StatusID) FROM StatusUpdates"));
        }

        [Fact]
        public void StatusesArePlacedAtTheProfilePlaceOrThroughTheRouter()
        {
            // The member's profile place is "Home" at CoordX 10.5.
            int member = site.CreateMember("placed@s.org", coordX: 10.5);
            // NEW with no coordinates or place name puts the status at the profile place, as the
            // first row below shows.
            Assert.Equal("1", Text(Status("placed").AddNewStatus(new StatusInputModel { SummaryContentStatus = "home", MethodLocation = "NEW" })));
            // SYSTEM takes location 3 and its coordinates, so the CoordX of 1 here is not used.
            Assert.Equal("1", Text(Status("placed").AddNewStatus(new StatusInputModel { SummaryContentStatus = "system", CoordX = 1, MethodLocation = "SYSTEM", LocationID = 3 })));
            Post("placed", "new", 11);
            // Expected rows: the profile place with type 1, system place 3 with type 1, and the
            // new place "There" with type 2.
            Assert.Equal("home Home 10.5 1,system Notre Dame Cathedral 10.7798 1,new There 11.0 2", site.Scalar("SELECT group_concat(Content || ' ' || Placed || ' ' || "
                + "CoordX || ' ' || ServiceLocationTypeID) FROM StatusUpdates WHERE AccountID = " + member));

            site.Execute("UPDATE Profiles SET LocationID = NULL WHERE AccountID = " + member);
            // Without a profile location, a status that names no place is refused with this
            // message.
            Assert.EndsWith(" You must set your location in profile before you post quick status!", Text(Status("placed").AddNewStatus(new StatusInputModel())));
        }

        [Fact]
        public void ThePanelListsOwnAndFriendsStatusesNewestFirst()
        {
            int me = site.CreateMember("panel@s.org", "Bao", "Tran");
            int friend = site.CreateMember("friend@s.org", "Chi", "Vo");
            site.MakeFriends(friend, me);
            site.CreateMember("stranger@s.org");
            int mine = Post("panel", "mine", 10.7725);
            // The stranger posts at the same coordinates as "mine" but is not a friend, so the
            // stranger's status must stay out of every list below.
            Post("stranger", "hidden", 10.7725);
            int theirs = Post("friend", "far", 21.0);
            // The friend likes my status, which shows in its likers cell as "Vo Chi".
            Status("friend").LikeOnStatus(mine);
            site.Execute("UPDATE Profiles SET Avatar = '/UploadFiles/Avatar/a1.jpg' WHERE AccountID = " + friend);

            // Cells: id, poster, avatar, text, place, likers, (date), IsOwner, IsAlreadyLike.
            StatusUpdateController status = Status("panel");
            // Page 1 with one row per page is the friend's newer status; Take(9) drops the later
            // cells and the filter skips the date in cell 6, which changes on every run.
            Assert.Equal(new[] { theirs + "", friend + "", "/UploadFiles/Avatar/a1.jpg", "far", "There", "", "False", "False" },
                Cells(status.GetListStatus("", "", 1, 1, null))[0].Take(9).Where((c, i) => i != 6));
            // My own status is second, shows the default avatar, lists its liker, and is marked as
            // owned.
            Assert.Equal(new[] { mine + "", me + "", "/images/anonymous_avatar.gif", "mine", "There", "Vo Chi", "True", "False" },
                Cells(status.GetListStatus("", "", 2, 1, null))[0].Take(9).Where((c, i) => i != 6));
            // Only my status and my friend's are counted.
            Assert.Equal(2, Json(status.GetListStatus("", "", 1, 1, null))["records"]);
            // The position search with radius 0 at my coordinates finds only my status, not the
            // stranger's at the same point.
            Assert.Equal(new[] { "mine" }, Column(status.GetListStatusAtPosition("", "", 1, 10, null, 10.7725, 105.8, 0), 3));

            ActionResult panel = site.Controller<PublicController>("friend@s.org").PublicStatusNotification("", "", 1, 10, null, me);
            // The friend viewing my panel sees my statuses and my friends', with the flags
            // computed for the friend: owner of "far", and already liked "mine".
            Assert.Equal(new[] { "far True False", "mine False True" }, Cells(panel).Select(r => r[3] + " " + r[7] + " " + r[8]));
        }

        [Fact]
        public void CommentsAndLikesNotifyTheOwnerAndGoWithTheStatus()
        {
            int owner = site.CreateMember("owner@s.org");
            site.MakeFriends(owner, site.CreateMember("liker@s.org"));
            int status = Post("owner", "hello");
            // Adding a comment answers "1".
            Assert.Equal("1", Text(Status("liker").AddCommentOnStatus(new CommentStatusInputModel { StatusID = status, CommentBody = "first" })));
            Status("owner").AddCommentOnStatus(new CommentStatusInputModel { StatusID = status, CommentBody = "second" });
            JsonResult comments = (JsonResult)Status("liker").GetListCommentOnStatus("", "", 1, 10, "false", "", status);
            // Comments are listed newest first; cell 5 is true only for the viewer's own comment.
            Assert.Equal(new[] { "second False", "first True" }, Cells(comments).Select(r => r[3] + " " + r[5]));
            // Each member may delete only their own comments and statuses, and each refusal comes
            // back as text rather than an exception.
            Assert.Equal(new[] { "You can delete only your own comment!", "You can delete only your own status!" },
                new[] { Text(Status("owner").DeleteComment(int.Parse(Cells(comments)[1][0]))), Text(Status("liker").DeleteStatus(status)) });
            Assert.Equal("1", Text(Status("liker").DeleteComment(int.Parse(Cells(comments)[1][0]))));
            // The liker's deleted comment is gone and the owner's comment remains.
            Assert.Equal(new[] { "second" }, Column(Status("liker").GetListCommentOnStatus("", "", 1, 10, "false", "", status), 3));

            Status("liker").LikeOnStatus(status);
            Status("liker").LikeOnStatus(status);
            Status("owner").LikeOnStatus(status);
            // Liking twice stores one like, and the owner's own like counts too, so there are 2
            // rows.
            Assert.Equal(2L, site.Scalar("SELECT COUNT(*) FROM StatusLikes WHERE StatusID = " + status));
            // The owner has exactly two Status notifications for this status, each flagged as
            // coming from a friend.
            Assert.Equal("Status " + status + " 1,Status " + status + " 1", site.Scalar("SELECT group_concat(ObjectType || ' ' || ExtTagID || ' ' || IsFriend) FROM Notifications WHERE AccountID = " + owner));

            Assert.Equal("1", Text(Status("owner").DeleteStatus(status)));
            // Deleting a status also removes its likes and comments, leaving no row with its ID in
            // any of the three tables.
            Assert.Equal(0L, site.Scalar("SELECT COUNT(*) FROM (SELECT StatusID FROM StatusUpdates UNION ALL SELECT StatusID FROM StatusLikes UNION ALL "
                + "SELECT StatusID FROM CommentStatusUpdates) WHERE StatusID = " + status));
        }

        [Fact]
        public void TheLatestStatusIsOnesOwnForZeroElseTheMembers()
        {
            site.CreateMember("latest@s.org");
            int other = site.CreateMember("other@s.org");
            Post("latest", "old");
            Post("latest", "new");
            Post("other", "other");
            // An ID of 0 means the caller's own latest status.
            Assert.Equal("new", Json(Status("latest").GetLastestStatusUpdate(0))["SummaryContentStatus"]);
            Assert.Equal("other", Json(Status("latest").GetLastestStatusUpdate(other))["SummaryContentStatus"]);
            // A member who has never posted gets a status with ID 0 rather than an error.
            Assert.Equal(0, Json(Status("latest").GetLastestStatusUpdate(site.CreateMember("silent@s.org")))["StatusID"]);
        }
    }
}
