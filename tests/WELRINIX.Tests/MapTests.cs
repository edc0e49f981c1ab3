/*
 * Checks MapController, SearchController, MvcApplication's search index and
 * AlgorithmGroupingPosition against the SiteFixture database and the GIS web service named in
 * SiteFixture's settings. Fields turns a top-level JSON array into sorted strings of chosen
 * properties, so checks ignore order. Markers asks for markers in a box with X from minX to 10.9
 * and Y from 106.6 to 106.8. Location tests insert rows straight into UserLocations, AlbumFiles
 * and MACAccessPointLocations and read them back through the actions.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Web.Mvc;
using SNFramework.Net.SNFramework.Core.ConcreteServices;
using WELRINIX.Controllers;
using Xunit;

namespace WELRINIX.Tests
{
    // The GIS paths call the stand-in that the started site serves at http://127.0.0.1:8083/GIS/GISWebService.asmx.
    public class MapTests : IClassFixture<SiteFixture>
    {
        private readonly SiteFixture site;

        public MapTests(SiteFixture site)
        {
            this.site = site;
        }

        private static string[] Fields(ActionResult result, params string[] names)
        {
            return SiteFixture.JsonArray(result).Cast<Dictionary<string, object>>().Select(o => string.Join(" ", names.Select(n => o[n]))).OrderBy(n => n).ToArray();
        }

        private static ActionResult Markers(MapController map, string filter, int idMember, double minX = 10.7)
        {
            // The two triples are opposite corners of the box with a third coordinate of 0;
            // idMember picks whose markers come back, as the marker test traces.
            return map.LoadMakerWithRangeAndFilter(minX, 106.6, 0, 10.9, 106.8, 0, filter, 13, idMember);
        }

        [Fact]
        public void PreviewPrintBuildsTheStaticMapUrl()
        {
            ViewResult preview = (ViewResult)site.Controller<MapController>().PreviewPrint("http://maps.example/map?c=1,2", "14", "640x480", "1,2|3,4", "roadmap", "false", "1.5");
            // The zoom, size, path, maptype and sensor arguments are appended to the given URL as
            // query parameters in that order, and the seventh argument is passed through as path.
            Assert.Equal("http://maps.example/map?c=1,2&zoom=14&size=640x480&path=1,2|3,4&maptype=roadmap&sensor=false 1.5", preview.ViewData["src"] + " " + preview.ViewData["path"]);
        }

        [Fact]
        public void SuggestListsGiveSystemAndOwnVisibleLocationsNearThePoint()
        {
            int me = site.CreateMember("suggest@example.com"), other = site.CreateMember("suggest-other@example.com");
            // Of four nearby-looking rows, only Corner is this member's, visible and close: Secret
            // is hidden, Far lies about 0.05 away, and Theirs belongs to another member.
            site.Execute("INSERT INTO UserLocations (AccountID, NameLocation, CoordX, CoordY, CoordZ, Hidden) VALUES (" + me + ", 'Corner', 10.7726, 106.6981, 0, 0), "
                + "(" + me + ", 'Secret', 10.7726, 106.6981, 0, 1), (" + me + ", 'Far', 10.8185, 106.6588, 0, 0), (" + other + ", 'Theirs', 10.7726, 106.6981, 0, 0)");
            MapController map = site.Controller<MapController>("suggest@example.com");
            // System suggestions come from the schema's own locations near the point.
            Assert.Equal(new[] { "Ben Thanh Market" }, Fields(map.getListSuggestSysLocation(10.7725, 106.698, 0), "NameLocation"));
            Assert.Equal(new[] { "Corner" }, Fields(map.getListSuggestMyLocation(10.7725, 106.698, 0), "NameLocation"));
            // The schema holds five location types.
            Assert.Equal(5, Fields(map.getListTypeLocation(), "NameTypeLocation").Length);
        }

        [Fact]
        public void CurrentAccessPointGivesItsStoredPlaceElseTheMacAlone()
        {
            MapController map = site.Controller<MapController>();
            // The action reports a MAC as six lower-case hex pairs separated by colons.
            string mac = (string)SiteFixture.Json(map.getMACCurrentAccessPoint())["MACAddress"];
            Assert.Matches("^([0-9a-f]{2}:){5}[0-9a-f]{2}$", mac);
            // With no stored row for that MAC, LocationID is 0.
            Assert.Equal(0, SiteFixture.Json(map.getMACCurrentAccessPoint())["LocationID"]);
            site.Execute("INSERT INTO MACAccessPointLocations (MACAddress, NameLocation, CoordX, CoordY, CoordZ) VALUES ('" + mac + "', 'Library wifi', 10.76, 106.68, 0)");
            // Once a row exists for the MAC, the action returns that row's place name.
            Assert.Equal("Library wifi", SiteFixture.Json(map.getMACCurrentAccessPoint())["NameLocation"]);
        }

        [Fact]
        public void GisFilterWordAsksTheGisServiceForPlacesOfThatTypeInTheBox()
        {
            // minX 10.765 narrows the box, and the AtmLocation word sends the query to the GIS
            // service, which returns these two places inside it.
            Assert.Equal(new[] { "Cach Mang Thang Tam", "Le Loi" }, Fields(Markers(site.Controller<MapController>(), "AtmLocation", 0, 10.765), "NameLocation"));
        }

        [Fact]
        public void MarkersOfOneselfNobodyOrAnotherMemberByFilterWordInTheBox()
        {
            int me = site.CreateMember("mk-me@example.com"), friend = site.CreateMember("mk-friend@example.com", "Lan", "Pham", 10.8, 106.7);
            int stranger = site.CreateMember("mk-stranger@example.com");
            site.MakeFriends(friend, me);
            site.Execute("UPDATE Profiles SET Avatar = '/lan.jpg' WHERE AccountID = " + friend);
            // MediaType 1 to 4 are note, photo, video and audio; the Far note lies at X 11.5,
            // above the box's 10.9.
            site.Execute("INSERT INTO AlbumFiles (AccountID, MediaType, Title, Thumbnail, CoordX, CoordY) VALUES (" + me + ", 1, 'Note', NULL, 10.75, 106.65), "
                + "(" + me + ", 1, 'Far', NULL, 11.5, 106.65), (" + friend + ", 2, 'Photo', '/t1.jpg', 10.75, 106.65), (" + friend + ", 3, 'Video', NULL, 10.75, 106.65), "
                + "(" + me + ", 4, 'Audio', NULL, 10.75, 106.65), (" + stranger + ", 1, 'Strangers', NULL, 10.75, 106.65)");
            // The controller acts as the stranger, so the member argument decides whose markers
            // come back in every call but the first.
            MapController map = site.Controller<MapController>("mk-stranger@example.com");
            Func<string, int, string[]> markers = (filter, member) => Fields(Markers(map, filter, member), "Type", "Title", "urlShowOnGrid");

            // idMember 0 gives the signed-in user's own markers, -1 gives none, and another id
            // gives that member's entries together with their friends'.
            Assert.Equal(new[] { "NoteLocation Strangers /images/anonymous_avatar.gif" }, markers("NoteLocation", 0));
            Assert.Empty(markers("NoteLocation", -1));
            Assert.Equal(new[] { "NoteLocation Note /images/anonymous_avatar.gif" }, markers("NoteLocation", me));
            // A photo marker shows its thumbnail; the video has none and shows its owner's avatar,
            // and entries by a member without an avatar show the default image.
            Assert.Equal(new[] { "PhotoLocation Photo /t1.jpg" }, markers("PhotoLocation", me));
            Assert.Equal(new[] { "VideoLocation Video /lan.jpg" }, markers("VideoLocation", me));
            // Member markers are friends placed in the box, titled last name then first; the
            // member whose id was passed doesn't appear.
            Assert.Equal(new[] { "MemberLocation Pham Lan /lan.jpg" }, markers("MemberLocation", me));
            // AnyLocation combines every kind of marker from the lines above.
            Assert.Equal(new[] { "Audio", "Note", "Pham Lan", "Photo", "Video" }, Fields(Markers(map, "AnyLocation", me), "Title"));
        }

        [Fact]
        public void SearchFindsIndexedLocationsOfEachTableAndGisPlacesPaged()
        {
            site.Execute("INSERT INTO UserLocations (AccountID, NameLocation, CoordX, CoordY, CoordZ, Hidden) VALUES (1, 'University dorm', 10.87, 106.8, 0, 0)");
            // A new folder on each run keeps this index apart from any left by earlier runs.
            MvcApplication.ServerMapPath = Path.Combine(site.Root, "index-" + Guid.NewGuid().ToString("N"));
            Func<string, int, IEnumerable<string>> indexed = (text, count) =>
            {
                // The hits can appear after the rebuild call returns, so Searching is polled every
                // 100 ms, up to 100 times, until the expected count arrives.
                MvcApplication.build_lucene_index(null);
                for (int i = 0; i < 100 && MvcApplication.Searching(text).Count < count; i++)
                {
                    Thread.Sleep(100);
                }
                return MvcApplication.Searching(text).Select(r => r.NameLocation).OrderBy(n => n);
            };
            Assert.Equal(new[] { "University dorm", "University of Science", "University of Science Wi-Fi" }, indexed("university", 3));
            // An empty query gives no hits.
            Assert.Empty(MvcApplication.Searching(""));
            // A rebuild is seen by the next search.
            site.Execute("INSERT INTO UserLocations (AccountID, NameLocation, CoordX, CoordY, CoordZ, Hidden) VALUES (1, 'Zoo gate', 10.78, 106.7, 0, 0)");
            Assert.Equal(new[] { "Zoo gate" }, indexed("zoo", 1));

            SearchController search = site.Controller<SearchController>();
            Assert.IsType<ViewResult>(search.SearchResult());
            // The search grid merges indexed locations with GIS places: 6 records in pages of 4
            // make 2 pages, and page 2 holds the last two, read from cell 3.
            Dictionary<string, object> page = SiteFixture.Json(search.SearchResult(null, null, 2, 4, null, "university"));
            Assert.Equal(new object[] { 2, 2, 6 }, new[] { page["total"], page["page"], page["records"] });
            Assert.Equal(new[] { "Nguyen Dinh Chieu", "Ly Thuong Kiet" }, ((IList)page["rows"]).Cast<Dictionary<string, object>>().Select(r => ((IList)r["cell"])[3]));
        }

        [Fact]
        public void DistanceAndGroupingInEachUnit()
        {
            // One degree of arc gives 111.19 km, 69.09 miles and 60.04 nautical miles; the first
            // constructor argument is the radius IsNear uses, in the unit chosen by the letter.
            Assert.Equal(new[] { 111.19, 69.09, 60.04 }, "KMN".Select(u => Math.Round(new AlgorithmGroupingPosition(0.5, u).Distance(0, 0, 1, 0), 2)));
            // 0.6 km apart: beyond half a kilometre, within half a mile and half a nautical mile.
            Assert.Equal(new[] { false, true, true }, "KMN".Select(u => new AlgorithmGroupingPosition(0.5, u).IsNear(10.7725, 106.698, 10.7779, 106.698)));
        }
    }
}
