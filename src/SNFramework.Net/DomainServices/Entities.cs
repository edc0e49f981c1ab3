/*
 * Persistent domain entities and enums. Most classes mirror a table row, with integer IDs and
 * nullable columns for optional values. Positions are stored as CoordX, CoordY and CoordZ. In
 * Profile, AlbumFile and StatusUpdate these are nullable, so such a record may have no position.
 * In SystemLocation, UserLocation and MACAccessPointLocation they are always set. The repository
 * classes read and write these types by property name, so renaming a property also changes which
 * column it binds to.
 */
using System;

namespace SNFramework.Net.SNFramework.DomainServices
{
    /// <summary>
    /// General outcome codes: SUCCESS = 0, FAIL = 1, IMPROPER = 2, EXCEPTION = 3.
    /// </summary>
    public enum SysCodeReturn { SUCCESS, FAIL, IMPROPER, EXCEPTION }

    /// <summary>
    /// Aliases share values: NULL and Unknown are 0, Note is 1, Photo and Image are both 2, Video
    /// is 3 and Audio is 4. Inserting a member anywhere except the end renumbers the later ones,
    /// and stored MediaType integers would then change meaning.
    /// </summary>
    public enum MediaParameterTypes { NULL, Unknown = NULL, Note, Photo, Image = Photo, Video, Audio }

    public class Account
    {
        /// <summary>
        /// Zero marks an account not yet stored; AccountRepository.SaveAccount inserts when it is 0
        /// and updates otherwise.
        /// </summary>
        public int AccountID { get; set; }
        public string Username { get; set; }
        public string Email { get; set; }
        public string Password { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        /// <summary>
        /// Nullable, so an account may have no birth date or no verification state recorded.
        /// </summary>
        public DateTime? BirthDate { get; set; }
        public bool? EmailVerified { get; set; }
    }

    public class Profile
    {
        public int ProfileID { get; set; }
        public int AccountID { get; set; }
        public string Avatar { get; set; }
        public string MyPlace { get; set; }
        public string Hobby { get; set; }
        public string IMYH { get; set; }
        public string IMSKYPE { get; set; }
        public string IMMSN { get; set; }
        /// <summary>
        /// Spelled this way in the code; the matching ProfileInputModel property uses the same
        /// spelling.
        /// </summary>
        public string Singature { get; set; }
        public bool? StatusMarried { get; set; }
        /// <summary>
        /// Optional links to Job and Diploma rows by their IDs.
        /// </summary>
        public int? JobID { get; set; }
        public int? DiplomaID { get; set; }
        public int? LocationID { get; set; }
        public int? ServiceLocationTypeID { get; set; }
        /// <summary>
        /// Nullable coordinates; all three are null for a profile with no position.
        /// </summary>
        public double? CoordX { get; set; }
        public double? CoordY { get; set; }
        public double? CoordZ { get; set; }
    }

    public class Job
    {
        public int JobID { get; set; }
        public string JobName { get; set; }
    }

    public class Diploma
    {
        public int DiplomaID { get; set; }
        public string DiplomaName { get; set; }
    }

    public class PrivacyFlag
    {
        public int PrivacyFlagID { get; set; }
        public int ProfileID { get; set; }
        public int PrivacyFlagTypeID { get; set; }
        public int VisibilityLevelID { get; set; }
    }

    public class FriendInvitation
    {
        public int InvitationID { get; set; }
        public int AccountID { get; set; }
        public string Email { get; set; }
        /// <summary>
        /// String key by which IFriendInvitationRepository.GetPendingInvitationByGUID finds this
        /// invitation.
        /// </summary>
        public string GUID { get; set; }
        public string Message { get; set; }
        public DateTime CreateDate { get; set; }
        /// <summary>
        /// Null while no account is linked to the invitation.
        /// </summary>
        public int? BecameAccountID { get; set; }
    }

    public class Message
    {
        public int MessageID { get; set; }
        public int SentByAccountID { get; set; }
        public string Subject { get; set; }
        public string Body { get; set; }
        public DateTime CreateDate { get; set; }
    }

    public class Notification
    {
        public int NotificationID { get; set; }
        public int AccountID { get; set; }
        public string Message { get; set; }
        public DateTime CreateDate { get; set; }
        /// <summary>
        /// Free-form string tag, kept together with ObjectType, which
        /// INotificationRepository.GetNotifications uses as a filter.
        /// </summary>
        public string ExtTagID { get; set; }
        public bool IsRead { get; set; }
        public bool IsFriend { get; set; }
        public string ObjectType { get; set; }
    }

    public class MailMessageData
    {
        public int MailMessageDataID { get; set; }
        public string ToAddress { get; set; }
        public string Subject { get; set; }
        public string Body { get; set; }
        public DateTime CreateDate { get; set; }
        /// <summary>
        /// MailMessageDataRepository.getListUnsent selects rows where this is 0 and MarkSent sets
        /// it to 1, so it marks queued mail as delivered.
        /// </summary>
        public bool IsSent { get; set; }
    }

    public class TypeLocation
    {
        public int TypeLocationID { get; set; }
        public string NameTypeLocation { get; set; }
    }

    public class SystemLocation
    {
        public int LocationID { get; set; }
        public string NameLocation { get; set; }
        public int? TypeLocationID { get; set; }
        public double CoordX { get; set; }
        public double CoordY { get; set; }
        public double CoordZ { get; set; }
    }

    public class UserLocation
    {
        public int LocationID { get; set; }
        public int AccountID { get; set; }
        public string NameLocation { get; set; }
        /// <summary>
        /// Spelled this way in the code; LocationInputModel uses the same spelling.
        /// </summary>
        public string Descripttion { get; set; }
        public int? TypeLocationID { get; set; }
        public double CoordX { get; set; }
        public double CoordY { get; set; }
        public double CoordZ { get; set; }
        /// <summary>
        /// Marks a user location as hidden; the flag is stored with the row.
        /// </summary>
        public bool Hidden { get; set; }
        public DateTime CreateDate { get; set; }
    }

    public class MACAccessPointLocation
    {
        public int LocationID { get; set; }
        /// <summary>
        /// Hardware address that IMACAccessPointLocationRepository.getLocationByMAC searches on,
        /// and that NetworkControl returns for the current gateway.
        /// </summary>
        public string MACAddress { get; set; }
        public string NameLocation { get; set; }
        public double CoordX { get; set; }
        public double CoordY { get; set; }
        public double CoordZ { get; set; }
    }

    public class AlbumFile
    {
        public int AlbumFileID { get; set; }
        public int AccountID { get; set; }
        /// <summary>
        /// Holds the integer value of a MediaParameterTypes member;
        /// AlbumFileRepository.getListByAccounts casts the enum to int before comparing with it.
        /// </summary>
        public int MediaType { get; set; }
        public string Title { get; set; }
        public string Content { get; set; }
        public string Thumbnail { get; set; }
        public DateTime CreateDate { get; set; }
        /// <summary>
        /// View count: SaveAlbumFile always inserts 0 and IncreaseView adds 1 per call.
        /// </summary>
        public int View { get; set; }
        public int? LocationID { get; set; }
        public int? ServiceLocationTypeID { get; set; }
        public double? CoordX { get; set; }
        public double? CoordY { get; set; }
        public double? CoordZ { get; set; }
        public string PlaceName { get; set; }
    }

    public class Comment
    {
        public int CommentID { get; set; }
        /// <summary>
        /// Links the comment to an AlbumFiles row; CommentRepository queries and deletes by this
        /// column.
        /// </summary>
        public int AlbumID { get; set; }
        /// <summary>
        /// Account that wrote the comment.
        /// </summary>
        public int AccountCommentID { get; set; }
        public string CommentBody { get; set; }
        public DateTime CreateDate { get; set; }
    }

    public class StatusUpdate
    {
        public int StatusID { get; set; }
        public int AccountID { get; set; }
        public string Content { get; set; }
        public string Placed { get; set; }
        public DateTime CreateDate { get; set; }
        public int? LocationID { get; set; }
        public int? ServiceLocationTypeID { get; set; }
        public double? CoordX { get; set; }
        public double? CoordY { get; set; }
        public double? CoordZ { get; set; }
        public string AttachVideoUrl { get; set; }
        public string AttachContentUrl { get; set; }
    }

    public class CommentStatusUpdate
    {
        public int CommentID { get; set; }
        public int StatusID { get; set; }
        public int AccountCommentID { get; set; }
        public string CommentBody { get; set; }
        public DateTime CreateDate { get; set; }
    }
}
