/*
 * Answers a keyword search in two ways: a GET request returns the view, and a POST request returns
 * one page of results as JSON. The POST action first gets local matches from
 * MvcApplication.Searching, then appends named places from the GIS web service. It cuts the
 * combined list to the requested page and wraps it with page totals.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Web.UI;
using SNFramework.Net.SNFramework.DomainServices.InputModels;
using System.Data.SqlClient;
using System.Data;
using System.Web.Configuration;
using System.Data.OleDb;
using System.Net.Sockets;

namespace WELRINIX.Controllers
{
    public class SearchController : Controller
    {
        public ActionResult SearchResult()
        {
            return View();
        }

        [AcceptVerbs(HttpVerbs.Post)]
        public ActionResult SearchResult(string sidx, string sord, int page, int rows, string search, string keyword)
        {
            try
            {
                // Local matches stay at the front of the list, and GIS places are appended after
                // them at step 46, so paging covers both sources in that order.
                List<SearchItemInputModel> Result = MvcApplication.Searching(keyword);
                WELRINIX.vn.edu.rendario.fit.projects.GISWebService GISWS = new vn.edu.rendario.fit.projects.GISWebService();
                WELRINIX.vn.edu.rendario.fit.projects.Place[] pArr = new vn.edu.rendario.fit.projects.Place[1000];
                pArr = GISWS.FindPlaceOnStreet("", keyword);
                List<SearchItemInputModel> tmp = new List<SearchItemInputModel>();
                foreach (WELRINIX.vn.edu.rendario.fit.projects.Place p in pArr)
                {
                    // Places with an empty name are skipped, but a kept item's NameLocation takes
                    // the street name rather than the place name.
                    if (!string.IsNullOrEmpty(p._strPlaceName))
                    {
                        SearchItemInputModel item = new SearchItemInputModel();
                        item.CoordX = p._addressLocation._pointLocation.X;
                        item.CoordY = p._addressLocation._pointLocation.Y;
                        // The GIS places carry only X and Y, so Z is fixed at 0.
                        item.CoordZ = 0;
                        item.NameLocation = p._addressLocation._strStreetName;
                        tmp.Add(item);
                    }
                }
                Result.AddRange(tmp);
                // page is 1-based; for page 2 with 10 rows, this skips 10 items and takes the next
                // 10.
                int pageIndex = page - 1;
                int pageSize = rows;
                var totalRecords = Result.Count();
                // Rounds up so a partial last page counts; 25 records at 10 rows gives 3 pages.
                var total = (int)Math.Ceiling((float)totalRecords / (float)pageSize);
                var items = Result.AsQueryable().Skip(pageIndex * pageSize).Take(pageSize);
                // Each row uses CoordX as its id, and its cell holds the strings X, Y, Z and the
                // name, in that order.
                var jsonData = new
                {
                    total = total,
                    page = page,
                    records = totalRecords,
                    rows = items.Select(ab => new
                    {
                        i = ab.CoordX,
                        cell = new string[] {
                            ab.CoordX.ToString(),
                            ab.CoordY.ToString(),
                            ab.CoordZ.ToString(),
                            ab.NameLocation
                        }
                    }).ToArray()
                };
                return Json(jsonData);
            }
            catch
            {
                // Any failure in the search, the service call or paging becomes a 404, and the
                // original exception is not passed on.
                throw new HttpException(404, "Error");
            }
        }
    }
}
