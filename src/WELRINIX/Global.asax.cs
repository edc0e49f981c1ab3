/*
 * Starts the MVC site and keeps a Lucene search index of named locations. Application_Start sets
 * up logging, routes, the StructureMap controller factory and site settings. If Lucene is enabled,
 * it builds the index at once and rebuilds it every 24 hours on a timer. Each build runs on a new
 * thread that reads three SQLite location tables into a fresh index, and Searching parses user
 * text and reads the stored coordinates and names back. Both share the static analyzer, searcher
 * and my_lock, so a search never runs while the index is being rewritten.
 */
namespace WELRINIX
{
    using System;
    using System.Security.Principal;
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Routing;
    using System.Web.Security;
    using StructureMap;
    using WELRINIX.ExtensionClass;  
    using System.Threading;
    using Lucene.Net.QueryParsers;
    using Lucene.Net.Documents;
    using Lucene.Net.Analysis;
    using Lucene.Net.Analysis.Standard;
    using Lucene.Net.Index;
    using Lucene.Net.Store;
    using Lucene.Net.Search;
    using System.Reflection;
    using System.IO;
    using Mono.Data.Sqlite;
    using System.Data;
    using SNFramework.Net.SNFramework.Core.ConcreteServices;
    using System.Collections.Generic;
    using SNFramework.Net.SNFramework.DomainServices.InputModels;
    using SNFramework.Net.SNFramework.Core;
    using SNFramework.Net.SNFramework.ScheduleServices;
    using System.Timers;

    public class MvcApplication : System.Web.HttpApplication
    {
        /// <summary>
        /// Stays null when Lucene is disabled in the settings.
        /// </summary>
        public static System.Timers.Timer lucene_timer;

        public static void RegisterRoutes(RouteCollection routes)
        {
            // Requests for .axd handlers and for files ending in .upload bypass MVC routing.
            routes.IgnoreRoute("{resource}.axd/{*pathInfo}");
            routes.IgnoreRoute("{file}.upload");
  
            // Matches up to three segments, so "/" goes to Home/TrailPage and "/Account/Login/7"
            // gives id 7.
            routes.MapRoute(
                 "Default",
                 "{controller}/{action}/{id}",
                 new { controller = "Home", action = "TrailPage", id = UrlParameter.Optional }
             );

            // Only reached by five-segment URLs, which the three-segment Default route cannot
            // match. The constraint accepts digits only, so "id42" yields friendid 42, while
            // "idabc" does not match this route.
            routes.MapRoute(
                null,
                "Public/Index/socialnetworkmember/id{friendid}",
                new { controller = "Public", action = "Index", id = UrlParameter.Optional }, // Parameter defaults
                new { friendid = @"\d+" }
  );
        }

        protected void Application_Start()
        {
            // Logging is set up first so failures in the later startup steps can be logged.
            Log.EnsureInitialized();
            
            AreaRegistration.RegisterAllAreas();

            RegisterRoutes(RouteTable.Routes);

            // From here on every controller is built by StructureMap, using the mappings
            // registered in this factory's constructor.
            ControllerBuilder.Current.SetControllerFactory(new StructureMapControllerFactory());


            // Copies site name, domain and encryption key into the static Configuration before
            // requests and background services use it.
            Configuration.SITENAME = WELRINIX.Properties.Settings.Default.SiteName;
            Configuration.DOMAIN_NAME = WELRINIX.Properties.Settings.Default.DomainName;
            Configuration.KEYENCRYPT = WELRINIX.Properties.Settings.Default.KeyEncrypt;
            try
            {
                if (WELRINIX.Properties.Settings.Default.EnableLucene)
                {
                    // Set before the first build because the build thread and the searcher both
                    // open the index at this path.
                    ServerMapPath = Server.MapPath("/DFSSearchEngineIndexer");
                   lucene_timer = new System.Timers.Timer();
                    // 1000 ms × 60 × 60 × 24 = 86,400,000 ms, so a rebuild starts every 24 hours.
                    lucene_timer.Interval = 1000 * 60 * 60 * 24;
                    lucene_timer.Enabled = true;
                    lucene_timer.Elapsed += new ElapsedEventHandler(lucene_timer_Elapsed);
                    lucene_timer.Start();
                    // Builds right away so searches work before the first timer tick.
                    build_lucene_index(Application);
                }

                // This call sits in the same try as the Lucene setup, so an exception there also
                // skips starting the mail service.
                SendMailProviderService.StartServiceSendEmail();
            }
            catch (Exception ex)
            {
                log.Fatal("exception starting the Lucene index or the mail service: " + ex.Message);
            }
        }

        void lucene_timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            build_lucene_index(Application);
        }
        protected void Application_Error(object sender, EventArgs e)
        {
        }

        public static string ServerMapPath = "";
        /// <summary>
        /// Shared by the index writer and the query parser, so indexed names and query text are
        /// split into terms the same way.
        /// </summary>
        public static StandardAnalyzer analyzer = new StandardAnalyzer();
        /// <summary>
        /// Held for a whole rebuild and for each search, which also serializes use of the cached
        /// searcher.
        /// </summary>
        public static object my_lock = new object();
        private static log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Opened lazily in Searching and reused, then set back to null after each rebuild.
        /// </summary>
        public static Searcher searcher = null;
        /// <summary>
        /// Terms in the user's text that name no field search the analyzed "text" field.
        /// </summary>
        public static QueryParser parser = new QueryParser("text", analyzer);
        protected void Application_AuthenticateRequest(object sender, EventArgs e)
        {
            // Runs on every request. When the forms cookie is present, its ticket is decrypted and
            // the user name is wrapped in a CustomPrincipal that becomes Context.User; without the
            // cookie the user is left unchanged.
            HttpCookie authCookie = Request.Cookies[FormsAuthentication.FormsCookieName];
            if (authCookie != null)
            {
                FormsAuthenticationTicket ticket = FormsAuthentication.Decrypt(authCookie.Value);
                GenericIdentity identity = new GenericIdentity(ticket.Name, "Forms");
                CustomPrincipal principal = new CustomPrincipal(identity);
                Context.User = principal;
            }
        }

        /// <summary>
        /// Returns at once, because the build runs on a new thread, so startup and the timer
        /// callback do not wait for it.
        /// </summary>
        public static void build_lucene_index(System.Web.HttpApplicationState app)
        {
            System.Threading.Thread t = new Thread(threadproc_build);

            t.Start(app);
        }

        private static void threadproc_build(object obj)
        {
            // Waits for any running build or search, so two rebuilds never write the index at the
            // same time.
            lock (my_lock)
            {
                try
                {
                    IndexWriter writer;
                    // The true argument creates the index from scratch at ServerMapPath, so each
                    // build holds only the current rows of the three tables.
                    writer = new IndexWriter(ServerMapPath, analyzer, true);

                    SqliteConnection conn = new SqliteConnection(WELRINIX.Properties.Settings.Default.DBSNLConnectionString);
                    
                    conn.Open();
                    DataSet myDataSet = new DataSet();
                    String _sql = "";
                    SqliteDataAdapter myCommand;

                    _sql = "";
                    _sql = "SELECT CoordX, CoordY , CoordZ ,NameLocation FROM SystemLocations";
                    myCommand = new SqliteDataAdapter(_sql, conn);
                    myDataSet = new DataSet();
                    myCommand.Fill(myDataSet, "SystemLocations");

                    foreach (DataRow myDataRow in myDataSet.Tables["SystemLocations"].Rows)
                    {
                        try
                        {
                            // A row whose value fails a cast, such as a null coordinate, throws
                            // and is skipped by the empty catch, so one bad row does not stop the
                            // build.
                            writer.AddDocument(create_doc((double)myDataRow["CoordX"], (double)myDataRow["CoordY"],(double)myDataRow["CoordZ"] ,myDataRow["NameLocation"] as String));
                        }
                        catch { }
                    }


                    _sql = "SELECT CoordX, CoordY , CoordZ ,NameLocation FROM UserLocations";
                    myCommand = new SqliteDataAdapter(_sql, conn);
                    myDataSet = new DataSet();
                    myCommand.Fill(myDataSet, "UserLocations");

                    foreach (DataRow myDataRow in myDataSet.Tables["UserLocations"].Rows)
                    {
                        try
                        {
                            writer.AddDocument(create_doc((double)myDataRow["CoordX"], (double)myDataRow["CoordY"], (double)myDataRow["CoordZ"], myDataRow["NameLocation"] as String));
                        }
                        catch { }
                    }

                    _sql = "SELECT CoordX, CoordY , CoordZ ,NameLocation FROM MACAccessPointLocations";
                    myCommand = new SqliteDataAdapter(_sql, conn);
                    myDataSet = new DataSet();
                    myCommand.Fill(myDataSet, "MACAccessPointLocations");

                    foreach (DataRow myDataRow in myDataSet.Tables["MACAccessPointLocations"].Rows)
                    {
                        try
                        {
                            writer.AddDocument(create_doc((double)myDataRow["CoordX"], (double)myDataRow["CoordY"], (double)myDataRow["CoordZ"], myDataRow["NameLocation"] as String));
                        }
                        catch { }
                    }
                    // Merges the index segments before closing so later searches read a compact
                    // index.
                    writer.Optimize();
                    
                    
                    conn.Close();

                    writer.Close();
                    // the next search opens the rebuilt index
                    searcher = null;
                }
                catch (Exception ex)
                {
                    // Any other failure, such as opening the database or the index directory, ends
                    // this build. The lock is still released when the block exits.
                    log.Fatal("exception building Lucene index: " + ex.Message);
                }
            }
        }
        /// <summary>
        /// The name is indexed twice: analyzed for matching and verbatim for display. The
        /// coordinates are stored as strings that Searching parses back to doubles.
        /// </summary>
        private static Document create_doc(double CoordX, double CoordY ,double CoordZ ,String text)
        {
            Document doc = new Document();
            // A reader-based field is tokenized and indexed but not stored, so it can be matched
            // but never read back; raw_text supplies the readable name.
            doc.Add(new Field("text", new StringReader(text)));
            // Convert.ToString uses the current culture, as does Double.Parse in Searching, so
            // 10.5 round-trips as "10.5" when both run under the same culture.
            doc.Add(new Field("CoordX", Convert.ToString(CoordX),
                         Field.Store.YES, Field.Index.NOT_ANALYZED));
            doc.Add(new Field("CoordY", Convert.ToString(CoordY),
                         Field.Store.YES, Field.Index.NOT_ANALYZED));
            doc.Add(new Field("CoordZ", Convert.ToString(CoordZ),
                       Field.Store.YES, Field.Index.NOT_ANALYZED));
            doc.Add(new Field("raw_text", text, Field.Store.YES,
                                      Field.Index.NOT_ANALYZED));

            return doc;
        }

        /// <summary>
        /// Returns one item per hit with its coordinates and stored name. On empty input, a parse
        /// error or a search failure, the error is logged and an empty list comes back instead of
        /// an exception.
        /// </summary>
        public static List<SearchItemInputModel> Searching(String text_user_entered)
        {
            List<SearchItemInputModel> li;
            // this search's own query: an empty or unparsable text finds nothing, not another search's results
            Query query = null;
            try
            {
                // check for bad input
                if (String.IsNullOrEmpty(text_user_entered))
                {
                    // Thrown only so the catch below logs it; query stays null.
                    throw new Exception("You forgot to enter something to search for...");
                }

                query = parser.Parse(text_user_entered);
            }
            catch (Exception e)
            {
                log.Fatal(e.Message);
            }
            finally
            {
                // The finally block always runs, and the lock keeps the search from reading the
                // index while a rebuild replaces it.
                lock (my_lock)
                {
                    // execute the search
                    Hits hits = null;
                    try
                    { // set up to search
                        if (searcher == null)
                        {
                            // Opened on first use after startup, or after a rebuild cleared it.
                            searcher = new IndexSearcher(ServerMapPath);
                        }
                        // A failure here leaves hits null, so the loop below adds nothing.
                        hits = searcher.Search(query);
                    }
                    catch (Exception e2)
                    {
                        log.Fatal(e2.Message);
                    }
                    //show results
                   li = new List<SearchItemInputModel>();
                    for (int i = 0; hits != null && i < hits.Length(); ++i)
                    {
                        
                        Document doc = hits.Doc(i);
                        SearchItemInputModel item = new SearchItemInputModel();
                        double CoordX = Double.Parse(doc.Get("CoordX"));
                        double CoordY = Double.Parse(doc.Get("CoordY"));
                        double CoordZ = Double.Parse(doc.Get("CoordZ"));
                        String NameLocation = doc.Get("raw_text");
                        item.CoordX = CoordX;
                        item.CoordY = CoordY;
                        item.CoordZ = CoordZ;
                        item.NameLocation = NameLocation;
                        
                        li.Add(item);
                    }
                }
            }
            return li;
        }
    }
}
