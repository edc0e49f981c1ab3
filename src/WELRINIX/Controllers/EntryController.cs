/*
 * Serves the signed-in user's notes and photo, video and audio albums, along with file uploads,
 * comments and likes, mostly as POST actions that answer with JSON or a short text status. Each
 * action that needs the caller first looks up the account from User.Identity.Name and then hands
 * storage to the injected services. The only shared state is the set of service references. Create
 * and edit actions share one location step. Without a MethodLocation the location is copied from
 * the user's profile; otherwise a location is built, saved through the location service, and its
 * result overwrites the model. Read actions load an entry and add the author name, comment and
 * like counts, permission flags and a 0–4 rate from RationalFunc. List actions page their results
 * into a total/page/records/rows grid object, and uploads save the file under a generated name and
 * return that name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Web.UI.WebControls;
using SNFramework.Net.SNFramework.DomainServices;
using SNFramework.Net.SNFramework.DomainServices.InputModels;
using SNFramework.Net.SNFramework.Services.AbstractServices;
using SNFramework.Net.SNFramework.RepositoryServices.AbstractServices;
using System.IO;
using System.Web.UI;
using SNFramework.Net.SNFramework.DomainServices.ExtendObject;
using WELRINIX.ExtensionClass;

namespace WELRINIX.Controllers
{
    /// <summary>
    /// ASP.NET MVC creates a controller for each request, so an instance holds nothing but the six
    /// service references set in the constructor.
    /// </summary>
    public class EntryController : Controller
    {
        private IAccountRepository accountRepository;
        private INoteService noteService;
        private IMediaService mediaService;
        private IProfileRepository profileRepository;
        private IThaoTacTrenEntryService thaoTacTrenEntryService;
        private ILocationService locationService;
        /// <summary>
        /// This class has no parameterless constructor, so the MVC activator can only build it
        /// through a registered dependency resolver or controller factory that supplies all six
        /// services.
        /// </summary>
        public EntryController(INoteService _noteService, IMediaService _mediaService
            , IAccountRepository _accountReposiroty, IThaoTacTrenEntryService _thaoTacTrenEntryService
            , ILocationService _locationService, IProfileRepository _profileRepository)
        {
            this.noteService = _noteService;
            this.mediaService = _mediaService;
            this.profileRepository = _profileRepository;
            this.accountRepository = _accountReposiroty;
            this.thaoTacTrenEntryService = _thaoTacTrenEntryService;
            this.locationService = _locationService;
        }

        /// <summary>
        /// Notes, Photo, Film, Audio, Video and Link each only render the view named after the
        /// action, with no model. They have no AcceptVerbs attribute, so any HTTP verb reaches
        /// them.
        /// </summary>
        public ActionResult Notes()
        {
            return View();
        }

        public ActionResult Photo()
        {
            return View();
        }

        public ActionResult Film()
        {
            return View();
        }

        public ActionResult Audio()
        {
            return View();
        }

        public ActionResult Video()
        {
            return View();
        }

        public ActionResult Link()
        {
            return View();
        }
        /// <summary>
        /// Saves a thumbnail image and returns its virtual path. A null fileData throws at the
        /// ContentLength read, and this action has no catch for it.
        /// </summary>
        [AcceptVerbs(HttpVerbs.Post)]
        public string UploadThumnail(HttpPostedFileBase fileData)
        {
            //Rename filename
            int filenamegenerate = mediaService.getFileNameGenerate();
            // The stored name is the configured prefix followed by the number from the media
            // service, so prefix P and number 17 give P17. The number is drawn even when nothing
            // ends up being saved.
            string newFileName = Properties.Settings.Default.TempalteFilenameThumnail + filenamegenerate.ToString();
            string path = Properties.Settings.Default.FolderUploadThumnail;
            string extension = ".jpg";
            // An empty upload is not written to disk, yet the method still returns a name with the
            // .jpg default, so the caller cannot tell from the result whether a file was saved.
            if (fileData.ContentLength > 0)
            {
                // The extension helper receives the default and the image category, and whatever
                // it returns replaces .jpg in both the saved file name and the returned path.
                extension = fileData.AllowedExtension(extension, UploadedFile.Images);
                // Server.MapPath turns the configured virtual folder into a physical directory
                // before the file name is appended.
                path = System.IO.Path.Combine(Server.MapPath(path), newFileName + extension);
                fileData.SaveAs(path);
            }
            // Unlike the photo, video and audio uploads, this return prefixes the configured
            // folder and a slash, giving a path such as folder/P17.jpg rather than a bare name.
            return Properties.Settings.Default.FolderUploadThumnail + "/" + newFileName + extension;
        }
       
        #region Note

        /// <summary>
        /// ValidateInput(false) turns off ASP.NET request validation for this action, so fields
        /// containing markup reach the model instead of being rejected. The reply is the text OK or
        /// an error message.
        /// </summary>
        [AcceptVerbs(HttpVerbs.Post)]
        [ValidateInput(false)]
        public ContentResult CreateNote(NoteInputModel noteModel)
        {
            try
            {
                #region Account
                // The new Account is replaced straight away by the repository result. That
                // result's AccountID keys the profile lookup, the location record and the note
                // owner.
                Account new_account = new Account();
                new_account = accountRepository.GetAccountByUsername(User.Identity.Name);
                #endregion

                #region Location
                // With no MethodLocation the profile supplies the location. Each .Value on a
                // nullable profile field throws InvalidOperationException when that field is
                // empty, and the catch below turns this into the location hint.
                if (string.IsNullOrEmpty(noteModel.MethodLocation))
                {
                    Profile profile = profileRepository.GetProfileByAccountID(new_account.AccountID);
                    noteModel.IDLocation = profile.LocationID.Value;
                    noteModel.ServiceLocationTypeID = profile.ServiceLocationTypeID.Value; 
                    noteModel.XCoord = profile.CoordX.Value;
                    noteModel.YCoord = profile.CoordY.Value;
                    noteModel.ZCoord = profile.CoordZ.Value;
                    noteModel.PlaceNote = profile.MyPlace;
                }
                else
                {
                    // A client-chosen location is copied into a LocationInputModel. PlaceNote
                    // fills both the description and the name, and ExtendUrlService is set to an
                    // empty string.
                    LocationInputModel locationModel = new LocationInputModel();
                    locationModel.AccountID = new_account.AccountID;
                    locationModel.CoordX = noteModel.XCoord;
                    locationModel.CoordY = noteModel.YCoord;
                    locationModel.CoordZ = noteModel.ZCoord;
                    // ToShortDateString formats with the server thread's current culture, so the
                    // stored text depends on server settings, not on the client.
                    locationModel.CreateDate = DateTime.Now.ToShortDateString();
                    locationModel.Descripttion = noteModel.PlaceNote;
                    locationModel.ExtendUrlService = "";
                    locationModel.Hidden = false;
                    locationModel.LocationID = noteModel.IDLocation;
                    locationModel.MethodLocation = noteModel.MethodLocation;
                    locationModel.NameLocation = noteModel.PlaceNote;
                    locationModel.TypeLocationID = noteModel.TypeLocation;

                    // The router saves or resolves the location. When it returns a result, that
                    // result overrides the client's ID, type, coordinates and place name.
                    RouterServiceLocationObject _optionInputModel = locationService.RouterSaveOptionalLocation(locationModel);
                    // A null result leaves the client-supplied location values on the note
                    // unchanged, and the note is still created with them.
                    if (_optionInputModel != null)
                    {
                        noteModel.IDLocation = _optionInputModel.LocationID;
                        noteModel.ServiceLocationTypeID = _optionInputModel.ServiceLocationTypeID;
                        noteModel.XCoord = _optionInputModel.CoordX;
                        noteModel.YCoord = _optionInputModel.CoordY;
                        noteModel.ZCoord = _optionInputModel.CoordZ;
                        noteModel.PlaceNote = _optionInputModel.PlaceName;
                    }
                }
                #endregion
                
                // The note is created only after its location fields are settled. The owner comes
                // from the signed-in account, not from the posted model.
                noteService.CreateNote(noteModel, new_account.AccountID);
                return Content("OK");
            }
            catch (Exception e)
            {
                // Every failure, including ones unrelated to the profile, returns the exception
                // message followed by the profile-location hint, and the reply is still a normal
                // content response rather than an error status.
                return Content(e.Message + " You must set your location in profile before you post quick status!");
            }
        }
        /// <summary>
        /// Updates an existing note after confirming that the signed-in user posted it. It resolves
        /// location the same way as CreateNote and replies OK or the exception message.
        /// </summary>
        [ValidateInput(false)]
        [AcceptVerbs(HttpVerbs.Post)]
        public ContentResult EditNote(NoteInputModel noteModel)
        {
            try
            {
                #region Account
                
                Account new_account = new Account();
                new_account = accountRepository.GetAccountByUsername(User.Identity.Name);
                // The poster ID stored for IDNote is compared with the caller's AccountID. On a
                // mismatch the method returns before any location is saved or the note is changed.
                if (noteService.getUserPostID(noteModel.IDNote) != new_account.AccountID)
                {
                    return Content("You can edit only your own note!");
                }
                #endregion

                #region Location
                if (string.IsNullOrEmpty(noteModel.MethodLocation))
                {
                    Profile profile = profileRepository.GetProfileByAccountID(new_account.AccountID);
                    noteModel.IDLocation = profile.LocationID.Value;
                    noteModel.ServiceLocationTypeID = profile.ServiceLocationTypeID.Value;
                    noteModel.XCoord = profile.CoordX.Value;
                    noteModel.YCoord = profile.CoordY.Value;
                    noteModel.ZCoord = profile.CoordZ.Value;
                    noteModel.PlaceNote = profile.MyPlace;
                }
                else
                {
                    LocationInputModel locationModel = new LocationInputModel();
                    locationModel.AccountID = new_account.AccountID;
                    locationModel.CoordX = noteModel.XCoord;
                    locationModel.CoordY = noteModel.YCoord;
                    locationModel.CoordZ = noteModel.ZCoord;
                    locationModel.CreateDate = DateTime.Now.ToShortDateString();
                    locationModel.Descripttion = noteModel.PlaceNote;
                    locationModel.ExtendUrlService = "";
                    locationModel.Hidden = false;
                    locationModel.LocationID = noteModel.IDLocation;
                    locationModel.MethodLocation = noteModel.MethodLocation;
                    locationModel.NameLocation = noteModel.PlaceNote;
                    locationModel.TypeLocationID = noteModel.TypeLocation;

                    RouterServiceLocationObject _optionInputModel = locationService.RouterSaveOptionalLocation(locationModel);
                    if (_optionInputModel != null)
                    {
                        noteModel.IDLocation = _optionInputModel.LocationID;
                        noteModel.ServiceLocationTypeID = _optionInputModel.ServiceLocationTypeID;
                        noteModel.XCoord = _optionInputModel.CoordX;
                        noteModel.YCoord = _optionInputModel.CoordY;
                        noteModel.ZCoord = _optionInputModel.CoordZ;
                        noteModel.PlaceNote = _optionInputModel.PlaceName;
                    }
                }
                #endregion
                
                // EditNote takes only the model, so ownership rests entirely on the check above.
                noteService.EditNote(noteModel);
                return Content("OK");
            }
            catch (Exception e)
            {
                return Content(e.Message);
            }
        }
        /// <summary>
        /// Returns the caller's default note as JSON with the author name, counts, permission flags
        /// and rate filled in.
        /// </summary>
        [AcceptVerbs(HttpVerbs.Post)]
        public ActionResult LoadNoteDefault()
        {
            try
            {
                Account new_account = new Account();
                new_account = accountRepository.GetAccountByUsername(User.Identity.Name);

                ExtNoteModel _NoteModel = new ExtNoteModel();
                _NoteModel = noteService.getDefaultNoteByUserID(new_account.AccountID);

                // The author is written as last name, a space, then first name, for example Nguyen
                // An. The same order is used everywhere in this class.
                _NoteModel.Author = new_account.LastName + " " + new_account.FirstName;
                _NoteModel.AuthorID = new_account.AccountID;
                _NoteModel.Comment = thaoTacTrenEntryService.getSumOfComment(_NoteModel.IDNote);
                _NoteModel.Votes = thaoTacTrenEntryService.SumLikeOfEntry(_NoteModel.IDNote);
                _NoteModel.isPermitLike = isPermitLike(_NoteModel.IDNote);
                // Rate reads Votes, so Votes must be assigned on the line above before
                // RationalFunc runs; otherwise the rate would use whatever Votes the service
                // returned.
                _NoteModel.Rate = RationalFunc(_NoteModel.View, _NoteModel.Votes);
                _NoteModel.isComment = isPermitComment(_NoteModel.IDNote);
                _NoteModel.IsAlreadyLike = thaoTacTrenEntryService.IsAlreadyLike(_NoteModel.IDNote, new_account.AccountID);
                return Json(_NoteModel);
            }
            catch
            {
                // Any failure, such as no default note existing, becomes an HTTP 404 and the
                // original exception is discarded.
                throw new HttpException(404, "Error");
            }

        }
        /// <summary>
        /// Returns one note by ID as JSON and counts the request as a view. Errors come back as
        /// plain text with the exception message.
        /// </summary>
        [AcceptVerbs(HttpVerbs.Post)]
        public ActionResult GetContentNote(int idNote)
        {
            try
            {
                Account user = new Account();
                // The author is the account that posted the note, which can differ from the
                // caller, so this looks the account up by ID rather than by the current user name.
                user = accountRepository.GetAccountByID(noteService.getUserPostID(idNote));

                ExtNoteModel _NoteModel = new ExtNoteModel();
                _NoteModel = noteService.GetNote(idNote);
                _NoteModel.Author = user.LastName + " " + user.FirstName;
                _NoteModel.AuthorID = user.AccountID;
                _NoteModel.isComment = isPermitComment(_NoteModel.IDNote);
                _NoteModel.Comment = thaoTacTrenEntryService.getSumOfComment(_NoteModel.IDNote);
                _NoteModel.Votes = thaoTacTrenEntryService.SumLikeOfEntry(idNote);
                _NoteModel.isPermitLike = isPermitLike(_NoteModel.IDNote);
                _NoteModel.Rate = RationalFunc(_NoteModel.View, _NoteModel.Votes);
                // IsAlreadyLike is checked for the viewer, not the author, through a separate
                // lookup of the signed-in account.
                _NoteModel.IsAlreadyLike = thaoTacTrenEntryService.IsAlreadyLike(idNote, accountRepository.GetAccountByUsername(User.Identity.Name).AccountID);
                // The view count is increased only after View and Rate were read, so the returned
                // figures do not include this request.
                thaoTacTrenEntryService.IncreaseView(idNote);

                return Json(_NoteModel);
            }
            catch (Exception ax)
            {
                return Content(ax.Message);
            }

        }
        /// <summary>
        /// Pages through the caller's notes for a grid, optionally filtered by a case-insensitive
        /// substring of the title.
        /// </summary>
        [AcceptVerbs(HttpVerbs.Post)]
        public ActionResult GetListNoteByUser(string sidx, string sord, int page, int rows, string searchString)
        {
            try
            {
                Account new_account = new Account();
                new_account = accountRepository.GetAccountByUsername(User.Identity.Name);
                var data = noteService.GetMyNoteList(new_account.AccountID).AsQueryable();

                // page is 1-based. For example, 23 matching records with rows 10 give 3 total
                // pages, and page 3 skips 20 and takes the remaining 3.
                int pageIndex = page - 1;
                int pageSize = rows;
                // The count uses the same title predicate as the filter below, so records and
                // total always describe the filtered set. ToUpper on both sides makes the match
                // ignore case, and an empty or null searchString counts everything.
                int totalRecords = data.Count(x => string.IsNullOrEmpty(searchString) || x.Title.ToUpper().Contains(searchString.ToUpper()));
                int totalPages = (int)Math.Ceiling((float)totalRecords / (float)pageSize);

                List<AlbumFileInputModel> listModel = new List<AlbumFileInputModel>();
                if (string.IsNullOrEmpty(searchString))
                {
                    // Results are always ordered newest-first by AlbumFileID before paging, so
                    // page boundaries stay stable between calls.
                    listModel = data.OrderByDescending(x => x.AlbumFileID).Skip(pageIndex * pageSize).Take(pageSize).ToList();
                }
                else
                {
                    listModel = data.Where(x => x.Title.ToUpper().Contains(searchString.ToUpper()))
                        .OrderByDescending(x => x.AlbumFileID).Skip(pageIndex * pageSize).Take(pageSize).ToList();
                }

                // Each row carries its ID as i and a cell array in the fixed order ID, grid URL,
                // title, create date. The client reads columns by position.
                var jsonData = new
                {
                    total = totalPages,
                    page,
                    records = totalRecords,
                    rows = (from cm in listModel
                            select new
                            {
                                i = cm.AlbumFileID,
                                cell = new string[] {
                                  cm.AlbumFileID.ToString(),                            
                                  cm.urlShowOnGrid,                          
                                  cm.Title,     
                                  cm.CreateDate   
   
                }
                            }).ToArray()
                };

                return Json(jsonData);
            }
            catch
            {
                // Any exception, including a null Title met by ToUpper during a search, becomes an
                // HTTP 404.
                throw new HttpException(404, "Error");
            }

        }
        #endregion

        #region Media
        /// <summary>
        /// Saves a photo under a generated name and returns only the file name, without the folder,
        /// unlike UploadThumnail.
        /// </summary>
        [AcceptVerbs(HttpVerbs.Post)]
        public string UploadPhoTo(HttpPostedFileBase fileData)
        {
            //Rename filename
            int filenamegenerate = mediaService.getFileNameGenerate();
            string newFileName = Properties.Settings.Default.TempalteFilenamePhoto + filenamegenerate.ToString();
            string path = Properties.Settings.Default.FolderUploadPhoto;
            string extension = ".jpg";
            if (fileData.ContentLength > 0)
            {
                extension = fileData.AllowedExtension(extension, UploadedFile.Images);
                path = System.IO.Path.Combine(Server.MapPath(path), newFileName + extension);
                fileData.SaveAs(path);
            }
            // An empty upload still returns a name with the .jpg default even though no file was
            // written.
            return newFileName + extension;
        }
        /// <summary>
        /// Saves a video the same way as UploadPhoTo, with .mp4 as the default extension and the
        /// video category passed to the extension helper.
        /// </summary>
        [AcceptVerbs(HttpVerbs.Post)]
        public string UploadVideo(HttpPostedFileBase fileData)
        {
            //Rename filename
            int filenamegenerate = mediaService.getFileNameGenerate();
            string newFileName = Properties.Settings.Default.TempalteFilenameVideo + filenamegenerate.ToString();
            string path = Properties.Settings.Default.FolderUploadVideo;
            string extension = ".mp4";
            if (fileData.ContentLength > 0)
            {
                extension = fileData.AllowedExtension(extension, UploadedFile.Videos);
                path = System.IO.Path.Combine(Server.MapPath(path), newFileName + extension);
                fileData.SaveAs(path);
            }
            return newFileName + extension;
        }
        /// <summary>
        /// Saves an audio file the same way, with .mp3 as the default extension and the audio
        /// category.
        /// </summary>
        [AcceptVerbs(HttpVerbs.Post)]
        public string UploadAudio(HttpPostedFileBase fileData)
        {
            //Rename filename
            int filenamegenerate = mediaService.getFileNameGenerate();
            string newFileName = Properties.Settings.Default.TempalteFilenameAudio + filenamegenerate.ToString();
            string path = Properties.Settings.Default.FolderUploadAudio;
            string extension = ".mp3";
            if (fileData.ContentLength > 0)
            {
                extension = fileData.AllowedExtension(extension, UploadedFile.Audios);
                path = System.IO.Path.Combine(Server.MapPath(path), newFileName + extension);
                fileData.SaveAs(path);
            }
            return newFileName + extension;
        }
        /// <summary>
        /// Creates an album of photos, videos or audio for the caller. It resolves location as
        /// CreateNote does and maps the MediaType text to a media kind.
        /// </summary>
        [ValidateInput(false)]
        [AcceptVerbs(HttpVerbs.Post)]
        public ContentResult CreateAlbum(MediaInputModel inputModel)
        {
            try
            {
                #region Account
                Account new_account = new Account();
                new_account = accountRepository.GetAccountByUsername(User.Identity.Name);
                #endregion

                #region Location
                // This profile branch copies only the location ID, service type and place name.
                // The coordinates keep whatever values the client posted.
                if (string.IsNullOrEmpty(inputModel.MethodLocation))
                {
                    Profile profile = profileRepository.GetProfileByAccountID(new_account.AccountID);
                    inputModel.IDLocation = profile.LocationID.Value;
                    inputModel.ServiceLocationTypeID = profile.ServiceLocationTypeID.Value;

                    inputModel.PlaceAlbum = profile.MyPlace;
                }
                else
                {
                    LocationInputModel locationModel = new LocationInputModel();
                    locationModel.AccountID = new_account.AccountID;
                    locationModel.CoordX = inputModel.XCoord;
                    locationModel.CoordY = inputModel.YCoord;
                    locationModel.CoordZ = inputModel.ZCoord;
                    locationModel.CreateDate = DateTime.Now.ToShortDateString();
                    locationModel.Descripttion = inputModel.PlaceAlbum;
                    locationModel.ExtendUrlService = "";
                    locationModel.Hidden = false;
                    locationModel.LocationID = inputModel.IDLocation;
                    locationModel.MethodLocation = inputModel.MethodLocation;
                    locationModel.NameLocation = inputModel.PlaceAlbum;
                    locationModel.TypeLocationID = inputModel.TypeLocation;

                    RouterServiceLocationObject _optionInputModel = locationService.RouterSaveOptionalLocation(locationModel);
                    if (_optionInputModel != null)
                    {
                        inputModel.IDLocation = _optionInputModel.LocationID;
                        inputModel.ServiceLocationTypeID = _optionInputModel.ServiceLocationTypeID;
                        inputModel.XCoord = _optionInputModel.CoordX;
                        inputModel.YCoord = _optionInputModel.CoordY;
                        inputModel.ZCoord = _optionInputModel.CoordZ;
                        inputModel.PlaceAlbum = _optionInputModel.PlaceName;
                    }
                }
                #endregion

                // The mapping is exact and case-sensitive. PHOTO, VIDEO and AUDIO select Image,
                // Video and Audio, and any other value, including null or photo, stays Unknown.
                MediaParameterTypes albumType = MediaParameterTypes.Unknown;
                if (inputModel.MediaType == "PHOTO")
                {
                    albumType = MediaParameterTypes.Image;
                }
                if (inputModel.MediaType == "VIDEO")
                {
                    albumType = MediaParameterTypes.Video;
                }
                if (inputModel.MediaType == "AUDIO")
                {
                    albumType = MediaParameterTypes.Audio;
                }

                // The album is saved under the signed-in account with the mapped kind.
                mediaService.CreateAlbumMedia(inputModel, new_account.AccountID, albumType);
                return Content("OK");
            }
            catch (Exception e)
            {
                // As in CreateNote, every failure returns the message followed by the
                // profile-location hint.
                return Content(e.Message + " You must set your location in profile before you post quick status!");
            }
        }
        /// <summary>
        /// Updates an album the caller owns, refusing other users' albums before any location work
        /// runs.
        /// </summary>
        [AcceptVerbs(HttpVerbs.Post)]
        [ValidateInput(false)]
        public ContentResult EditAlbum(MediaInputModel inputModel)
        {
            try
            {
                #region Account
                Account new_account = new Account();
                new_account = accountRepository.GetAccountByUsername(User.Identity.Name);
                // Ownership is judged by the poster ID the media service stores for IDAlbum,
                // compared with the caller's AccountID.
                if (mediaService.getUserPostID(inputModel.IDAlbum) != new_account.AccountID)
                {
                    return Content("You can edit only your own album!");
                }
                #endregion

                #region Location
                // Unlike CreateAlbum, this branch also copies the profile coordinates, so any
                // empty coordinate throws and the exception message is returned.
                if (string.IsNullOrEmpty(inputModel.MethodLocation))
                {
                    Profile profile = profileRepository.GetProfileByAccountID(new_account.AccountID);
                    inputModel.IDLocation = profile.LocationID.Value;
                    inputModel.ServiceLocationTypeID = profile.ServiceLocationTypeID.Value;
                    inputModel.XCoord = profile.CoordX.Value;
                    inputModel.YCoord = profile.CoordY.Value;
                    inputModel.ZCoord = profile.CoordZ.Value;

                    inputModel.PlaceAlbum = profile.MyPlace;
                }
                else
                {
                    LocationInputModel locationModel = new LocationInputModel();
                    locationModel.AccountID = new_account.AccountID;
                    locationModel.CoordX = inputModel.XCoord;
                    locationModel.CoordY = inputModel.YCoord;
                    locationModel.CoordZ = inputModel.ZCoord;
                    locationModel.CreateDate = DateTime.Now.ToShortDateString();
                    locationModel.Descripttion = inputModel.PlaceAlbum;
                    locationModel.ExtendUrlService = "";
                    locationModel.Hidden = false;
                    locationModel.LocationID = inputModel.IDLocation;
                    locationModel.MethodLocation = inputModel.MethodLocation;
                    locationModel.NameLocation = inputModel.PlaceAlbum;
                    locationModel.TypeLocationID = inputModel.TypeLocation;

                    RouterServiceLocationObject _optionInputModel = locationService.RouterSaveOptionalLocation(locationModel);
                    if (_optionInputModel != null)
                    {
                        inputModel.IDLocation = _optionInputModel.LocationID;
                        inputModel.ServiceLocationTypeID = _optionInputModel.ServiceLocationTypeID;
                        inputModel.XCoord = _optionInputModel.CoordX;
                        inputModel.YCoord = _optionInputModel.CoordY;
                        inputModel.ZCoord = _optionInputModel.CoordZ;
                        inputModel.PlaceAlbum = _optionInputModel.PlaceName;
                    }
                }
                #endregion
                
                // SaveAlbumMedia gets only the model, so the check above is what keeps edits to
                // the owner's albums.
                mediaService.SaveAlbumMedia(inputModel);

                return Content("OK");
            }
            catch (Exception e)
            {
                return Content(e.Message);
            }
        }
        /// <summary>
        /// Pages through the caller's albums of one media kind with the same search, count and
        /// ordering rules as GetListNoteByUser.
        /// </summary>
        [AcceptVerbs(HttpVerbs.Post)]
        public ActionResult GetListAlbumByUser(string sidx, string sord, int page, int rows, string searchString, string MediaType)
        {
            try
            {
                Account new_account = new Account();
                new_account = accountRepository.GetAccountByUsername(User.Identity.Name);

                // The MediaType text maps to a kind exactly as in CreateAlbum, so an unrecognised
                // value queries the Unknown kind.
                MediaParameterTypes albumType = MediaParameterTypes.Unknown;
                if (MediaType == "PHOTO")
                {
                    albumType = MediaParameterTypes.Image;
                }
                if (MediaType == "VIDEO")
                {
                    albumType = MediaParameterTypes.Video;
                }
                if (MediaType == "AUDIO")
                {
                    albumType = MediaParameterTypes.Audio;
                }

                // Only albums of the mapped kind that belong to the signed-in account are fetched
                // before filtering and paging run in memory.
                var data = mediaService.getListAlbumByUserID(new_account.AccountID, albumType).AsQueryable();

                int pageIndex = page - 1;
                int pageSize = rows;
                int totalRecords = data.Count(x => string.IsNullOrEmpty(searchString) || x.Title.ToUpper().Contains(searchString.ToUpper()));
                int totalPages = (int)Math.Ceiling((float)totalRecords / (float)pageSize);
                List<AlbumFileInputModel> listModel = new List<AlbumFileInputModel>();
                if (string.IsNullOrEmpty(searchString))
                {
                    listModel = data.OrderByDescending(x => x.AlbumFileID).Skip(pageIndex * pageSize).Take(pageSize).ToList();
                }
                else
                {
                    listModel = data.Where(x => x.Title.ToUpper().Contains(searchString.ToUpper()))
                        .OrderByDescending(x => x.AlbumFileID).Skip(pageIndex * pageSize).Take(pageSize).ToList();
                }
                var jsonData = new
                {
                    total = totalPages,
                    page,
                    records = totalRecords,
                    rows = (from cm in listModel
                            select new
                            {
                                i = cm.AlbumFileID,
                                cell = new string[] {
                                  cm.AlbumFileID.ToString(),                            
                                  cm.urlShowOnGrid,                          
                                  cm.Title,     
                                  cm.CreateDate   
   
                }
                            }).ToArray()
                };

                return Json(jsonData);
            }
            catch
            {
                throw new HttpException(404, "Error");
            }

        }
        /// <summary>
        /// Returns the caller's default album of the requested kind as JSON, filled in the same way
        /// as LoadNoteDefault.
        /// </summary>
        [AcceptVerbs(HttpVerbs.Post)]
        public ActionResult LoadAlbumDefault(string MediaType)
        {
            try
            {
                Account new_account = new Account();
                new_account = accountRepository.GetAccountByUsername(User.Identity.Name);

                MediaParameterTypes albumType = MediaParameterTypes.Unknown;
                if (MediaType == "PHOTO")
                {
                    albumType = MediaParameterTypes.Image;
                }
                if (MediaType == "VIDEO")
                {
                    albumType = MediaParameterTypes.Video;
                }
                if (MediaType == "AUDIO")
                {
                    albumType = MediaParameterTypes.Audio;
                }

                MediaInputModel _AlbumModel = new MediaInputModel();
                // The service result replaces the new model. If no default album exists, the
                // property writes below throw and the catch turns that into a 404.
                _AlbumModel = mediaService.getDefaultAlbumByUserID(new_account.AccountID, albumType);

                _AlbumModel.UserPost = new_account.LastName + " " + new_account.FirstName;
                _AlbumModel.Comment = thaoTacTrenEntryService.getSumOfComment(_AlbumModel.IDAlbum);
                _AlbumModel.Vote = thaoTacTrenEntryService.SumLikeOfEntry(_AlbumModel.IDAlbum);
                _AlbumModel.UserPostID = new_account.AccountID;
                _AlbumModel.isPermitLike = isPermitLike(_AlbumModel.IDAlbum);
                // Rate depends on Vote, which is assigned earlier in this sequence, and UserPostID
                // is the caller because this is always the caller's own album.
                _AlbumModel.Rate = RationalFunc(_AlbumModel.View, _AlbumModel.Vote);
                _AlbumModel.isComment = isPermitComment(_AlbumModel.IDAlbum);
                _AlbumModel.IsAlreadyLike = thaoTacTrenEntryService.IsAlreadyLike(_AlbumModel.IDAlbum, new_account.AccountID);

                return Json(_AlbumModel);
            }
            catch
            {
                throw new HttpException(404, "Error");
            }

        }
        /// <summary>
        /// Returns one album by ID as JSON with its poster's name and counts, and records a view.
        /// </summary>
        [AcceptVerbs(HttpVerbs.Post)]
        public ActionResult GetContentAlbum(int idAlbum)
        {
            try
            {
                //Get author
                Account new_account = new Account();
                // The author comes from the album's stored poster ID, so visitors see the owner's
                // name rather than their own.
                new_account = accountRepository.GetAccountByID(mediaService.getUserPostID(idAlbum));
                //Get content
                MediaInputModel _AlbumModel = new MediaInputModel();
                _AlbumModel = mediaService.getAlbum(idAlbum);
                _AlbumModel.UserPost = new_account.LastName + " " + new_account.FirstName;
                _AlbumModel.Comment = thaoTacTrenEntryService.getSumOfComment(_AlbumModel.IDAlbum);
                _AlbumModel.Vote = thaoTacTrenEntryService.SumLikeOfEntry(idAlbum);
                _AlbumModel.UserPostID = new_account.AccountID;
                _AlbumModel.isPermitLike = isPermitLike(_AlbumModel.IDAlbum);
                _AlbumModel.Rate = RationalFunc(_AlbumModel.View, _AlbumModel.Vote);
                // The view is counted after View and Rate were copied into the model, so the
                // response shows the count from before this request.
                thaoTacTrenEntryService.IncreaseView(idAlbum);
                _AlbumModel.isComment = isPermitComment(_AlbumModel.IDAlbum);
                _AlbumModel.IsAlreadyLike = thaoTacTrenEntryService.IsAlreadyLike(idAlbum, accountRepository.GetAccountByUsername(User.Identity.Name).AccountID);
                return Json(_AlbumModel);
            }
            catch (Exception e)
            {
                return Content(e.Message);
            }

        }
        /// <summary>
        /// Returns an album's media list as JSON with counts and the comment flag. It sets no like
        /// flags and records no view.
        /// </summary>
        [AcceptVerbs(HttpVerbs.Post)]
        public ActionResult GetListMediaInAlbum(int idAlbum)
        {
            try
            {
                Account new_account = new Account();
                new_account = accountRepository.GetAccountByUsername(User.Identity.Name);
                MediaInputModel _AlbumModel = new MediaInputModel();
                _AlbumModel = mediaService.getListMediaInAlbum(idAlbum);
                // UserPost here is filled from the signed-in account, not from the album's poster.
                _AlbumModel.UserPost = new_account.LastName + " " + new_account.FirstName;
                _AlbumModel.Comment = thaoTacTrenEntryService.getSumOfComment(_AlbumModel.IDAlbum);
                _AlbumModel.Vote = thaoTacTrenEntryService.SumLikeOfEntry(idAlbum);
                _AlbumModel.Rate = RationalFunc(_AlbumModel.View, _AlbumModel.Vote);
                _AlbumModel.isComment = isPermitComment(_AlbumModel.IDAlbum);
                return Json(_AlbumModel);
            }
            catch (Exception e)
            {
                return Content(e.Message);
            }
        }
        /// <summary>
        /// Deletes an album only when the signed-in user posted it, replying OK or a refusal or
        /// exception message.
        /// </summary>
        [AcceptVerbs(HttpVerbs.Post)]
        public ActionResult DeleteMedia(int idAlbum)
        {
            try
            {
                // The ownership check runs before DeleteAlbumMedia, and a mismatch returns without
                // deleting anything.
                if (mediaService.getUserPostID(idAlbum) != accountRepository.GetAccountByUsername(User.Identity.Name).AccountID)
                {
                    return Content("You can delete only your own album!");
                }
                mediaService.DeleteAlbumMedia(idAlbum);
                return Content("OK");
            }
            catch (Exception e)
            {
                return Content(e.Message);
            }
        }
        /// <summary>
        /// Records a like from the signed-in user and replies with the entry's new like total as
        /// plain text. There is no catch, so service exceptions reach the MVC pipeline.
        /// </summary>
        [AcceptVerbs(HttpVerbs.Post)]
        public ActionResult AddLike(int idEntry)
        {
            Account new_acc = new Account();
            new_acc = accountRepository.GetAccountByUsername(User.Identity.Name);
            thaoTacTrenEntryService.CreateLike(idEntry, new_acc.AccountID);
            // The sum is read after CreateLike, so the returned number includes the like just
            // added.
            int sumlike = thaoTacTrenEntryService.SumLikeOfEntry(idEntry);
            return Content(sumlike.ToString());
        }
        #endregion

        #region LIKE
        /// <summary>
        /// Looks up the signed-in account on every call and asks the entry service whether it may
        /// like the entry. Callers that also need the account therefore look it up more than once.
        /// </summary>
        private bool isPermitLike(int idEntry)
        {
            Account new_account = new Account();
            new_account = accountRepository.GetAccountByUsername(User.Identity.Name);
            return thaoTacTrenEntryService.isPermitLiked(idEntry, new_account.AccountID);
        }
        #endregion

        /// <summary>
        /// Maps a view-to-vote ratio to a rate from 0 to 4. Fewer views per vote gives a higher
        /// rate, and zero votes returns 0 before any division can happen.
        /// </summary>
        private int RationalFunc(int view, int vote)
        {
            if (vote == 0)
            {
                return 0;
            }
            else
            {
                // Integer division truncates, so view 10 and vote 4 give 2 and a rate of 3. View 9
                // and vote 2 give 4 and a rate of 1. View 3 and vote 5 give 0, and view 50 and
                // vote 2 give 25; both match no branch and fall through to 0.
                if ((view / vote) == 1)
                {
                    return 4;
                }
                else if ((view / vote) == 2)
                {
                    return 3;
                }
                else if ((view / vote) == 3)
                {
                    return 2;
                }
                else if ((view / vote) == 4)
                {
                    return 1;
                }
            }
            return 0;
        }

        #region COMMENT

        /// <summary>
        /// Pages the comments of one entry for a grid in the order the service returns them, with
        /// no title search and no sorting.
        /// </summary>
        [AcceptVerbs(HttpVerbs.Post)]
        public ActionResult GetListComment(string sidx, string sord, int page, int rows, string search, int idEntry)
        {
            try
            {
                var data = thaoTacTrenEntryService.getListComment(idEntry).AsQueryable();

                int pageIndex = page - 1;
                int pageSize = rows;
                // Without a filter, records is the entry's full comment count, and total is its
                // ceiling over rows; for example, 7 comments with rows 5 give 2 pages.
                int totalRecords = data.Count();
                int totalPages = (int)Math.Ceiling((float)totalRecords / (float)pageSize);

                // Each row's cell array is fixed as comment ID, commenter account ID, entry ID,
                // grid URL, body and create date. The entry ID is read from AlbumID because
                // comments attach to any entry through that field.
                var jsonData = new
                {
                    total = totalPages,
                    page,
                    records = totalRecords,
                    rows = (from cm in data.Skip(pageIndex * pageSize).Take(pageSize)
                            select new
                            {
                                i = cm.CommentID,
                                cell = new string[] {
                                  cm.CommentID.ToString(),                            
                                  cm.AccountCommentID.ToString(),                          
                                  cm.AlbumID.ToString(),
                                  cm.urlShowOnGrid,
                                  cm.CommentBody,
                                  cm.CreateDate                            
   
                }
                            }).ToArray()
                };

                return Json(jsonData);
            }
            catch
            {
                throw new HttpException(404, "Error");
            }

        }
        /// <summary>
        /// Returns the comment data the entry service gives for idEntry as JSON. There is no catch,
        /// so failures propagate.
        /// </summary>
        [AcceptVerbs(HttpVerbs.Post)]
        public ActionResult GetComment(int idEntry)
        {
            CommentInputModel commentinput = new CommentInputModel();
            commentinput = thaoTacTrenEntryService.getComment(idEntry);

            return Json(commentinput);
        }
        /// <summary>
        /// Like isPermitLike, this resolves the signed-in account on each call and delegates the
        /// decision to the entry service.
        /// </summary>
        private bool isPermitComment(int idEntry)
        {
            Account new_account = new Account();
            new_account = accountRepository.GetAccountByUsername(User.Identity.Name);
            return thaoTacTrenEntryService.isPermitCommented(idEntry, new_account.AccountID);
        }
        /// <summary>
        /// Adds a comment to any entry from the signed-in user, replying OK, a length refusal or
        /// the exception message.
        /// </summary>
        [AcceptVerbs(HttpVerbs.Post)]
        public ActionResult CreateComment(int idEntry, string bodyComment)
        {
            #region Create
            try
            {
                CommentInputModel commentinput = new CommentInputModel();
                commentinput.AlbumID = idEntry;
                commentinput.CommentBody = bodyComment;
                // Length counts characters, not words, so 240 characters pass and 241 are refused.
                // A null bodyComment throws here and comes back as the exception message. The
                // check runs before any account lookup.
                if (commentinput.CommentBody.Length > 240)
                {
                    return Content("Your commnent must be less than 240 words!");
                }
                Account new_account = new Account();
                new_account = accountRepository.GetAccountByUsername(User.Identity.Name);
                commentinput.AccountCommentID = new_account.AccountID;
                commentinput.FullName = new_account.LastName + " " + new_account.FirstName;
                // The comment is stored with the commenter's account ID and a display name in
                // last-name-first order.
                thaoTacTrenEntryService.CreateComment(commentinput);

                return Content("OK");
            }
            catch (Exception e)
            {
                return Content(e.Message);
            }
            #endregion
        }


        #endregion
    }
}
