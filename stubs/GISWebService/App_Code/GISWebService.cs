// Stands in for the outside GIS SOAP web service (GISWebService.asmx) that WELRINIX calls through its
// web reference WELRINIX.vn.edu.rendario.fit.projects: the places come from App_Data/places.txt.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Web.Hosting;
using System.Web.Services;

public class Point
{
    public double X;
    public double Y;
}

public class Address
{
    public string _strStreetName;
    public Point _pointLocation;
}

public class Place
{
    public string _strPlaceName;
    public Address _addressLocation;
    internal int TypeID;
}

[WebService(Namespace = "http://projects.fit.rendario.edu.vn/")]
[WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
public class GISWebService : WebService
{
    [WebMethod]
    public Place[] FindPlaceOnStreet(string street, string placeName)
    {
        List<Place> result = new List<Place>();
        foreach (Place place in LoadPlaces())
        {
            if (Contains(place._strPlaceName, placeName)
                && (String.IsNullOrEmpty(street) || Contains(place._addressLocation._strStreetName, street)))
            {
                result.Add(place);
            }
        }
        return result.ToArray();
    }

    [WebMethod]
    public Place[] GetPlacesByTypeIDsInRect(string typeIDs, double minX, double minY, double maxX, double maxY)
    {
        List<int> ids = new List<int>();
        foreach (string id in (typeIDs ?? "").Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
        {
            ids.Add(Int32.Parse(id.Trim(), CultureInfo.InvariantCulture));
        }
        List<Place> result = new List<Place>();
        foreach (Place place in LoadPlaces())
        {
            Point point = place._addressLocation._pointLocation;
            if (ids.Contains(place.TypeID)
                && point.X >= minX && point.X <= maxX && point.Y >= minY && point.Y <= maxY)
            {
                result.Add(place);
            }
        }
        return result.ToArray();
    }

    private static bool Contains(string text, string part)
    {
        return text.IndexOf(part ?? "", StringComparison.OrdinalIgnoreCase) >= 0;
    }

    private static List<Place> LoadPlaces()
    {
        List<Place> places = new List<Place>();
        foreach (string line in File.ReadAllLines(HostingEnvironment.MapPath("~/App_Data/places.txt")))
        {
            if (line.Trim().Length == 0 || line.StartsWith("#"))
            {
                continue;
            }
            string[] f = line.Split('|');
            Place place = new Place();
            place.TypeID = Int32.Parse(f[0], CultureInfo.InvariantCulture);
            place._strPlaceName = f[1];
            place._addressLocation = new Address();
            place._addressLocation._strStreetName = f[2];
            place._addressLocation._pointLocation = new Point();
            place._addressLocation._pointLocation.X = Double.Parse(f[3], CultureInfo.InvariantCulture);
            place._addressLocation._pointLocation.Y = Double.Parse(f[4], CultureInfo.InvariantCulture);
            places.Add(place);
        }
        return places;
    }
}
