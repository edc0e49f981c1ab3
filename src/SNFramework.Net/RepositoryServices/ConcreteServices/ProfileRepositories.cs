/*
 * Handles profile rows and the data hung off them: job and diploma lookup tables, per-field
 * privacy flags, visibility level names and a counter table for avatar file names.
 * ProfileRepository also shapes profiles into map markers and falls back to ANONYMOUS_AVATAR
 * wherever a profile has no avatar. Profiles are found by AccountID or, through a join with
 * Accounts, by username. Updates and job or diploma lookups go by ProfileID.
 */
using System.Collections.Generic;
using SNFramework.Net.SNFramework.DomainServices;
using SNFramework.Net.SNFramework.DomainServices.InputModels;
using SNFramework.Net.SNFramework.RepositoryServices.AbstractServices;

namespace SNFramework.Net.SNFramework.RepositoryServices.ConcreteServices
{
    public class LevelOfExperienceTypeRepository : RepositoryBase, ILevelOfExperienceTypeRepository
    {
    }

    public class ProfileAttributeRepository : RepositoryBase, IProfileAttributeRepository
    {
    }

    public class ProfileRepository : RepositoryBase, IProfileRepository
    {
        /// <summary>
        /// Fallback image used both by getAvatar and inside the marker SQL.
        /// </summary>
        public const string ANONYMOUS_AVATAR = "/images/anonymous_avatar.gif";

        public Profile GetProfileByAccountUsername(string username)
        {
            // Null when the username is unknown or the account has no profile.
            return QueryFirst<Profile>("SELECT p.* FROM Profiles p JOIN Accounts a ON a.AccountID = p.AccountID WHERE a.Username = @username", new { username });
        }

        public Profile GetProfileByAccountID(int accountID)
        {
            return QueryFirst<Profile>("SELECT * FROM Profiles WHERE AccountID = @accountID", new { accountID });
        }

        public void SaveProfile(Profile profile)
        {
            // Overwrites every listed column by ProfileID, nulls included, so the profile passed
            // in must hold every value to keep; AccountID is left as it is.
            Execute("UPDATE Profiles SET Avatar = @Avatar, MyPlace = @MyPlace, Hobby = @Hobby, IMYH = @IMYH, IMSKYPE = @IMSKYPE, IMMSN = @IMMSN, "
                + "Singature = @Singature, StatusMarried = @StatusMarried, JobID = @JobID, DiplomaID = @DiplomaID, LocationID = @LocationID, "
                + "ServiceLocationTypeID = @ServiceLocationTypeID, CoordX = @CoordX, CoordY = @CoordY, CoordZ = @CoordZ WHERE ProfileID = @ProfileID", profile);
        }

        // These members as map markers at their profile positions.
        public List<MarkerInputModel> getListMemberMarker(IEnumerable<int> accountIDs)
        {
            // ID and AccountID both carry the account id, and Type is the literal LocationService
            // matches as its member filter. Title is LastName, a space and FirstName joined with
            // SQLite's ||, so a NULL name part makes the Title NULL. A NULL CoordZ becomes 0, and
            // profiles lacking CoordX or CoordY are skipped.
            return Query<MarkerInputModel>("SELECT p.AccountID AS ID, 'MemberLocation' AS Type, a.LastName || ' ' || a.FirstName AS Title, p.CoordX, p.CoordY, "
                + "IFNULL(p.CoordZ, 0) AS CoordZ, IFNULL(p.Avatar, @avatar) AS urlShowOnGrid, p.AccountID FROM Profiles p JOIN Accounts a ON a.AccountID = p.AccountID "
                + "WHERE p.AccountID IN @accountIDs AND p.CoordX IS NOT NULL AND p.CoordY IS NOT NULL", new { accountIDs, avatar = ANONYMOUS_AVATAR });
        }

        // The profile's avatar, else the anonymous one.
        public string getAvatar(int accountID)
        {
            Profile profile = GetProfileByAccountID(accountID);
            // Covers both a missing profile and a NULL Avatar; any other value, empty text
            // included, is returned as stored.
            return profile == null || profile.Avatar == null ? ANONYMOUS_AVATAR : profile.Avatar;
        }

        public string getJob(int profileID)
        {
            // Null when the profile has no JobID or it matches no Jobs row.
            return QueryFirst<string>("SELECT j.JobName FROM Jobs j JOIN Profiles p ON p.JobID = j.JobID WHERE p.ProfileID = @profileID", new { profileID });
        }

        public string getDiploma(int profileID)
        {
            return QueryFirst<string>("SELECT d.DiplomaName FROM Diplomas d JOIN Profiles p ON p.DiplomaID = d.DiplomaID WHERE p.ProfileID = @profileID", new { profileID });
        }

        public int CreateProfile(int accountID)
        {
            // Sets only AccountID and StatusMarried 0 and returns the new ProfileID; other columns
            // keep their table defaults.
            return Insert("INSERT INTO Profiles (AccountID, StatusMarried) VALUES (@accountID, 0)", new { accountID });
        }

        public List<Profile> GetPlacedProfilesOfOthers(int accountID)
        {
            // Both coordinates are non-null here, which lets FriendService read CoordX.Value and
            // CoordY.Value.
            return Query<Profile>("SELECT * FROM Profiles WHERE AccountID <> @accountID AND CoordX IS NOT NULL AND CoordY IS NOT NULL", new { accountID });
        }
    }

    public class JobRepository : RepositoryBase, IJobRepository
    {
        public List<Job> getListJob()
        {
            return Query<Job>("SELECT * FROM Jobs ORDER BY JobID");
        }
    }

    public class DiplomaRepository : RepositoryBase, IDiplomaRepository
    {
        public List<Diploma> getListDiploma()
        {
            return Query<Diploma>("SELECT * FROM Diplomas ORDER BY DiplomaID");
        }
    }

    public class AvatarFileNameRepository : RepositoryBase, IAvatarFileNameRepository
    {
        public void CreateItem()
        {
            Execute("INSERT INTO AvatarFileNames (CreateDate) VALUES (@now)", new { now = System.DateTime.Now });
        }

        public int GetMaxIndex()
        {
            // 0 when the table is empty; right after CreateItem this is that row's id unless
            // another insert came between.
            return QueryFirst<int>("SELECT IFNULL(MAX(AvatarFileNameID), 0) FROM AvatarFileNames");
        }
    }

    public class PrivacyFlagRepository : RepositoryBase, IPrivacyFlagRepository
    {
        public PrivacyFlag getPrivacyFlag(string fieldName, int profileID)
        {
            // Null when the field name is unknown or the profile has no flag for it.
            return QueryFirst<PrivacyFlag>("SELECT f.* FROM PrivacyFlags f JOIN PrivacyFlagTypes t ON t.PrivacyFlagTypeID = f.PrivacyFlagTypeID "
                + "WHERE t.FieldName = @fieldName AND f.ProfileID = @profileID", new { fieldName, profileID });
        }

        public void UpdatePrivacyFlag(int profileID, string fieldName, int visibilityLevelID)
        {
            // An unknown fieldName makes the subquery NULL, so no row matches and nothing changes.
            Execute("UPDATE PrivacyFlags SET VisibilityLevelID = @visibilityLevelID WHERE ProfileID = @profileID "
                + "AND PrivacyFlagTypeID = (SELECT PrivacyFlagTypeID FROM PrivacyFlagTypes WHERE FieldName = @fieldName)", new { profileID, fieldName, visibilityLevelID });
        }

        public List<PrivacyFlag> getListPrivacyFlag(int profileID)
        {
            return Query<PrivacyFlag>("SELECT * FROM PrivacyFlags WHERE ProfileID = @profileID", new { profileID });
        }

        // One flag per flag type, all at the given visibility level.
        public void CreatePrivacyFlags(int profileID, int visibilityLevelID)
        {
            // Only flag types present at call time get a row; a type added later has none for this
            // profile.
            Execute("INSERT INTO PrivacyFlags (ProfileID, PrivacyFlagTypeID, VisibilityLevelID) SELECT @profileID, PrivacyFlagTypeID, @visibilityLevelID "
                + "FROM PrivacyFlagTypes", new { profileID, visibilityLevelID });
        }
    }

    public class VisibilityLevelRepository : RepositoryBase, IVisibilityLevelRepository
    {
        public string getNameVisibleLevel(int visibilityLevelID)
        {
            return QueryFirst<string>("SELECT Name FROM VisibilityLevels WHERE VisibilityLevelID = @visibilityLevelID", new { visibilityLevelID });
        }
    }
}
