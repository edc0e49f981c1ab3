//------------------------------------------------------------------------------
// Client proxy of the GIS web service (web reference vn.edu.rendario.fit.projects).
// Its Url is the setting WELRINIX_vn_edu_rendario_fit_projects_GISWebService.
//------------------------------------------------------------------------------

namespace WELRINIX.vn.edu.rendario.fit.projects
{
    using System.Web.Services;
    using System.Web.Services.Description;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;

    [WebServiceBinding(Name = "GISWebServiceSoap", Namespace = "http://projects.fit.rendario.edu.vn/")]
    public partial class GISWebService : SoapHttpClientProtocol
    {
        /// <summary>
        /// The endpoint is read from the application settings when the instance is built, so
        /// changing the setting affects only instances made afterwards; Url can still be set on
        /// each instance.
        /// </summary>
        public GISWebService()
        {
            this.Url = global::WELRINIX.Properties.Settings.Default.WELRINIX_vn_edu_rendario_fit_projects_GISWebService;
        }

        /// <summary>
        /// The SOAP action and namespaces must match the service's contract. Literal wrapped style
        /// sends the parameters as child elements named after them.
        /// </summary>
        [SoapDocumentMethod("http://projects.fit.rendario.edu.vn/FindPlaceOnStreet", RequestNamespace = "http://projects.fit.rendario.edu.vn/", ResponseNamespace = "http://projects.fit.rendario.edu.vn/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public Place[] FindPlaceOnStreet(string street, string placeName)
        {
            // Invoke is keyed by the operation name, and results[0] holds the deserialised return
            // value.
            object[] results = this.Invoke("FindPlaceOnStreet", new object[] { street, placeName });
            return (Place[])results[0];
        }

        [SoapDocumentMethod("http://projects.fit.rendario.edu.vn/GetPlacesByTypeIDsInRect", RequestNamespace = "http://projects.fit.rendario.edu.vn/", ResponseNamespace = "http://projects.fit.rendario.edu.vn/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public Place[] GetPlacesByTypeIDsInRect(string typeIDs, double minX, double minY, double maxX, double maxY)
        {
            // Arguments are passed in parameter order, and the rectangle is given by its minimum
            // and maximum X and Y.
            object[] results = this.Invoke("GetPlacesByTypeIDsInRect", new object[] { typeIDs, minX, minY, maxX, maxY });
            return (Place[])results[0];
        }
    }

    [XmlType(Namespace = "http://projects.fit.rendario.edu.vn/")]
    public partial class Place
    {
        /// <summary>
        /// Public fields are serialised as XML elements under their field names, so renaming one
        /// changes what is read from the response.
        /// </summary>
        public string _strPlaceName;
        public Address _addressLocation;
    }

    [XmlType(Namespace = "http://projects.fit.rendario.edu.vn/")]
    public partial class Address
    {
        public string _strStreetName;
        public Point _pointLocation;
    }

    [XmlType(Namespace = "http://projects.fit.rendario.edu.vn/")]
    public partial class Point
    {
        public double X;
        public double Y;
    }
}
