/*
 * Exercises InvitationController, FriendController and PublicController against the SiteFixture
 * database: invitations, accepting them, friend lists and their search, friend suggestions,
 * members near a point, and contacts imported from mail providers. Members are created with a
 * fixed last name, so grid names read "Le <first>". Names takes column 2 of each grid row in
 * sorted order, so the assertions don't depend on row order. Each test uses first names that no
 * other test in the class uses, because all of them share one database.
 */
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using WELRINIX.Controllers;
using Xunit;

namespace WELRINIX.Tests
{
    public class FriendTests : IClassFixture<SiteFixture>
    {
        private readonly SiteFixture site;

        public FriendTests(SiteFixture site)
        {
            this.site = site;
        }

        // A member named "Le <first>" whose e-mail is <first>@f.example.
        private int Member(string first, double coordX = 10.7725, double coordY = 106.698)
        {
            return site.CreateMember(first + "@f.example", first, "Le", coordX, coordY);
        }

        private InvitationController Invitation(string first)
        {
            return site.Controller<InvitationController>(first + "@f.example");
        }

        private FriendController Friend(string first)
        {
            return site.Controller<FriendController>(first + "@f.example");
        }

        private static string[] Names(ActionResult grid)
        {
            return SiteFixture.Cells(grid).Select(c => c[2]).OrderBy(n => n).ToArray();
        }

        [Fact]
        public void InviteFriendMailsOneInvitationPerAddressAndInviteFriendByIDInvitesTheMember()
        {
            Member("ann");
            // Addresses are separated by semicolons, and each gets its own invitation row and a
            // mail whose body starts with the message.
            Assert.Equal("OK", SiteFixture.Text(Invitation("ann").InviteFriend("carl@x.example;dan@x.example", "Join me")));
            // SQLite returns COUNT as a long, hence 2L; DISTINCT GUID counts invitations rather
            // than joined mail rows.
            Assert.Equal(2L, site.Scalar("SELECT COUNT(DISTINCT f.GUID) FROM FriendInvitations f JOIN MailMessageDatas m ON m.ToAddress = f.Email "
                + "WHERE f.Email IN ('carl@x.example', 'dan@x.example') AND m.Body LIKE 'Join me%'"));
            // InviteFriendByID takes an account id and invites that member's address, checked here
            // by one invitation and one mail.
            Assert.Equal("OK", SiteFixture.Text(Invitation("ann").InviteFriendByID(Member("bob"))));
            Assert.Equal(1L, site.Scalar("SELECT COUNT(*) FROM FriendInvitations f JOIN MailMessageDatas m ON m.ToAddress = f.Email WHERE f.Email = 'bob@f.example'"));
        }

        [Fact]
        public void AcceptingAnInvitationMakesFriendsBothWaysEndsThePendingInvitationAndNotifiesTheSender()
        {
            int eve = Member("eve");
            int fay = Member("fay");
            Invitation("eve").InviteFriend("fay@f.example", "Hi");
            // Single asserts that exactly one pending request reaches the invitee. Cell 0 holds
            // the invitation GUID that AddFriend takes, cell 1 the avatar (the default image when
            // none is set), cell 2 the name and cell 4 the sender's address.
            string[] request = SiteFixture.Cells(Invitation("fay").FriendListRequest("", "", 1, 10, "")).Single();
            Assert.Equal(new[] { "/images/anonymous_avatar.gif", "Le eve", "eve@f.example" }, new[] { request[1], request[2], request[4] });

            // Accepting makes both members friends and ends the invitation, so it leaves the
            // request list and can't be accepted again; a string that is not a GUID is refused as
            // well.
            Assert.Equal("OK", SiteFixture.Text(Friend("fay").AddFriend(request[0])));
            Assert.Equal(new[] { "Le fay" }, Names(Friend("eve").FriendList("", "", 1, 10, "")));
            Assert.Equal(new[] { "Le eve" }, Names(Friend("fay").FriendList("", "", 1, 10, "")));
            Assert.Empty(SiteFixture.Cells(Invitation("fay").FriendListRequest("", "", 1, 10, "")));
            // ExtTagID holds the accepting member's account id as text.
            Assert.Equal(1L, site.Scalar("SELECT COUNT(*) FROM Notifications WHERE AccountID = " + eve + " AND ObjectType = 'Friend' AND ExtTagID = '" + fay + "'"));
            Assert.NotEqual("OK", SiteFixture.Text(Friend("fay").AddFriend(request[0])));
            Assert.NotEqual("OK", SiteFixture.Text(Friend("fay").AddFriend("not-a-guid")));
        }

        [Fact]
        public void FriendListPagesAndSearchesOnTheFullName()
        {
            int gil = Member("gil");
            site.MakeFriends(Member("hai"), gil);
            site.MakeFriends(gil, Member("ian"));
            site.MakeFriends(Member("ivy"), gil);
            // gil has three friends, made with gil on either side of the row, and all count. Page
            // 2 of size 2 holds the third, so total is 2 pages and records is 3.
            ActionResult page = Friend("gil").FriendList("", "", 2, 2, null);
            Assert.Equal(new object[] { 2, 3, "Le hai" }, new[] { SiteFixture.Json(page)["total"], SiteFixture.Json(page)["records"], Names(page).Single() });
            // The search matches the full name "Le <first>" without regard to case, so "LE I"
            // finds ian and ivy but not hai.
            Assert.Equal(new[] { "Le ian", "Le ivy" }, Names(Friend("gil").FriendList("", "", 1, 10, "LE I")));
            Assert.Equal(2, SiteFixture.Json(Friend("gil").FriendList("", "", 1, 10, "LE I"))["records"]);
            Assert.Equal("OK", SiteFixture.Text(Friend("gil").GetListFriendFromYourFriend()));
        }

        [Fact]
        public void SuggestionsAreFriendsOfFriendsWithoutMeOrMyFriendsAndPublicFriendListLeavesOutTheViewer()
        {
            // jon's friends are kim and lee, and their friends are lee, max and kim; removing jon
            // himself and his friends kim and lee leaves max.
            int jon = Member("jon"), kim = Member("kim"), lee = Member("lee");
            site.MakeFriends(jon, kim);
            site.MakeFriends(lee, jon);
            site.MakeFriends(kim, lee);
            site.MakeFriends(Member("max"), kim);
            Assert.Equal(new[] { "Le max" }, Names(Invitation("jon").GetListSuggestFriend("", "", 1, 10, "")));
            // kim's friends are jon, lee and max, and the viewer jon is left out.
            Assert.Equal(new[] { "Le lee", "Le max" }, Names(site.Controller<PublicController>("jon@f.example").PublicFriendList("", "", 1, 10, "", kim)));
        }

        [Fact]
        public void MemberAtPositionGivesOtherMembersNearThePointWithFriendshipAndPendingInvitation()
        {
            // ola lies 0.001 from ned in X and is his friend; pam and quy lie 0.001 from ned in Y,
            // while ray is a whole unit away in X.
            site.MakeFriends(Member("ola", 40.001, 20), Member("ned", 40, 20));
            Member("pam", 40, 20.001);
            Member("quy", 40, 20.001);
            Member("ray", 41, 20);
            // pam's invitation to ned stays pending, and ned's invitation to quy is accepted
            // below, so quy becomes a friend.
            Invitation("pam").InviteFriend("ned@f.example", "Hi");
            Invitation("ned").InviteFriend("quy@f.example", "Hi");
            Friend("quy").AddFriend(site.Scalar("SELECT GUID FROM FriendInvitations WHERE Email = 'quy@f.example'").ToString());
            // Cells 4 and 5 read as friendship with the viewer and a pending invitation; the
            // viewer ned and the distant ray don't appear.
            Assert.Equal(new[] { "Le ola True False", "Le pam False True", "Le quy True False" }, SiteFixture.Cells(Friend("ned")
                .MemberAtPosition("", "", 1, 10, "", "", 40, 20, 0)).Select(c => c[2] + " " + c[4] + " " + c[5]).OrderBy(r => r));
        }

        [Fact]
        public void ContactsComeFromTheChosenProviderAndAWrongPasswordFails()
        {
            // Contacts are fetched without a signed-in user; the last argument picks the provider,
            // and an empty one uses a third, each returning two contacts for matching credentials.
            InvitationController invitation = Invitation("");
            Assert.Equal(new[] { "An Nguyen", "Khanh Do" }, Names(invitation.GetListContactFromEmailAuto("", "", 1, 10, "", "hoa.vo@example.net", "yahoo-hoa", "YAHOO")));
            Assert.Equal(new[] { "Minh Hoang", "Quang Ly" }, Names(invitation.GetListContactFromEmailAuto("", "", 1, 10, "", "thu.ngo@example.org", "live-thu", "LIVE")));
            Assert.Equal(new[] { "Tuan Phan", "Yen Cao" }, Names(invitation.GetListContactFromEmailAuto("", "", 1, 10, "", "mai.duong@example.net", "gmail-mai", "")));
            // A wrong password surfaces as an HttpException from the action rather than as an
            // empty grid.
            Assert.Throws<HttpException>(() => invitation.GetListContactFromEmailAuto("", "", 1, 10, "", "hoa.vo@example.net", "wrong", "YAHOO"));
        }
    }
}
