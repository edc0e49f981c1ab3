/*
 * Services over AlbumFiles entries, where notes and photo, video or audio albums share one row
 * type told apart by MediaType. EntryServiceBase gives NoteService, MediaService and
 * EntryFriendService the grid listing and the newest-entry lookup, while SocialServiceBase gives
 * ThaoTacTrenEntryService names and owner notifications. Input models become AlbumFile rows
 * through ToAlbumFile and come back through ToNote or ToMedia, and MediaType doubles as an index
 * into Kinds for labels. An album's uploaded files are stored apart as single names, passed around
 * as one ';'-joined string, and removed with the album's comments and likes before the album row
 * itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SNFramework.Net.SNFramework.Core.AbstractServices;
using SNFramework.Net.SNFramework.Core.ConcreteServices;
using SNFramework.Net.SNFramework.DomainServices;
using SNFramework.Net.SNFramework.DomainServices.ExtendObject;
using SNFramework.Net.SNFramework.DomainServices.InputModels;
using SNFramework.Net.SNFramework.RepositoryServices.AbstractServices;
using SNFramework.Net.SNFramework.Services.AbstractServices;

namespace SNFramework.Net.SNFramework.Services.ConcreteServices
{
    // A note and a photo/video/audio album are one AlbumFiles row; MediaType is the int of MediaParameterTypes.
    public abstract class EntryServiceBase
    {
        /// <summary>
        /// MediaType is used as an index here: 2 gives "Photo" and 1 "Note", index 0 is empty, and
        /// a value outside 0 to 4 throws IndexOutOfRangeException.
        /// </summary>
        public static readonly string[] Kinds = { "", "Note", "Photo", "Video", "Audio" };
        protected readonly IAlbumFileRepository albumFileRepository;
        protected readonly IProfileRepository profileRepository;

        protected EntryServiceBase(IAlbumFileRepository _albumFileRepository, IProfileRepository _profileRepository)
        {
            albumFileRepository = _albumFileRepository;
            profileRepository = _profileRepository;
        }

        // An entry's picture: its thumbnail, else the author's avatar.
        internal static string Picture(AlbumFile entry, IProfileRepository profileRepository)
        {
            // A null or empty thumbnail both fall back to the avatar, which costs one profile
            // lookup per such entry.
            return string.IsNullOrEmpty(entry.Thumbnail) ? profileRepository.getAvatar(entry.AccountID) : entry.Thumbnail;
        }

        // Grid rows of these accounts' entries of one kind, newest first.
        protected List<AlbumFileInputModel> GetList(IEnumerable<int> accountIDs, MediaParameterTypes type, Func<AlbumFile, bool> filter = null)
        {
            // A null filter keeps every entry; filtering runs in memory after the repository has
            // returned all entries of the kind, and the repository's order is kept.
            return albumFileRepository.getListByAccounts(accountIDs, type).Where(filter ?? (f => true)).Select(f => new AlbumFileInputModel
            {
                AlbumFileID = f.AlbumFileID,
                urlShowOnGrid = Picture(f, profileRepository),
                Title = f.Title,
                CreateDate = f.CreateDate.ToString(Configuration.DATE_FORMAT)
            }).ToList();
        }

        // Null when the account has no entry of that kind.
        protected AlbumFile GetNewest(int accountID, MediaParameterTypes type)
        {
            // Takes the first row, so it is the newest only because the repository lists newest
            // first.
            return albumFileRepository.getListByAccounts(new[] { accountID }, type).FirstOrDefault();
        }

        public int getUserPostID(int idEntry)
        {
            // Used to find who posted an entry, for example to decide which page or owner it
            // belongs to.
            return albumFileRepository.getAlbumFile(idEntry).AccountID;
        }
    }

    public class NoteService : EntryServiceBase, INoteService
    {
        public NoteService(IAlbumFileRepository _albumFileRepository, IProfileRepository _profileRepository)
            : base(_albumFileRepository, _profileRepository)
        {
        }

        public void CreateNote(NoteInputModel model, int accountID)
        {
            // ToAlbumFile carries no author, so the account is set before saving.
            AlbumFile note = ToAlbumFile(model);
            note.AccountID = accountID;
            albumFileRepository.SaveAlbumFile(note);
        }

        public void EditNote(NoteInputModel model)
        {
            // The mapped row carries the note's id, a CreateDate of now and no AccountID.
            albumFileRepository.UpdateAlbumFile(ToAlbumFile(model));
        }

        public ExtNoteModel GetNote(int idNote)
        {
            return ToNote(albumFileRepository.getAlbumFile(idNote));
        }

        public ExtNoteModel getDefaultNoteByUserID(int accountID)
        {
            AlbumFile newest = GetNewest(accountID, MediaParameterTypes.Note);
            // An empty model rather than null when the account has no note, so the page can still
            // render.
            return newest == null ? new ExtNoteModel() : ToNote(newest);
        }

        public List<AlbumFileInputModel> GetMyNoteList(int accountID)
        {
            return GetList(new[] { accountID }, MediaParameterTypes.Note);
        }

        private static AlbumFile ToAlbumFile(NoteInputModel model)
        {
            // MediaType is fixed to Note here; the media mapping leaves it for the caller to set.
            return new AlbumFile { AlbumFileID = model.IDNote, MediaType = (int)MediaParameterTypes.Note, Title = model.Title, Content = model.Content,
                Thumbnail = model.Thumbnail, CreateDate = DateTime.Now, LocationID = model.IDLocation, ServiceLocationTypeID = model.ServiceLocationTypeID,
                CoordX = model.XCoord, CoordY = model.YCoord, CoordZ = model.ZCoord, PlaceName = model.PlaceNote };
        }

        private static ExtNoteModel ToNote(AlbumFile note)
        {
            // Only the place name comes back; the location id and coordinates are not mapped.
            return new ExtNoteModel { IDNote = note.AlbumFileID, Title = note.Title, Content = note.Content,
                CreateDate = note.CreateDate.ToString(Configuration.DATE_FORMAT), PlaceNote = note.PlaceName, View = note.View };
        }
    }

    public class MediaService : EntryServiceBase, IMediaService
    {
        private readonly IPhotoFileNameRepository photoFileNameRepository;
        private readonly IFileRepository fileRepository;
        private readonly ILikeRepository likeRepository;
        private readonly ICommentRepository commentRepository;

        public MediaService(IAlbumFileRepository _albumFileRepository, IProfileRepository _profileRepository, IPhotoFileNameRepository _photoFileNameRepository,
            IFileRepository _fileRepository, ILikeRepository _likeRepository, ICommentRepository _commentRepository)
            : base(_albumFileRepository, _profileRepository)
        {
            photoFileNameRepository = _photoFileNameRepository;
            fileRepository = _fileRepository;
            likeRepository = _likeRepository;
            commentRepository = _commentRepository;
        }

        public int getFileNameGenerate()
        {
            return photoFileNameRepository.CreateItem();
        }

        public void CreateAlbumMedia(MediaInputModel model, int accountID, MediaParameterTypes type)
        {
            // With no location method chosen the coordinates come from the profile, and .Value
            // throws InvalidOperationException if the profile has none.
            if (string.IsNullOrEmpty(model.MethodLocation))
            {
                // CreateAlbum takes the profile's place but leaves its coordinates to this.
                Profile profile = profileRepository.GetProfileByAccountID(accountID);
                model.XCoord = profile.CoordX.Value;
                model.YCoord = profile.CoordY.Value;
                model.ZCoord = profile.CoordZ.Value;
            }
            AlbumFile album = ToAlbumFile(model);
            album.AccountID = accountID;
            album.MediaType = (int)type;
            // SaveAlbumFile's result is the new album's id, which the files are attached to.
            SaveFiles(albumFileRepository.SaveAlbumFile(album), model.ListFile);
        }

        public void SaveAlbumMedia(MediaInputModel model)
        {
            albumFileRepository.UpdateAlbumFile(ToAlbumFile(model));
            // Each name in ListFile is added to the album; files already attached are not removed
            // first.
            SaveFiles(model.IDAlbum, model.ListFile);
        }

        public List<AlbumFileInputModel> getListAlbumByUserID(int accountID, MediaParameterTypes type)
        {
            return GetList(new[] { accountID }, type);
        }

        public MediaInputModel getDefaultAlbumByUserID(int accountID, MediaParameterTypes type)
        {
            AlbumFile newest = GetNewest(accountID, type);
            // An empty model rather than null when the account has no album of that kind.
            return newest == null ? new MediaInputModel() : ToMedia(newest);
        }

        public MediaInputModel getAlbum(int idAlbum)
        {
            return ToMedia(albumFileRepository.getAlbumFile(idAlbum));
        }

        public MediaInputModel getListMediaInAlbum(int idAlbum)
        {
            MediaInputModel album = getAlbum(idAlbum);
            // Rebuilt in the format SaveFiles parses: files "a.jpg" and "b.jpg" give
            // "a.jpg;b.jpg".
            album.ListFile = string.Join(";", fileRepository.getListFileName(idAlbum));
            return album;
        }

        public void DeleteAlbumMedia(int idAlbum)
        {
            // Files, comments and likes go before the album row that they refer to.
            fileRepository.DeleteByAlbum(idAlbum);
            commentRepository.DeleteByAlbum(idAlbum);
            likeRepository.DeleteByAlbum(idAlbum);
            albumFileRepository.DeleteAlbumFile(idAlbum);
        }

        // ListFile: the uploaded file names joined by ';'.
        private void SaveFiles(int idAlbum, string listFile)
        {
            // A null list saves nothing, and "a.jpg;;b.jpg;" saves two files because empty pieces
            // are dropped.
            foreach (string fileName in (listFile ?? "").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                fileRepository.SaveFile(idAlbum, fileName);
            }
        }

        private static AlbumFile ToAlbumFile(MediaInputModel model)
        {
            return new AlbumFile { AlbumFileID = model.IDAlbum, Title = model.Title, Content = model.Content, Thumbnail = model.Thumbnail,
                CreateDate = DateTime.Now, LocationID = model.IDLocation, ServiceLocationTypeID = model.ServiceLocationTypeID,
                CoordX = model.XCoord, CoordY = model.YCoord, CoordZ = model.ZCoord, PlaceName = model.PlaceAlbum };
        }

        private static MediaInputModel ToMedia(AlbumFile album)
        {
            // Missing location fields become 0, and the label is upper-cased, so MediaType 3 gives
            // "VIDEO".
            return new MediaInputModel { IDAlbum = album.AlbumFileID, Title = album.Title, Content = album.Content, Thumbnail = album.Thumbnail,
                MediaType = Kinds[album.MediaType].ToUpper(), IDLocation = album.LocationID ?? 0, ServiceLocationTypeID = album.ServiceLocationTypeID ?? 0,
                XCoord = album.CoordX ?? 0, YCoord = album.CoordY ?? 0, ZCoord = album.CoordZ ?? 0, PlaceAlbum = album.PlaceName,
                CreateDate = album.CreateDate.ToString(Configuration.DATE_FORMAT), View = album.View, UserPostID = album.AccountID };
        }
    }

    public class EntryFriendService : EntryServiceBase, IEntryFriendService
    {
        private readonly IFriendRepository friendRepository;
        private readonly IAlgorithmGroupingPosition algorithmGroupingPosition;

        public EntryFriendService(IAlbumFileRepository _albumFileRepository, IProfileRepository _profileRepository, IFriendRepository _friendRepository,
            IAlgorithmGroupingPosition _algorithmGroupingPosition)
            : base(_albumFileRepository, _profileRepository)
        {
            friendRepository = _friendRepository;
            algorithmGroupingPosition = _algorithmGroupingPosition;
        }

        public List<AlbumFileInputModel> GetListEntryOfFriendOnMyPage(int accountID, MediaParameterTypes type)
        {
            // The friends' ids go straight to one query over all their entries.
            return GetList(friendRepository.GetFriendIDs(accountID), type);
        }

        public List<AlbumFileInputModel> GetListEntryOfFriendOnMyPageOnMap(int accountID, MediaParameterTypes type, double coordX, double coordY, double coordZ)
        {
            // Nearness is tested on X and Y only, and an entry with no coordinates is tested as if
            // it lay at 0, 0.
            return GetList(friendRepository.GetFriendIDs(accountID), type,
                f => algorithmGroupingPosition.IsNear(coordX, coordY, f.CoordX ?? 0, f.CoordY ?? 0));
        }

        public List<AlbumFileInputModel> GetListEntryOnMemberPage(int memberID, int viewerID, MediaParameterTypes type)
        {
            // Only the member's own entries, the same list the member sees of itself.
            return GetList(new[] { memberID }, type);
        }
    }

    // What the actions on entries and on statuses share: names, avatars, friendship and the owner's notification.
    public abstract class SocialServiceBase
    {
        protected readonly IAccountRepository accountRepository;
        protected readonly IProfileRepository profileRepository;
        protected readonly IFriendRepository friendRepository;
        protected readonly IAlertService alertService;

        protected SocialServiceBase(IAccountRepository _accountRepository, IProfileRepository _profileRepository, IFriendRepository _friendRepository,
            IAlertService _alertService)
        {
            accountRepository = _accountRepository;
            profileRepository = _profileRepository;
            friendRepository = _friendRepository;
            alertService = _alertService;
        }

        protected string FullName(int accountID)
        {
            return FriendService.FullName(accountRepository.GetAccountByID(accountID));
        }

        // Another member's like or comment is told to the item's owner.
        protected void Notify(int ownerID, int actorID, string action, string objectType, int itemID)
        {
            // Acting on one's own item sends nothing.
            if (ownerID != actorID)
            {
                // With action "likes" and objectType "Photo" the owner reads the actor's full name
                // followed by " likes your photo.".
                alertService.AddNotification(ownerID, FullName(actorID) + " " + action + " your " + objectType.ToLower() + ".", objectType, itemID,
                    friendRepository.IsFriend(ownerID, actorID));
            }
        }
    }

    public class ThaoTacTrenEntryService : SocialServiceBase, IThaoTacTrenEntryService
    {
        private readonly IAlbumFileRepository albumFileRepository;
        private readonly ILikeRepository likeRepository;
        private readonly ICommentRepository commentRepository;

        public ThaoTacTrenEntryService(IAccountRepository _accountRepository, IProfileRepository _profileRepository, IFriendRepository _friendRepository,
            IAlertService _alertService, IAlbumFileRepository _albumFileRepository, ILikeRepository _likeRepository, ICommentRepository _commentRepository)
            : base(_accountRepository, _profileRepository, _friendRepository, _alertService)
        {
            albumFileRepository = _albumFileRepository;
            likeRepository = _likeRepository;
            commentRepository = _commentRepository;
        }

        public int getSumOfComment(int idEntry)
        {
            // Loads every comment to count them.
            return commentRepository.getListComment(idEntry).Count;
        }

        public int SumLikeOfEntry(int idEntry)
        {
            return likeRepository.getListAccountID(idEntry).Count;
        }

        public void IncreaseView(int idEntry)
        {
            albumFileRepository.IncreaseView(idEntry);
        }

        public bool IsAlreadyLike(int idEntry, int accountID)
        {
            // Loads the entry's liking account ids and looks for this one.
            return likeRepository.getListAccountID(idEntry).Contains(accountID);
        }

        public void CreateLike(int idEntry, int accountID)
        {
            // A repeat like adds no row and sends no second notification.
            if (!IsAlreadyLike(idEntry, accountID))
            {
                likeRepository.SaveLike(idEntry, accountID);
                NotifyOwner(idEntry, accountID, "likes");
            }
        }

        // The author and the author's friends; nobody when there is no such entry.
        public bool isPermitLiked(int idEntry, int accountID)
        {
            AlbumFile entry = albumFileRepository.getAlbumFile(idEntry);
            // A missing entry gives false before any friendship lookup.
            return entry != null && (entry.AccountID == accountID || friendRepository.IsFriend(entry.AccountID, accountID));
        }

        public bool isPermitCommented(int idEntry, int accountID)
        {
            // Commenting follows exactly the same rule as liking.
            return isPermitLiked(idEntry, accountID);
        }

        public List<CommentInputModel> getListComment(int idEntry)
        {
            return commentRepository.getListComment(idEntry).Select(ToModel).ToList();
        }

        public CommentInputModel getComment(int idEntry)
        {
            // The last of the repository's list, or null when the entry has no comments.
            Comment newest = commentRepository.getListComment(idEntry).LastOrDefault();
            return newest == null ? null : ToModel(newest);
        }

        public void CreateComment(CommentInputModel model)
        {
            commentRepository.SaveComment(new Comment { AlbumID = model.AlbumID, AccountCommentID = model.AccountCommentID, CommentBody = model.CommentBody,
                CreateDate = DateTime.Now });
            // The owner is told after the comment is saved, unless the owner wrote it.
            NotifyOwner(model.AlbumID, model.AccountCommentID, "commented on");
        }

        private void NotifyOwner(int idEntry, int actorID, string action)
        {
            AlbumFile entry = albumFileRepository.getAlbumFile(idEntry);
            // Kinds turns the entry's MediaType into the word used in the message and as the
            // notification's object type, such as "Note".
            Notify(entry.AccountID, actorID, action, EntryServiceBase.Kinds[entry.MediaType], idEntry);
        }

        private CommentInputModel ToModel(Comment comment)
        {
            // Each comment costs an avatar lookup and an account lookup for its author's name.
            return new CommentInputModel { CommentID = comment.CommentID, AccountCommentID = comment.AccountCommentID, AlbumID = comment.AlbumID,
                urlShowOnGrid = profileRepository.getAvatar(comment.AccountCommentID), CommentBody = comment.CommentBody,
                CreateDate = comment.CreateDate.ToString(Configuration.DATE_FORMAT), FullName = FullName(comment.AccountCommentID) };
        }
    }
}
