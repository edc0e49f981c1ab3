/*
 * Flattened view objects that join data from several entities into the fields one screen needs.
 * Dates, birthdays and several profile values are held as preformatted strings rather than typed
 * values. RouterServiceLocationObject is the common shape that the system-, user- and MAC-location
 * repositories all return from getLocation.
 */
namespace SNFramework.Net.SNFramework.DomainServices.ExtendObject
{
    public class AttributeItemOfProfile
    {
        /// <summary>
        /// Whether the viewer is a friend of the profile's owner.
        /// </summary>
        public bool isFriend { get; set; }
        public string Avatar { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Birthday { get; set; }
        public string Email { get; set; }
        public string StatusMarried { get; set; }
        public string MyPlace { get; set; }
        public string CurrentJob { get; set; }
        public string Diploma { get; set; }
        public string Hobby { get; set; }
        public string IMYH { get; set; }
        public string IMSKYPE { get; set; }
        /// <summary>
        /// Spelled IMMNS here, while Profile and ProfileInputModel use IMMSN.
        /// </summary>
        public string IMMNS { get; set; }
        /// <summary>
        /// Non-nullable, unlike Profile's coordinates, so an unplaced profile has to be given some
        /// value here.
        /// </summary>
        public double CoordX { get; set; }
        public double CoordY { get; set; }
        public double CoordZ { get; set; }
    }

    public class ExtNoteModel
    {
        public int IDNote { get; set; }
        public string Title { get; set; }
        public string Content { get; set; }
        public string CreateDate { get; set; }
        public string PlaceNote { get; set; }
        public int View { get; set; }
        public string Author { get; set; }
        public int AuthorID { get; set; }
        /// <summary>
        /// Count of comments, not comment text.
        /// </summary>
        public int Comment { get; set; }
        public int Votes { get; set; }
        public int Rate { get; set; }
        public bool isPermitLike { get; set; }
        public bool isComment { get; set; }
        public bool IsAlreadyLike { get; set; }
    }

    public class RouterServiceLocationObject
    {
        public int LocationID { get; set; }
        /// <summary>
        /// Tells which location source the LocationID belongs to, since the same object comes from
        /// three repositories.
        /// </summary>
        public int ServiceLocationTypeID { get; set; }
        public double CoordX { get; set; }
        public double CoordY { get; set; }
        public double CoordZ { get; set; }
        public string PlaceName { get; set; }
    }

    public class MessageItem
    {
        public int MessageID { get; set; }
        public string To { get; set; }
        public string From { get; set; }
        public string Subject { get; set; }
        public string Date { get; set; }
    }
}
