/*
 * Input and view models exchanged with the user interface. Dates are strings rather than DateTime,
 * and several location-bearing models carry a MethodLocation string with an ID and type.
 * Coordinate names are not consistent: most models use CoordX/CoordY/CoordZ, ProfileInputModel has
 * CoorZ, and NoteInputModel and MediaInputModel use XCoord/YCoord/ZCoord. Any mapping to or from
 * the entities must pair these names by hand. Unlike the entities, the coordinate fields here are
 * non-nullable, so an absent position shows up as 0.
 */
using System;

namespace SNFramework.Net.SNFramework.DomainServices.InputModels
{
    public class PersonInputModel
    {
        public string Email { get; set; }
        public string Password { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        /// <summary>
        /// The only typed date among the models; the others carry dates as strings.
        /// </summary>
        public DateTime? BirthDate { get; set; }
    }

    public class ProfileInputModel
    {
        public string IMMSN { get; set; }
        public string IMYH { get; set; }
        public string IMSKYPE { get; set; }
        public string Singature { get; set; }
        public string Hobby { get; set; }
        /// <summary>
        /// Job, diploma and marriage status arrive as strings, while Profile stores JobID,
        /// DiplomaID and a nullable bool.
        /// </summary>
        public string CurrentJob { get; set; }
        public string StatusMarried { get; set; }
        public string Diploma { get; set; }
        public string MyPlace { get; set; }
        public double CoordX { get; set; }
        public double CoordY { get; set; }
        /// <summary>
        /// Spelled CoorZ, unlike the CoordZ used elsewhere.
        /// </summary>
        public double CoorZ { get; set; }
        /// <summary>
        /// Location ID and type chosen for the profile; their meaning depends on MethodLocation.
        /// </summary>
        public int IDLocation { get; set; }
        public int TypeLocation { get; set; }
        public string MethodLocation { get; set; }
    }

    public class PrivacyInputModel
    {
        /// <summary>
        /// Names a profile field; this matches the fieldName parameter of
        /// IPrivacyFlagRepository.getPrivacyFlag and UpdatePrivacyFlag.
        /// </summary>
        public string FieldName { get; set; }
        /// <summary>
        /// Visibility level to apply to that field; IVisibilityLevelRepository.getNameVisibleLevel
        /// turns such an ID into its name.
        /// </summary>
        public int VisibilityLevelID { get; set; }
    }

    public class LocationInputModel
    {
        public int AccountID { get; set; }
        public double CoordX { get; set; }
        public double CoordY { get; set; }
        public double CoordZ { get; set; }
        /// <summary>
        /// String date, whereas the UserLocation entity has a DateTime CreateDate.
        /// </summary>
        public string CreateDate { get; set; }
        public string Descripttion { get; set; }
        public string ExtendUrlService { get; set; }
        public bool Hidden { get; set; }
        public int LocationID { get; set; }
        public string MethodLocation { get; set; }
        public string NameLocation { get; set; }
        public int TypeLocationID { get; set; }
    }

    /// <summary>
    /// Return type of IMACAccessPointLocationRepository.getLocationByMAC, mirroring
    /// MACAccessPointLocation without its own ID.
    /// </summary>
    public class MACAccessPointLocationInputModel
    {
        public string MACAddress { get; set; }
        public int LocationID { get; set; }
        public string NameLocation { get; set; }
        public double CoordX { get; set; }
        public double CoordY { get; set; }
        public double CoordZ { get; set; }
    }

    /// <summary>
    /// Return type of IProfileRepository.getListMemberMarker: one map marker for each account.
    /// </summary>
    public class MarkerInputModel
    {
        public int ID { get; set; }
        /// <summary>
        /// Free-form marker kind as a string.
        /// </summary>
        public string Type { get; set; }
        public string Title { get; set; }
        public double CoordX { get; set; }
        public double CoordY { get; set; }
        public double CoordZ { get; set; }
        /// <summary>
        /// Address of the item to show; the lower-case prefix of urlShowOnGrid recurs in several
        /// models here.
        /// </summary>
        public string urlShowOnGrid { get; set; }
        public int AccountID { get; set; }
    }

    public class SearchItemInputModel
    {
        public double CoordX { get; set; }
        public double CoordY { get; set; }
        public double CoordZ { get; set; }
        public string NameLocation { get; set; }
    }

    /// <summary>
    /// One friend row for display, with name and birth date as preformatted strings.
    /// </summary>
    public class FriendInputModel
    {
        public int AccountID { get; set; }
        public string urlShowOnGrid { get; set; }
        public string FullName { get; set; }
        public string Email { get; set; }
        public string BirthDate { get; set; }
    }

    /// <summary>
    /// One member row, with flags for an existing friendship and an invitation.
    /// </summary>
    public class MemberInputModel
    {
        public int AccountID { get; set; }
        public string urlShowOnGrid { get; set; }
        public string FullName { get; set; }
        public string BirthDate { get; set; }
        public bool IsFriend { get; set; }
        public bool IsInvitation { get; set; }
    }

    /// <summary>
    /// A pending invitation, keyed by GUID because the invitee may not have an account yet.
    /// </summary>
    public class FriendInvitationObjectInputModel
    {
        public string GUID { get; set; }
        public string urlShowOnGrid { get; set; }
        public string FullName { get; set; }
        public string BirthDate { get; set; }
        public string Email { get; set; }
    }

    /// <summary>
    /// One message for display; TO and ReplyTo are strings, while the Message entity itself stores
    /// only the sender's ID.
    /// </summary>
    public class MessageInputModel
    {
        public int MessageID { get; set; }
        public string TO { get; set; }
        public string Subject { get; set; }
        public string Body { get; set; }
        public int SentByAccountID { get; set; }
        public string CreateDate { get; set; }
        public string FullNameSent { get; set; }
        public string FullNameRecived { get; set; }
        public string ReplyTo { get; set; }
    }

    public class NotificationInputModel
    {
        public int NotificationID { get; set; }
        public string Message { get; set; }
        public string CreateDate { get; set; }
        public string ExtTagID { get; set; }
        public bool IsRead { get; set; }
        public bool IsFriend { get; set; }
        public string ObjectType { get; set; }
    }

    /// <summary>
    /// The note and media models carry position as XCoord/YCoord/ZCoord plus PlaceNote or
    /// PlaceAlbum, while AlbumFile uses CoordX/CoordY/CoordZ and PlaceName.
    /// </summary>
    public class NoteInputModel
    {
        public int IDNote { get; set; }
        public string Title { get; set; }
        public string Content { get; set; }
        public string Thumbnail { get; set; }
        public string MethodLocation { get; set; }
        public int IDLocation { get; set; }
        public int ServiceLocationTypeID { get; set; }
        public int TypeLocation { get; set; }
        public double XCoord { get; set; }
        public double YCoord { get; set; }
        public double ZCoord { get; set; }
        public string PlaceNote { get; set; }
    }

    public class MediaInputModel
    {
        public int IDAlbum { get; set; }
        public string Title { get; set; }
        public string Content { get; set; }
        public string Thumbnail { get; set; }
        /// <summary>
        /// A string, whereas AlbumFile.MediaType is the integer value of a MediaParameterTypes
        /// member.
        /// </summary>
        public string MediaType { get; set; }
        /// <summary>
        /// All of the item's file names packed into one string.
        /// </summary>
        public string ListFile { get; set; }
        public string MethodLocation { get; set; }
        public int IDLocation { get; set; }
        public int ServiceLocationTypeID { get; set; }
        public int TypeLocation { get; set; }
        public double XCoord { get; set; }
        public double YCoord { get; set; }
        public double ZCoord { get; set; }
        public string PlaceAlbum { get; set; }
        public string CreateDate { get; set; }
        public string UserPost { get; set; }
        public int UserPostID { get; set; }
        /// <summary>
        /// Comment, Vote, View and Rate are counts.
        /// </summary>
        public int Comment { get; set; }
        public int Vote { get; set; }
        public int View { get; set; }
        public int Rate { get; set; }
        public bool isPermitLike { get; set; }
        public bool isComment { get; set; }
        public bool IsAlreadyLike { get; set; }
    }

    /// <summary>
    /// A short list entry for an album file: ID, address, title and date.
    /// </summary>
    public class AlbumFileInputModel
    {
        public int AlbumFileID { get; set; }
        public string urlShowOnGrid { get; set; }
        public string Title { get; set; }
        public string CreateDate { get; set; }
    }

    public class CommentInputModel
    {
        public int CommentID { get; set; }
        public int AccountCommentID { get; set; }
        public int AlbumID { get; set; }
        public string urlShowOnGrid { get; set; }
        public string CommentBody { get; set; }
        public string CreateDate { get; set; }
        public string FullName { get; set; }
    }

    /// <summary>
    /// A status update for display: summary text, owner and like state, attachments and position.
    /// </summary>
    public class StatusInputModel
    {
        public int StatusID { get; set; }
        public int AccountID { get; set; }
        public string urlAvatar { get; set; }
        public string SummaryContentStatus { get; set; }
        public string Placed { get; set; }
        /// <summary>
        /// Members who liked the status, carried as a single string.
        /// </summary>
        public string listMemberLike { get; set; }
        public string CreateDate { get; set; }
        public bool IsOwner { get; set; }
        public bool IsAlreadyLike { get; set; }
        public string AttachVideoUrl { get; set; }
        public string AttachContentUrl { get; set; }
        public double CoordX { get; set; }
        public double CoordY { get; set; }
        public double CoordZ { get; set; }
        public int LocationID { get; set; }
        public int ServiceLocationTypeID { get; set; }
        public int TypeLocation { get; set; }
        public string MethodLocation { get; set; }
    }

    public class CommentStatusInputModel
    {
        public int CommentID { get; set; }
        public int StatusID { get; set; }
        public int AccountCommentID { get; set; }
        public string urlAvatar { get; set; }
        public string CommentBody { get; set; }
        public string CreateDate { get; set; }
        public bool IsOwner { get; set; }
    }
}
