/*
 * Exercises EntryController end to end against the SQLite database that SiteFixture builds for the
 * class. Each test creates members with CreateMember and MakeFriends, drives the controller's
 * actions as one of those users, and checks two things: the returned ContentResult or JsonResult,
 * and the rows left in tables such as AlbumFiles, Comments, Likes and Notifications. Users are
 * named by the part of their e-mail before the domain, and Entry turns that short name into a
 * controller whose principal carries the full address. Because the tests of the class share one
 * database, most SQL checks filter by the AccountID that the test itself created.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using SNFramework.Net.SNFramework.DomainServices.InputModels;
using WELRINIX.Controllers;
using Xunit;
using static WELRINIX.Tests.SiteFixture;

namespace WELRINIX.Tests
{
    /// <summary>
    /// IClassFixture gives every test of this class the same SiteFixture instance, and so one
    /// database whose rows accumulate across tests in whatever order xUnit runs them.
    /// </summary>
    public class EntryTests : IClassFixture<SiteFixture>
    {
        private readonly SiteFixture site;

        public EntryTests(SiteFixture site)
        {
            this.site = site;
        }

        // One column of a jqGrid answer's rows (2: an entry's title).
        internal static string[] Column(ActionResult result, int column = 2)
        {
            // Column 2 is the default because the note and album grids read here put the title
            // there; the comment grid is read with column 4 for the comment body.
            return Cells(result).Select(r => r[column]).ToArray();
        }

        private EntryController Entry(string user)
        {
            // The domain is appended so that the short name matches the Username that CreateMember
            // stored, which is the full e-mail address.
            return site.Controller<EntryController>(user + "@e.org");
        }

        private int Note(string user, string title)
        {
            // Asserting OK first keeps a failed create from going on to return the id of an older
            // row.
            Assert.Equal("OK", Entry(user).CreateNote(new NoteInputModel { Title = title, Content = "text" }).Content);
            // MAX is this note's id only because nothing else inserts into AlbumFiles between the
            // create and this read, which holds since the assembly runs tests one at a time.
            return Convert.ToInt32(site.Scalar("SELECT MAX(AlbumFileID) FROM AlbumFiles"));
        }

        private string Sql(string sql)
        {
            // Results are compared as text, so group_concat and COUNT values are checked as
            // strings; a NULL result becomes an empty string.
            return Convert.ToString(site.Scalar(sql));
        }

        /// <summary>
        /// An upload of three bytes whose SaveAs writes "abc" to the path the controller chose;
        /// Name is a field so that each test can pick the client file name, and with it the
        /// extension.
        /// </summary>
        private class PostedFile : HttpPostedFileBase
        {
            public string Name = "clip.png";
            public override int ContentLength { get { return 3; } }
            public override string FileName { get { return Name; } }
            public override void SaveAs(string filename) { File.WriteAllText(filename, "abc"); }
        }

        [Fact]
        public void UploadsSaveTheFileInTheSettingsFolderUnderTheGeneratedName()
        {
            EntryController entry = Entry("upload");
            // A kind's own extension stays; any other, a page above all, becomes the kind's default.
            string[] paths = { entry.UploadThumnail(new PostedFile()), "/UploadFiles/Photo/" + entry.UploadPhoTo(new PostedFile { Name = "page.aspx" }),
                "/UploadFiles/Video/" + entry.UploadVideo(new PostedFile { Name = "clip.MP4" }), "/UploadFiles/Audio/" + entry.UploadAudio(new PostedFile()) };
            // Only the thumbnail action returns a full path, which is why the other three results
            // were prefixed above; \d+ accepts whatever number the controller puts into each
            // generated name.
            Assert.Matches(@"^/UploadFiles/Thumnail/thumail\d+\.png /UploadFiles/Photo/myplacephoto\d+\.jpg /UploadFiles/Video/myplacevideo\d+\.mp4 "
                + @"/UploadFiles/Audio/myplaceaudio\d+\.mp3$", string.Join(" ", paths));
            // The leading slash is trimmed so that Path.Combine appends the path to Root instead
            // of treating it as rooted; FakeServer.MapPath created the folders when the controller
            // mapped them.
            Assert.All(paths, path => Assert.True(File.Exists(Path.Combine(site.Root, path.TrimStart('/')))));
        }

        [Fact]
        public void NotesArePlacedAtTheProfilePlaceOrThroughTheRouter()
        {
            // An X of 10.5 keeps the profile's place apart from the default 10.7725 in the check
            // below.
            int author = site.CreateMember("place@e.org", coordX: 10.5);
            Note("place", "home");
            // SYSTEM with IDLocation 2 takes its place from system location 2, which the check
            // shows as University of Science at 10.7626 with type 1.
            Assert.Equal("OK", Entry("place").CreateNote(new NoteInputModel { MethodLocation = "SYSTEM", IDLocation = 2 }).Content);
            // NEW takes the given X and PlaceNote as the place and stores it with
            // ServiceLocationTypeID 2.
            Assert.Equal("OK", Entry("place").CreateNote(new NoteInputModel { MethodLocation = "NEW", XCoord = 11, PlaceNote = "Cafe" }).Content);
            Assert.Equal("Home 10.5 1,University of Science 10.7626 1,Cafe 11.0 2", Sql("SELECT group_concat(PlaceName || ' ' || CoordX || ' ' || "
                + "ServiceLocationTypeID) FROM AlbumFiles WHERE AccountID = " + author));

            // With LocationID cleared, a note with no placement method has no profile place to
            // fall back on, so the action answers with a message instead of OK.
            site.Execute("UPDATE Profiles SET LocationID = NULL WHERE AccountID = " + author);
            Assert.EndsWith(" You must set your location in profile before you post quick status!", Entry("place").CreateNote(new NoteInputModel()).Content);
        }

        [Fact]
        public void NotesAreEditedReadAndListed()
        {
            site.CreateMember("notes@e.org", "Ann", "Le");
            // Before the member has any note, the default note reports IDNote 0.
            Assert.Equal(0, Json(Entry("notes").LoadNoteDefault())["IDNote"]);
            Note("notes", "Alpha");
            Note("notes", "Beta");
            int note = Note("notes", "Gamma");
            EntryController entry = Entry("notes");
            Assert.Equal("OK", entry.EditNote(new NoteInputModel { IDNote = note, Title = "Omega", Content = "edited" }).Content);

            Dictionary<string, object> newest = Json(entry.LoadNoteDefault());
            // The default note is the newest one; Author is written last name first, and PlaceNote
            // is the profile's MyPlace.
            Assert.Equal(new object[] { note, "Omega", "edited", "Le Ann", "Home" }, new[] { newest["IDNote"], newest["Title"], newest["Content"], newest["Author"], newest["PlaceNote"] });
            // The returned View is the count before the current read is added, so two reads in a
            // row give 0 and then 1.
            Assert.Equal(0, Json(entry.GetContentNote(note))["View"]);
            Assert.Equal(1, Json(entry.GetContentNote(note))["View"]);
            // Page 1 of size 2 holds the two newest notes, Omega (formerly Gamma) and Beta, and
            // page 2 holds the oldest; the last argument is a search text matched against the
            // title, here a lower-case fragment of Beta.
            Assert.Equal(new[] { "Omega", "Beta" }, Column(entry.GetListNoteByUser("", "", 1, 2, null)));
            Assert.Equal(new[] { "Alpha" }, Column(entry.GetListNoteByUser("", "", 2, 2, null)));
            Assert.Equal(new[] { "Beta" }, Column(entry.GetListNoteByUser("", "", 1, 2, "bet")));
        }

        [Fact]
        public void AlbumsKeepTheirFilesAndAreDeletedWithCommentsAndLikes()
        {
            int owner = site.CreateMember("album@e.org");
            site.MakeFriends(owner, site.CreateMember("fan1@e.org"));
            EntryController entry = Entry("album");
            foreach (string type in new[] { "PHOTO", "VIDEO", "AUDIO" })
            {
                // ListFile joins the album's file names with semicolons.
                Assert.Equal("OK", entry.CreateAlbum(new MediaInputModel { Title = type, MediaType = type, ListFile = "a.png;b.png" }).Content);
            }
            // MediaType is stored as a number (2 for PHOTO, 3 for VIDEO, 4 for AUDIO), and CoordX
            // comes from the profile's default 10.7725.
            Assert.Equal("2 10.7725,3 10.7725,4 10.7725", Sql("SELECT group_concat(MediaType || ' ' || CoordX) FROM AlbumFiles WHERE AccountID = " + owner));
            // The photo album was created first, so it has this owner's lowest id.
            int photo = Convert.ToInt32(site.Scalar("SELECT MIN(AlbumFileID) FROM AlbumFiles WHERE AccountID = " + owner));
            // EditAlbum adds c.png to the files already listed rather than replacing them, as
            // GetListMediaInAlbum shows below.
            Assert.Equal("OK", entry.EditAlbum(new MediaInputModel { IDAlbum = photo, Title = "Trip", ListFile = "c.png" }).Content);
            // A friend who is not the author is refused on editing a note, editing an album and
            // deleting an album, each with its own message.
            Assert.Equal(new[] { "You can edit only your own note!", "You can edit only your own album!", "You can delete only your own album!" }, new[] {
                Entry("fan1").EditNote(new NoteInputModel { IDNote = Note("album", "Mine") }).Content, Entry("fan1").EditAlbum(new MediaInputModel { IDAlbum = photo }).Content,
                Text(Entry("fan1").DeleteMedia(photo)) });

            Assert.Equal(new[] { "Trip" }, Column(entry.GetListAlbumByUser("", "", 1, 10, null, "PHOTO")));
            Assert.Equal("AUDIO", Json(entry.LoadAlbumDefault("AUDIO"))["Title"]);
            Dictionary<string, object> album = Json(entry.GetContentAlbum(photo));
            Assert.Equal(new object[] { "Trip", "PHOTO", owner }, new[] { album["Title"], album["MediaType"], album["UserPostID"] });
            Assert.Equal("a.png;b.png;c.png", Json(entry.GetListMediaInAlbum(photo))["ListFile"]);

            // The friend's like and comment give DeleteMedia dependent rows that it has to remove
            // along with the album.
            Entry("fan1").AddLike(photo);
            Entry("fan1").CreateComment(photo, "nice");
            Assert.Equal("OK", Text(entry.DeleteMedia(photo)));
            // UNION ALL gathers the album id from AlbumFiles and from every table that refers to
            // it, so a count of 0 means the album, its Files rows, and all its comments and likes
            // are gone.
            Assert.Equal("0", Sql("SELECT COUNT(*) FROM (SELECT AlbumFileID id FROM AlbumFiles UNION ALL SELECT AlbumFileID FROM Files UNION ALL "
                + "SELECT AlbumID FROM Comments UNION ALL SELECT AlbumID FROM Likes) WHERE id = " + photo));
        }

        [Fact]
        public void LikesAndCommentsArePermittedToTheAuthorAndFriendsAndNotifyTheAuthor()
        {
            int author = site.CreateMember("author@e.org");
            site.MakeFriends(site.CreateMember("fan@e.org"), author);
            site.CreateMember("stranger@e.org");
            int note = Note("author", "Liked");

            // AddLike returns the vote count: a second like from the same member leaves it at 1,
            // and the author's own like raises it to 2.
            Assert.Equal(new[] { "1", "1", "2" }, new[] { Text(Entry("fan").AddLike(note)), Text(Entry("fan").AddLike(note)), Text(Entry("author").AddLike(note)) });
            // The limit checked is the string length in characters: 241 are refused and 240
            // accepted.
            Assert.Equal("Your commnent must be less than 240 words!", Text(Entry("fan").CreateComment(note, new string('x', 241))));
            Assert.Equal("OK", Text(Entry("fan").CreateComment(note, new string('x', 240))));
            Entry("author").CreateComment(note, "thanks");
            // Column 4 of the comment grid holds the body, and the rows come in posting order.
            Assert.Equal(new[] { new string('x', 240), "thanks" }, Column(Entry("fan").GetListComment("", "", 1, 10, null, note), 4));
            Assert.Equal("thanks", Json(Entry("fan").GetComment(note))["CommentBody"]);

            foreach (string viewer in new[] { "author", "fan", "stranger" })
            {
                Dictionary<string, object> seen = Json(Entry(viewer).GetContentNote(note));
                // Author and friend may like and comment, while the stranger may not; all three
                // still see 2 votes and 2 comments.
                Assert.Equal(new object[] { viewer != "stranger", viewer != "stranger", 2, 2 }, new[] { seen["isPermitLike"], seen["isComment"], seen["Votes"], seen["Comment"] });
            }
            // Only the friend's like and comment notified the author, each tagged with the note id
            // and IsFriend 1; the author's own like and comment added no row.
            Assert.Equal("Note " + note + " 1,Note " + note + " 1", Sql("SELECT group_concat(ObjectType || ' ' || ExtTagID || ' ' || IsFriend) FROM Notifications WHERE AccountID = " + author));
        }

        [Fact]
        public void FriendsEntriesAreListedOnMyPageOnTheMapAndOnTheMemberPage()
        {
            int poster = site.CreateMember("poster@e.org");
            site.MakeFriends(site.CreateMember("viewer@e.org"), poster);
            site.CreateMember("loner@e.org");
            Note("loner", "Lonely");
            Note("poster", "Note");
            foreach (string type in new[] { "PHOTO", "VIDEO", "AUDIO" })
            {
                Entry("poster").CreateAlbum(new MediaInputModel { Title = type, MediaType = type });
            }

            FriendController friend = site.Controller<FriendController>("viewer@e.org");
            // Only notes by the viewer's friends are listed, so the loner's note is absent; a
            // search text that matches no title gives zero records for notes and albums alike.
            Assert.Equal(new[] { "Note" }, Column(friend.LoadListNotesOfFriend("", "", 1, 10, null)));
            Assert.Equal(new object[] { 0, 0 }, new[] { Json(friend.LoadListNotesOfFriend("", "", 1, 10, "x"))["records"], Json(friend.LoadListAlbumMediasOfFriend("", "", 1, 10, "x", "PHOTO"))["records"] });
            Assert.All(new[] { "PHOTO", "VIDEO", "AUDIO" }, type => Assert.Equal(new[] { type }, Column(friend.LoadListAlbumMediasOfFriend("", "", 1, 10, null, type))));
            // The map list keeps only entries near the given point, so the poster's note at
            // 10.7725, 106.698 is found from 10.773, 106.6985 but not from 21.0, 105.8.
            Assert.Equal(new[] { "Note" }, Column(friend.GetListEntryOfFriendOnMyPageOnMap("", "", 1, 10, null, "note", 10.773, 106.6985, 0)));
            Assert.Empty(Column(friend.GetListEntryOfFriendOnMyPageOnMap("", "", 1, 10, null, "note", 21.0, 105.8, 0)));

            PublicController member = site.Controller<PublicController>("viewer@e.org");
            Assert.Equal(new[] { "Note" }, Column(member.LoadListNotesOfFriend("", "", 1, 10, null, poster)));
            // PublicController lists the entries of the member passed as an id, and here shows
            // only the photo album.
            Assert.Equal(new[] { "PHOTO" }, Column(member.LoadListAlbumPhotosOfFriend("", "", 1, 10, null, poster, "Photo")));
        }
    }
}
