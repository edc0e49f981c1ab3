/*
 * Contracts of the service layer that the web side calls, one interface per area: accounts and the
 * mail queue, profiles and privacy, friends and invitations, notifications and messages, notes and
 * media albums, friends' entries, actions on entries, locations and status updates. They pass
 * domain entities and input models rather than raw rows, and ids are plain ints. Several have
 * implementations that combine repositories and call one another, such as account creation queuing
 * a verification mail through IEmailService.
 */
using System;
using System.Collections.Generic;
using SNFramework.Net.SNFramework.DomainServices;
using SNFramework.Net.SNFramework.DomainServices.ExtendObject;
using SNFramework.Net.SNFramework.DomainServices.InputModels;

namespace SNFramework.Net.SNFramework.Services.AbstractServices
{
    public interface IAccountService
    {
        /// <summary>
        /// Returns the name of a SysCodeReturn value as a string (FAIL, IMPROPER, SUCCESS or
        /// EXCEPTION) rather than throwing.
        /// </summary>
        string Login(string username, string password);
        bool EmailInUse(string email);
        /// <summary>
        /// Throws ArgumentException when e-mail, password, first or last name is empty or the birth
        /// date is missing.
        /// </summary>
        void CreateAccount(PersonInputModel inputModel);
        void EditAccount(Account account);
    }

    public interface IEmailService
    {
        /// <summary>
        /// Each address gets its own queued mail, so recipients never see one another.
        /// </summary>
        void SendIndividualEmailsPerRecipient(string[] to, string subject, string body);
    }

    public interface IProfileService
    {
        void SaveProfile(Profile profile);
    }

    public interface IProfileAttributeService { }

    public interface IPrivacyService
    {
        /// <summary>
        /// Decides whether the owner's item under the given flag type may be shown to the viewer,
        /// using the owner's list of flags.
        /// </summary>
        bool ShouldShow(int privacyFlagTypeID, Account owner, Account viewer, List<PrivacyFlag> flags);
        void UpdatePrivacy(Profile profile, PrivacyInputModel model);
    }

    public interface IFriendService
    {
        bool IsFriend(Account account, Account friend);
        List<FriendInputModel> GetFriendsAccountsByUsername(string username);
        List<FriendInputModel> GetListFriendOfMyFriend(string username);
        List<MemberInputModel> GetListMemberAtPosition(double coordX, double coordY, double coordZ, Account account);
        /// <summary>
        /// The Guid is the invitation's code; the given account becomes friends with whoever sent
        /// that invitation.
        /// </summary>
        void CreateFriendFromFriendInvitation(Guid code, Account account);
    }

    public interface IFriendInvitationService
    {
        void createInvitation(string username, string[] emails, string message);
        List<FriendInvitationObjectInputModel> getListFriendInvitationRequest(Account account);
    }

    public interface IAlertService
    {
        /// <summary>
        /// isFriend tells whether the owner and the member who acted are friends; extTagID is the
        /// id of the item concerned.
        /// </summary>
        void AddNotification(int accountID, string message, string objectType, int extTagID, bool isFriend);
        List<NotificationInputModel> getListNotification_objModel(int accountID, string strAlertType);
        List<Notification> getListNotification(int accountID);
        /// <summary>
        /// Takes its notification ids as one string rather than a list.
        /// </summary>
        void SaveNotifcation(string arr_idNotification);
    }

    public interface IMessageService
    {
        void CreateMessage(MessageInputModel model);
        List<MessageItem> getAllSentMessage(int accountID);
        List<MessageItem> getAllRecieveMessage(int accountID);
        MessageInputModel getMessage(int messageID);
    }

    public interface INoteService
    {
        void CreateNote(NoteInputModel model, int accountID);
        void EditNote(NoteInputModel model);
        ExtNoteModel GetNote(int idNote);
        ExtNoteModel getDefaultNoteByUserID(int accountID);
        /// <summary>
        /// Returns the AccountID of the entry's author.
        /// </summary>
        int getUserPostID(int idNote);
        List<AlbumFileInputModel> GetMyNoteList(int accountID);
    }

    public interface IMediaService
    {
        /// <summary>
        /// Returns the int produced by the file-name store, used as a new upload name.
        /// </summary>
        int getFileNameGenerate();
        void CreateAlbumMedia(MediaInputModel model, int accountID, MediaParameterTypes type);
        void SaveAlbumMedia(MediaInputModel model);
        List<AlbumFileInputModel> getListAlbumByUserID(int accountID, MediaParameterTypes type);
        MediaInputModel getDefaultAlbumByUserID(int accountID, MediaParameterTypes type);
        MediaInputModel getAlbum(int idAlbum);
        /// <summary>
        /// The album's file names come back in ListFile, joined by ';'.
        /// </summary>
        MediaInputModel getListMediaInAlbum(int idAlbum);
        int getUserPostID(int idAlbum);
        void DeleteAlbumMedia(int idAlbum);
    }

    public interface IEntryFriendService
    {
        List<AlbumFileInputModel> GetListEntryOfFriendOnMyPage(int accountID, MediaParameterTypes type);
        List<AlbumFileInputModel> GetListEntryOfFriendOnMyPageOnMap(int accountID, MediaParameterTypes type, double coordX, double coordY, double coordZ);
        /// <summary>
        /// Lists the member's own entries of the given kind.
        /// </summary>
        List<AlbumFileInputModel> GetListEntryOnMemberPage(int memberID, int viewerID, MediaParameterTypes type);
    }

    public interface IThaoTacTrenEntryService
    {
        int getSumOfComment(int idEntry);
        /// <summary>
        /// Counts like rows rather than storing a total.
        /// </summary>
        int SumLikeOfEntry(int idEntry);
        void IncreaseView(int idEntry);
        bool IsAlreadyLike(int idEntry, int accountID);
        void CreateLike(int idEntry, int accountID);
        /// <summary>
        /// Only the entry's author and the author's friends may like; the same rule applies to
        /// commenting.
        /// </summary>
        bool isPermitLiked(int idEntry, int accountID);
        bool isPermitCommented(int idEntry, int accountID);
        List<CommentInputModel> getListComment(int idEntry);
        /// <summary>
        /// Despite taking an entry id, returns that entry's last comment, or null when there are
        /// none.
        /// </summary>
        CommentInputModel getComment(int idEntry);
        void CreateComment(CommentInputModel model);
    }

    public interface ILocationService
    {
        RouterServiceLocationObject RouterSaveOptionalLocation(LocationInputModel model);
        List<SystemLocation> getListSysLocation(double coordX, double coordY, double coordZ);
        List<UserLocation> getListUserLocation(Account account, double coordX, double coordY, double coordZ);
        List<TypeLocation> getListTypeLocation();
        MACAccessPointLocationInputModel getCurrentMACAccessPoint();
        /// <summary>
        /// The min and max values bound a box of coordinates; filter, viewer and member are passed
        /// through to choose which markers are returned.
        /// </summary>
        List<MarkerInputModel> GetListMarkerInRange(double minCoordX, double minCoordY, double minCoordZ,
            double maxCoordX, double maxCoordY, double maxCoordZ, string filter, Account viewer, Account member);
    }

    public interface IStatusService
    {
        List<StatusInputModel> GetListItemShowOnStatusPanel(int memberID, Account viewer);
        List<StatusInputModel> GetListStatusAtPosition(int accountID, Account account, double coordX, double coordY, double coordZ);
        void SaveItem(StatusInputModel model);
        void DeleteSatus(int statusID, int accountID);
        void CommentOnStatus(CommentStatusInputModel model);
        List<CommentStatusInputModel> GetListCommentStatus(int statusID, Account viewer);
        void DeleteComment(int commentID, int accountID);
        void LikeOnStatus(int statusID, int accountID);
        StatusInputModel GetLastestStatus(int accountID);
    }
}
