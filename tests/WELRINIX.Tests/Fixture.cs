/*
 * Builds the environment each test class gets as its fixture. SiteFixture deletes the SQLite
 * database file, recreates it from schema.sql, points the site's settings and Configuration values
 * at it, and constructs StructureMapControllerFactory so that ObjectFactory can build controllers.
 * Controller then gives each controller a FakeContext with a Forms identity for the given user
 * name, a request for the site root, a response that records redirects, and a server that maps
 * virtual paths under Root and creates their folders. The static helpers unwrap action results:
 * Text reads ContentResult, while Json, Cells and JsonArray read JsonResult data. The assembly
 * attribute runs all tests one at a time, which the shared database file and static settings need.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Reflection;
using System.Linq;
using System.Security.Principal;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using System.Web.Script.Serialization;
using Mono.Data.Sqlite;
using SNFramework.Net.SNFramework.Core.ConcreteServices;
using StructureMap;
using WELRINIX.ExtensionClass;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WELRINIX.Tests
{
    // A fresh SQLite database from schema.sql per test class, and controllers obtained as StructureMapControllerFactory obtains them.
    public class SiteFixture
    {
        /// <summary>
        /// The test output folder; the database, schema.sql and every file the controllers save
        /// through MapPath live under it.
        /// </summary>
        public readonly string Root = AppDomain.CurrentDomain.BaseDirectory;
        private readonly string connStr;
        // Mono's System.Web swaps in its own configuration system once a web service proxy is built: each class starts from the test host's.
        private static readonly FieldInfo configSystem = typeof(System.Configuration.ConfigurationManager).GetField("configSystem", BindingFlags.Static | BindingFlags.NonPublic);
        /// <summary>
        /// Read once, in the static initializer, so that later fixtures can put this value back.
        /// </summary>
        private static readonly object testHostConfig = configSystem.GetValue(null);

        public SiteFixture()
        {
            // Done first so that the settings writes and schema load below go through the test
            // host's configuration system rather than one left behind by an earlier class.
            UseTestHostConfig();
            string db = Path.Combine(Root, "welrinix-test.db");
            // File.Delete does nothing when the file is absent; deleting here gives each fixture,
            // and so each test class, an empty database, which SQLite creates on first open.
            File.Delete(db);
            connStr = "Data Source=" + db;
            // Mono reads the test host's own config for this settings class, so the test values are set here.
            Properties.Settings.Default["DBSNLConnectionString"] = connStr;
            Properties.Settings.Default["WELRINIX_vn_edu_rendario_fit_projects_GISWebService"] = "http://127.0.0.1:8083/GIS/GISWebService.asmx";
            // The whole schema script runs as a single command through Scalar.
            Execute(File.ReadAllText(Path.Combine(Root, "schema.sql")));
            Configuration.SITENAME = "Myplace";
            Configuration.DOMAIN_NAME = "http://127.0.0.1:8083";
            Configuration.KEYENCRYPT = "test-key";
            // Constructed only for its effect on the StructureMap container, which Controller then
            // reads through ObjectFactory.
            new StructureMapControllerFactory();
        }

        public static void UseTestHostConfig()
        {
            configSystem.SetValue(null, testHostConfig);
        }

        public T Controller<T>(string username = "") where T : Controller
        {
            T controller = (T)ObjectFactory.GetInstance(typeof(T));
            // The request URL is always the site root and the request is always local; only the
            // user name varies.
            controller.ControllerContext = new ControllerContext(Context(username, "http://127.0.0.1:8083/"), new RouteData(), controller);
            return controller;
        }

        public FakeContext Context(string username, string url, bool local = true)
        {
            // A null name becomes empty, and GenericIdentity reports IsAuthenticated false for an
            // empty name, so such a controller acts for no signed-in user.
            return new FakeContext(new CustomPrincipal(new GenericIdentity(username ?? "", "Forms")), new FakeRequest(new Uri(url), local), Root);
        }

        // A verified member with a profile (placed at the given point) and the twelve privacy flags at Public.
        public int CreateMember(string email, string firstName = "First", string lastName = "Last", double coordX = 10.7725, double coordY = 106.698)
        {
            // The insert and last_insert_rowid must share one command, because Scalar opens a new
            // connection per call and last_insert_rowid is per connection; Username and Email both
            // take the address.
            int id = Convert.ToInt32(Scalar("INSERT INTO Accounts (Username, Email, Password, FirstName, LastName, BirthDate, EmailVerified) "
                + "VALUES ('" + email + "', '" + email + "', 'secret', '" + firstName + "', '" + lastName + "', '1990-05-01', 1); SELECT last_insert_rowid();"));
            // The profile starts with MyPlace Home and LocationID 1, which notes use when no
            // placement method is given.
            int profile = Convert.ToInt32(Scalar("INSERT INTO Profiles (AccountID, MyPlace, StatusMarried, JobID, DiplomaID, LocationID, ServiceLocationTypeID, "
                + "CoordX, CoordY, CoordZ) VALUES (" + id + ", 'Home', 0, 1, 1, 1, 1, " + coordX + ", " + coordY + ", 0); SELECT last_insert_rowid();"));
            // One flag row per row of PrivacyFlagTypes, so the number of flags follows the schema.
            Execute("INSERT INTO PrivacyFlags (ProfileID, PrivacyFlagTypeID, VisibilityLevelID) SELECT " + profile + ", PrivacyFlagTypeID, 1 FROM PrivacyFlagTypes");
            return id;
        }

        public void MakeFriends(int accountID, int otherAccountID)
        {
            // Inserts a single row from accountID to otherAccountID; the tests call it in both
            // directions and still expect friendship to be found from either side.
            Execute("INSERT INTO Friends (AccountID, MyFriendsAccountID, CreateDate) VALUES (" + accountID + ", " + otherAccountID + ", datetime('now'))");
        }

        public void Execute(string sql)
        {
            Scalar(sql);
        }

        public object Scalar(string sql)
        {
            // Each call uses its own connection, so no connection state carries over between
            // calls; ExecuteScalar gives the first column of the first row, or null when there is
            // no row.
            using (SqliteConnection connection = new SqliteConnection(connStr))
            {
                connection.Open();
                using (SqliteCommand command = new SqliteCommand(sql, connection))
                {
                    return command.ExecuteScalar();
                }
            }
        }

        public static string Text(ActionResult result)
        {
            // The cast makes an action that returns any other result type fail the test with
            // InvalidCastException.
            return ((ContentResult)result).Content;
        }

        // The JSON an action returns, read back as dictionaries and lists.
        public static Dictionary<string, object> Json(ActionResult result)
        {
            JavaScriptSerializer serializer = new JavaScriptSerializer();
            // Serializing and reading back turns anonymous objects into dictionaries, arrays into
            // lists and whole numbers into int, which is why tests compare against int values such
            // as 0.
            return serializer.Deserialize<Dictionary<string, object>>(serializer.Serialize(((JsonResult)result).Data));
        }

        // The cells of each row of a jqGrid answer.
        public static List<string[]> Cells(ActionResult result)
        {
            // Each row's "cell" array is cast to strings, so a row holding a non-string cell fails
            // the cast.
            return ((IEnumerable)Json(result)["rows"]).Cast<Dictionary<string, object>>().Select(r => ((IEnumerable)r["cell"]).Cast<string>().ToArray()).ToList();
        }

        public static object[] JsonArray(ActionResult result)
        {
            JavaScriptSerializer serializer = new JavaScriptSerializer();
            // For actions whose JSON is a top-level array rather than an object.
            return serializer.Deserialize<object[]>(serializer.Serialize(((JsonResult)result).Data));
        }
    }

    /// <summary>
    /// Overrides only the members these controllers reach; any other member keeps the
    /// HttpContextBase behaviour of throwing NotImplementedException.
    /// </summary>
    public class FakeContext : HttpContextBase
    {
        private readonly HttpRequestBase request;
        private readonly HttpResponseBase response = new FakeResponse();
        private readonly HttpServerUtilityBase server;
        /// <summary>
        /// Items belongs to one context, so values stored during one action don't reach the next
        /// controller.
        /// </summary>
        private readonly Dictionary<object, object> items = new Dictionary<object, object>();

        public FakeContext(IPrincipal user, HttpRequestBase request, string root)
        {
            User = user;
            this.request = request;
            server = new FakeServer(root);
        }

        public override IPrincipal User { get; set; }
        public override HttpRequestBase Request { get { return request; } }
        public override HttpResponseBase Response { get { return response; } }
        public override HttpServerUtilityBase Server { get { return server; } }
        public override System.Collections.IDictionary Items { get { return items; } }
    }

    public class FakeRequest : HttpRequestBase
    {
        private readonly Uri url;
        private readonly bool local;
        private readonly HttpCookieCollection cookies = new HttpCookieCollection();

        public FakeRequest(Uri url, bool local)
        {
            this.url = url;
            this.local = local;
        }

        public override Uri Url { get { return url; } }
        public override bool IsLocal { get { return local; } }
        public override bool IsSecureConnection { get { return url.Scheme == Uri.UriSchemeHttps; } }
        public override HttpCookieCollection Cookies { get { return cookies; } }
        /// <summary>
        /// Form, QueryString and Headers are new and empty on every read, so anything added to them
        /// is lost.
        /// </summary>
        public override NameValueCollection Form { get { return new NameValueCollection(); } }
        public override NameValueCollection QueryString { get { return new NameValueCollection(); } }
        public override NameValueCollection Headers { get { return new NameValueCollection(); } }
        /// <summary>
        /// Every request reports POST.
        /// </summary>
        public override string HttpMethod { get { return "POST"; } }
        public override string ApplicationPath { get { return "/"; } }
        public override string AppRelativeCurrentExecutionFilePath { get { return "~/"; } }
        public override string PathInfo { get { return ""; } }
    }

    public class FakeResponse : HttpResponseBase
    {
        private readonly HttpCookieCollection cookies = new HttpCookieCollection();

        public override HttpCookieCollection Cookies { get { return cookies; } }
        public override string RedirectLocation { get; set; }

        /// <summary>
        /// Records the target instead of ending the response, so a test can read RedirectLocation
        /// afterwards.
        /// </summary>
        public override void Redirect(string url)
        {
            RedirectLocation = url;
        }

        public override string ApplyAppPathModifier(string virtualPath)
        {
            return virtualPath;
        }
    }

    public class FakeServer : HttpServerUtilityBase
    {
        private readonly string root;

        public FakeServer(string root)
        {
            this.root = root;
        }

        public override string MapPath(string path)
        {
            // Both ~ and / are trimmed from the start, so ~/UploadFiles/x and /UploadFiles/x map
            // to the same file under root.
            string full = Path.Combine(root, path.TrimStart('~', '/'));
            // A path ending in a slash or having an extension is taken as a file and its parent
            // folder is created; any other path is created as a folder, so
            // ~/UploadFiles/Photo/a.jpg creates root/UploadFiles/Photo.
            Directory.CreateDirectory(full.EndsWith("/") || Path.HasExtension(full) ? Path.GetDirectoryName(full) : full);
            return full;
        }
    }
}
