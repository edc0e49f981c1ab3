/*
 * Serves the site's map UI. Most actions only render a view, while the JSON actions give the map's
 * client script location suggestions, location types, the current access point and the markers
 * inside a viewport. Location data comes from the injected ILocationService, and the caller's
 * Account comes from IAccountRepository, looked up by the signed-in user's name.
 * LoadMakerWithRangeAndFilter is the main path: a known Filter name is answered from the
 * GISWebService proxy, and any other Filter goes to the location service, in both cases paged by
 * zoom level. Any failure in that marker lookup ends in an empty JSON array, not an error
 * response.
 */
using System;
using System.Web.Mvc;
using System.Collections.Generic;
using SNFramework.Net.SNFramework.RepositoryServices.AbstractServices;
using SNFramework.Net.SNFramework.RepositoryServices.ConcreteServices;
using SNFramework.Net.SNFramework.Services.AbstractServices;
using SNFramework.Net.SNFramework.Services.ConcreteServices;
using SNFramework.Net.SNFramework.DomainServices;
using SNFramework.Net.SNFramework.DomainServices.InputModels;
using System.Linq;
namespace WELRINIX.Controllers
{
    public class MapController : Controller
    {
        /// <summary>
        /// Turns the signed-in user, and for member filters another user by ID, into an Account.
        /// </summary>
        IAccountRepository accountRepository;

        /// <summary>
        /// Source of the location and marker data the JSON actions return.
        /// </summary>
        ILocationService locationService;

        public MapController(
            IAccountRepository accountRepository,
            ILocationService locationService
            )
        {
            this.accountRepository = accountRepository;
            this.locationService = locationService;
        }

        //
        // GET: /Map/
        public ActionResult DrawPolygon()
        {
            return View();
        }
        public ActionResult DrawCircle()
        {
            return View();
        }
        public ActionResult MapTooltip()
        {
            return View();
        }
        public ActionResult PositionSelector()
        {
            return View();
        }
        public ActionResult DrawPath()
        {
            return View();
        }
        public ActionResult TakePhoto()
        {
            return View();
        }
        public ActionResult MarkerControl()
        {
            return View();
        }
        public ActionResult NotesMarkerControl()
        {
            return View();
        }
        public ActionResult PhotoMarkerControl()
        {
            return View();
        }
        public ActionResult VideoMarkerControl()
        {
            return View();
        }
        public ActionResult AudioMarkerControl()
        {
            return View();
        }
        public ActionResult MemberMarkerControl()
        {
            return View();
        }
        public ActionResult QuickAddEntryPanel()
        {
            return View();
        }
        /// <summary>
        /// Builds the image source by appending each parameter to url with '&amp;', so url must
        /// already carry a query string; pathlength goes to the view separately as
        /// ViewData["path"].
        /// </summary>
        public ActionResult PreviewPrint(string url, string zoom, string size, string path, string maptype, string sensor, string pathlength)
        {
            ViewData["src"] = url + "&zoom=" + zoom + "&size=" + size + "&path=" + path + "&maptype=" + maptype + "&sensor=" + sensor;
            ViewData["path"] = pathlength;

            return View();
        }
        public ActionResult Settings()
        {
            return View();
        }
        [AcceptVerbs(HttpVerbs.Get)]
        public ActionResult getListSuggestSysLocation(double CoordX, double CoordY, double CoordZ)
        {
            var listObject = locationService.getListSysLocation(CoordX, CoordY, CoordZ).ToArray();
            // GET JSON actions pass JsonRequestBehavior.AllowGet; without it MVC refuses to
            // serialize the result for a GET request.
            return Json(listObject, JsonRequestBehavior.AllowGet);
        }
        [AcceptVerbs(HttpVerbs.Get)]
        public ActionResult getListSuggestMyLocation(double CoordX, double CoordY, double CoordZ)
        {
            Account account = new Account();
            // The service filters by this account, so the suggestions depend on who is signed in.
            account = accountRepository.GetAccountByUsername(User.Identity.Name);

            var listObject = locationService.getListUserLocation(account, CoordX, CoordY, CoordZ).ToArray();
            return Json(listObject, JsonRequestBehavior.AllowGet);
        }
        [AcceptVerbs(HttpVerbs.Get)]
        public ActionResult getListTypeLocation()
        {
            var listObject = locationService.getListTypeLocation().ToArray();
            return Json(listObject, JsonRequestBehavior.AllowGet);
        }
        [AcceptVerbs(HttpVerbs.Post)]
        public ActionResult getMACCurrentAccessPoint()
        {
            MACAccessPointLocationInputModel macModel = new MACAccessPointLocationInputModel();
            macModel = locationService.getCurrentMACAccessPoint();
            // This action is POST-only, so Json needs no AllowGet here.
            return Json(macModel);
        }
        /// <summary>
        /// Returns the markers inside the box min..max as a JSON array. Zoom sets both page size
        /// and page number. idMember picks whose markers are shown: 0 for the caller's own, -1 for
        /// none, any other value for the member with that ID. Filter either routes to the external
        /// place service or is passed on to the location service.
        /// </summary>
        [AcceptVerbs(HttpVerbs.Post)]
        public ActionResult LoadMakerWithRangeAndFilter(double minCoordX,
            double minCoordY, double minCoordZ,
            double maxCoordX, double maxCoordY, double maxCoordZ, string Filter, int Zoom, int idMember)
        {
            try
            {
                int page = 1;
                float count = 10;
                // Zoom / count is float division, so Zoom 15 gives 1.5 * 1000 = 1500 items and
                // Zoom 7 gives 700; Zoom 0 gives a page size of 0, so the result is empty.
                int pagesize = (int)(1000 * (Zoom / count));
                // Zoom 13 to 20 selects page Zoom - 12, and any other zoom selects page 1; e.g.
                // Zoom 15 gives page 3, which skips 3000 items and takes the next 1500.
                if (Zoom == 13)
                {
                    page = 1;
                }
                else if (Zoom == 14)
                {
                    page = 2;
                }
                else if (Zoom == 15)
                {
                    page = 3;
                }
                else if (Zoom == 16)
                {
                    page = 4;
                }
                else if (Zoom == 17)
                {
                    page = 5;
                }
                else if (Zoom == 18)
                {
                    page = 6;
                }
                else if (Zoom == 19)
                {
                    page = 7;
                }
                else if (Zoom == 20)
                {
                    page = 8;
                }
                else
                {
                    page = 1;
                }
                Account account = new Account();
                account = accountRepository.GetAccountByUsername(User.Identity.Name);
                try
                {
                    // A non-zero type ID means Filter names a place category served by the
                    // external GISWebService; unknown names give 0 and go to the local marker
                    // lookup below.
                    if (ConvertToIDByNameTypeFilter(Filter) != 0)
                    {
                        WELRINIX.vn.edu.rendario.fit.projects.GISWebService webservice = new WELRINIX.vn.edu.rendario.fit.projects.GISWebService();
                        WELRINIX.vn.edu.rendario.fit.projects.Place[] places = new WELRINIX.vn.edu.rendario.fit.projects.Place[1000000];
                        // The proxy is queried by the X/Y rectangle only; the Z bounds are not
                        // sent.
                        places = webservice.GetPlacesByTypeIDsInRect(ConvertToIDByNameTypeFilter(Filter).ToString(), minCoordX, minCoordY, maxCoordX, maxCoordY);
                        List<SearchItemInputModel> _lstSearchItem = new List<SearchItemInputModel>();
                        foreach (var item in places)
                        {
                            // Places without a name are dropped; the ones kept are labelled with
                            // their street name and get CoordZ 0.
                            if (!String.IsNullOrEmpty(item._strPlaceName))
                            {
                                SearchItemInputModel searchInput = new SearchItemInputModel();
                                searchInput.CoordX = item._addressLocation._pointLocation.X;
                                searchInput.CoordY = item._addressLocation._pointLocation.Y;
                                searchInput.CoordZ = 0;
                                searchInput.NameLocation = item._addressLocation._strStreetName;
                                _lstSearchItem.Add(searchInput);
                            }
                        }

                        var source2 = _lstSearchItem.AsQueryable().Skip((page - 1) * pagesize).Take(pagesize);
                        // If the zoom-derived page runs past the end of the results, the first
                        // page is used instead; e.g. Zoom 20 skips 14000 items, so with fewer
                        // results the first 2000 are returned.
                        if (source2.Count() == 0)
                        {
                            page = 1;
                            source2 = _lstSearchItem.AsQueryable().Skip((page - 1) * pagesize).Take(pagesize);
                        }
                        var listObject = source2.ToArray();
                        return Json(listObject);
                    }
                }
                catch
                {
                }
                // Reached when Filter is not a place category or the web service path threw, since
                // that exception is swallowed above; without an Account for the current user the
                // result is an empty array.
                if (account != null)
                {
                    if (idMember == 0)
                    {
                        // With idMember 0, the caller's own account is passed as both viewer and
                        // owner.
                        var source = locationService.GetListMarkerInRange(minCoordX, minCoordY, minCoordZ, maxCoordX, maxCoordY, maxCoordZ, Filter, account, account).AsQueryable();
                        var source1 = source.Skip((page - 1) * pagesize).Take(pagesize);
                        if (source1.Count() == 0)
                        {
                            page = 1;
                            source1 = source.Skip((page - 1) * pagesize).Take(pagesize);
                        }
                        var listObject = source1.ToArray();
                        return Json(listObject);
                    }
                    else if (idMember == -1)
                    {
                        List<MarkerInputModel> _lstMarkerInput = new List<MarkerInputModel>();
                        var listObject = _lstMarkerInput.ToArray();

                        return Json(listObject);
                    }
                    else
                    {
                        Account member = new Account();
                        // Any other idMember shows that member's markers as seen by the caller.
                        member = accountRepository.GetAccountByID(idMember);

                        var source = locationService.GetListMarkerInRange(minCoordX, minCoordY, minCoordZ, maxCoordX, maxCoordY, maxCoordZ, Filter, account, member).AsQueryable();
                        var source1 = source.Skip((page - 1) * pagesize).Take(pagesize);
                        if (source1.Count() == 0)
                        {
                            page = 1;
                            source1 = source.Skip((page - 1) * pagesize).Take(pagesize);
                        }
                        var listObject = source1.ToArray();

                        return Json(listObject);
                    }

                }
                {
                    List<MarkerInputModel> _lstMarkerInput = new List<MarkerInputModel>();
                    var listObject = _lstMarkerInput.ToArray();
                    return Json(listObject);
                }
            }
            catch
            {
                // Any exception, including one from the account or member lookup, returns an empty
                // array, so the client cannot tell a failure from an area with no markers.
                List<MarkerInputModel> _lstMarkerInput = new List<MarkerInputModel>();
                var listObject = _lstMarkerInput.ToArray();
                return Json(listObject);
            }
        }
        /// <summary>
        /// Maps a Filter name to the numeric type ID passed to GetPlacesByTypeIDsInRect. Matching
        /// is exact and case-sensitive, and null or unlisted names give 0.
        /// </summary>
        private int ConvertToIDByNameTypeFilter(string keyword)
        {
            switch (keyword)
            {
                case "AirportLocation": return 353;
                case "AtmLocation": return 480;
                case "BarLocation": return 589;
                case "BookstoreLocation": return 506;
                case "BusstopLocation": return 861;
                case "CinemaLocation": return 569;
                case "CoffeeshoptLocation": return 590;
                case "CocktailLocation": return 591;
                case "FoodstoreLocation": return 125;
                case "GasstationLocation": return 840;
                case "HospitalLocation": return 51;
                case "ParkLocation": return 136;
                case "RestaurantLocation": return 497;
                case "ShoppingmallLocation": return 138;
                case "SupermarketLocation": return 627;
                case "TheaterLocation": return 611;
                case "ToiletLocation": return 816;
                case "UniversityLocation": return 774;
                default: return 0;
            }
        }
    }
}
