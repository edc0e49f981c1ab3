using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using SNFramework.Net.SNFramework.DomainServices.InputModels;
using WELRINIX.Controllers;
using Xunit;

namespace WELRINIX.Tests
{
    public class MessageTests : IClassFixture<SiteFixture>
    {
        /// <summary>
        /// Shared by every test in the class through IClassFixture, which is why member names never
        /// repeat across tests.
        /// </summary>
        private readonly SiteFixture site;

        public MessageTests(SiteFixture site)
        {
            this.site = site;
        }

        // A member named "Do <first>" whose e-mail is <first>@m.example.
        private int Member(string first)
        {
            // Returns the new account's ID, which the tests pass to MakeFriends or use in SQL
            // filters.
            return site.CreateMember(first + "@m.example", first, "Do");
        }

        /// <summary>
        /// The controller acts as the signed-in member with that address, so each call runs as that
        /// sender or reader.
        /// </summary>
        private MessageController Message(string first)
        {
            return site.Controller<MessageController>(first + "@m.example");
        }

        private NotificationController Notification(string first)
        {
            return site.Controller<NotificationController>(first + "@m.example");
        }

        private string Send(string from, string to, string subject)
        {
            // Returns the reply as text: "OK" when every address is a member; otherwise a message
            // that names the unknown address. The body is derived from the subject, so GetMessage
            // can later be checked against "Body of <subject>".
            return SiteFixture.Text(Message(from).CreateMessage(new MessageInputModel { TO = to, Subject = subject, Body = "Body of " + subject }));
        }

        [Fact]
        public void CreateMessageWritesOneRecipientAndNotificationPerAddressAndRefusesANonMember()
        {
            int sue = Member("sue");
            // Sue and Tom are friends but Uma is not, which the IsFriend flag on each notification
            // must reflect.
            site.MakeFriends(sue, Member("tom"));
            Member("uma");
            // The address list has surrounding spaces and a trailing semicolon, and CreateMessage
            // must still accept it and produce exactly two recipients.
            Assert.Equal("OK", Send("sue", " tom@m.example;uma@m.example; ", "Hello"));
            // One recipient row and one Message notification per address, tagged with the message
            // ID; group_concat gives "tom 1;uma 0", so a duplicate row or a missing friend flag
            // changes the string.
            Assert.Equal("tom 1;uma 0", site.Scalar("SELECT group_concat(a.FirstName || ' ' || n.IsFriend, ';') FROM Messages m JOIN MessageRecipients r ON r.MessageID = m.MessageID "
                + "JOIN Accounts a ON a.AccountID = r.AccountID JOIN Notifications n ON n.AccountID = a.AccountID AND n.ExtTagID = m.MessageID AND n.ObjectType = 'Message' WHERE m.SentByAccountID = " + sue));
            Assert.Contains("nobody@m.example", Send("sue", "tom@m.example;nobody@m.example", "Lost"));
            Assert.Equal(1L, site.Scalar("SELECT COUNT(*) FROM Messages WHERE SentByAccountID = " + sue));
        }

        [Fact]
        public void SentAndReceivedListsArePagedNewestFirstWithTheRecipientsAndTheSender()
        {
            Member("vic");
            Member("wes");
            Send("vic", "wes@m.example", "One");
            Send("vic", "wes@m.example", "Two");
            Send("vic", "wes@m.example", "Three");
            // Page 1 with 2 rows per page: three sent messages make total = 2 pages and records =
            // 3.
            ActionResult sent = Message("vic").GetListSentMessage("", "", 1, 2, "");
            Assert.Equal(new object[] { 2, 3 }, new[] { SiteFixture.Json(sent)["total"], SiteFixture.Json(sent)["records"] });
            // Cell 1 holds the recipients and cell 2 the subject, newest first, so page 1 holds
            // Three and then Two.
            Assert.Equal(new[] { "wes@m.example Three", "wes@m.example Two" }, SiteFixture.Cells(sent).Select(c => c[1] + " " + c[2]));
            // Page 2 of Wes's inbox holds only the oldest message, and the sender appears as the
            // full name "Do vic" rather than an address.
            Assert.Equal(new[] { "Do vic One" }, SiteFixture.Cells(Message("wes").GetListRecieveMessage("", "", 2, 2, "")).Select(c => c[1] + " " + c[2]));
        }

        [Fact]
        public void GetMessageShowsTheRecipientsToTheSenderAndTheSenderToARecipient()
        {
            Member("xan");
            Member("yul");
            Member("zoe");
            Send("xan", "yul@m.example;zoe@m.example", "Read me");
            // SQLite hands back Int64, hence the double cast; the highest ID is the message just
            // sent.
            int id = (int)(long)site.Scalar("SELECT MAX(MessageID) FROM Messages");
            Dictionary<string, object> mine = SiteFixture.Json(Message("xan").GetMessage(id));
            // To the sender, the sender name is "I" and ReplyTo lists every recipient joined by
            // ';'.
            Assert.Equal(new object[] { "I", "yul@m.example;zoe@m.example", "Body of Read me" }, new[] { mine["FullNameSent"], mine["ReplyTo"], mine["Body"] });
            Dictionary<string, object> theirs = SiteFixture.Json(Message("zoe").GetMessage(id));
            // To a recipient, the sender shows by full name, ReplyTo is the sender's address so a
            // reply goes back to them, and the recipient is "I".
            Assert.Equal(new object[] { "Do xan", "xan@m.example", "I" }, new[] { theirs["FullNameSent"], theirs["ReplyTo"], theirs["FullNameRecived"] });
            Member("kay");
            // Kay neither sent nor received the message, so reading it must throw rather than
            // return it.
            Assert.Throws<HttpException>(() => Message("kay").GetMessage(id));
        }

        [Fact]
        public void NotificationsAreListedByTypeNewestFirstAndMarkingThemReadLowersTheUnreadCount()
        {
            Member("ali");
            Member("ben");
            Send("ben", "ali@m.example", "First");
            Send("ben", "ali@m.example", "Second");
            NotificationController notification = Notification("ali");
            // The "ALL" filter with one row per page gives only the newest notification; cell 6 is
            // its type and the last word of cell 1 is the subject.
            Assert.Equal(new[] { "Message Second" }, SiteFixture.Cells(notification.LoadListNotification("", "", 1, 1, "", "ALL"))
                .Select(c => c[6] + " " + c[1].Split(' ').Last()));
            // Ali only has message notifications, so the "Friend" filter returns no rows.
            Assert.Empty(SiteFixture.Cells(notification.LoadListNotification("", "", 1, 10, "", "Friend")));
            List<string[]> messages = SiteFixture.Cells(notification.LoadListNotification("", "", 1, 10, "", "Message"));
            Assert.Equal(new[] { "Second", "First" }, messages.Select(c => c[1].Split(' ').Last()));

            // Both notifications start unread.
            Assert.Equal("2", SiteFixture.Text(notification.GetAmountOfNotification()));
            // Takes a list of notification IDs, each ending in ';'; here only the newest one is
            // marked read.
            notification.UpdateIsReadForAllNotification(messages[0][0] + ";");
            Assert.Equal("1", SiteFixture.Text(notification.GetAmountOfNotification()));
            // Cell 4 of the newest row now shows it as read.
            Assert.Equal("True", SiteFixture.Cells(notification.LoadListNotification("", "", 1, 10, "", "Message"))[0][4]);
            // The address "@m.example" belongs to no member, so the count is "0" rather than an
            // error.
            Assert.Equal("0", SiteFixture.Text(Notification("").GetAmountOfNotification()));
        }
    }
}
