/*
 * SQL repositories for album entries and their dependent rows, built on the RepositoryBase
 * helpers. An AlbumFiles row owns Files, Likes and Comments rows that share its ID. The Files rows
 * are keyed by AlbumFileID and the Likes and Comments rows by AlbumID. Each class deletes only its
 * own table, so removing an entry completely takes DeleteAlbumFile plus each repository's
 * DeleteByAlbum. PhotoFileNameRepository stamps a row with the current local time and returns
 * Insert's int.
 */
using System;
using System.Collections.Generic;
using SNFramework.Net.SNFramework.DomainServices;
using SNFramework.Net.SNFramework.RepositoryServices.AbstractServices;

namespace SNFramework.Net.SNFramework.RepositoryServices.ConcreteServices
{
    public class PhotoFileNameRepository : RepositoryBase, IPhotoFileNameRepository
    {
        public int CreateItem()
        {
            // Each call adds a new row stamped with local time, not UTC, and returns the int that
            // Insert yields for it.
            return Insert("INSERT INTO PhotoFileNames (CreateDate) VALUES (@now)", new { now = DateTime.Now });
        }
    }

    public class AlbumFileRepository : RepositoryBase, IAlbumFileRepository
    {
        // The entries of these accounts of one kind (Note, Photo, Video, Audio), newest first.
        public List<AlbumFile> getListByAccounts(IEnumerable<int> accountIDs, MediaParameterTypes type)
        {
            // The list of account IDs is passed as one parameter for the IN clause. The enum is
            // cast to its integer value, so Photo and Image select the same rows (2), and Unknown
            // selects rows stored as 0.
            return Query<AlbumFile>("SELECT * FROM AlbumFiles WHERE AccountID IN @accountIDs AND MediaType = @type ORDER BY AlbumFileID DESC",
                new { accountIDs, type = (int)type });
        }

        public AlbumFile getAlbumFile(int albumFileID)
        {
            return QueryFirst<AlbumFile>("SELECT * FROM AlbumFiles WHERE AlbumFileID = @albumFileID", new { albumFileID });
        }

        public int SaveAlbumFile(AlbumFile albumFile)
        {
            // View is always inserted as 0, whatever albumFile.View holds. The new ID is only
            // returned, not written back into albumFile, unlike AccountRepository.SaveAccount.
            return Insert("INSERT INTO AlbumFiles (AccountID, MediaType, Title, Content, Thumbnail, CreateDate, View, LocationID, ServiceLocationTypeID, "
                + "CoordX, CoordY, CoordZ, PlaceName) VALUES (@AccountID, @MediaType, @Title, @Content, @Thumbnail, @CreateDate, 0, @LocationID, "
                + "@ServiceLocationTypeID, @CoordX, @CoordY, @CoordZ, @PlaceName)", albumFile);
        }

        public void UpdateAlbumFile(AlbumFile albumFile)
        {
            // Leaves AccountID, MediaType, CreateDate and View unchanged, so ownership, media kind
            // and view count cannot be changed through this method.
            Execute("UPDATE AlbumFiles SET Title = @Title, Content = @Content, Thumbnail = @Thumbnail, LocationID = @LocationID, "
                + "ServiceLocationTypeID = @ServiceLocationTypeID, CoordX = @CoordX, CoordY = @CoordY, CoordZ = @CoordZ, PlaceName = @PlaceName "
                + "WHERE AlbumFileID = @AlbumFileID", albumFile);
        }

        public void IncreaseView(int albumFileID)
        {
            // The increment happens inside a single SQL statement, so no earlier read of View is
            // involved.
            Execute("UPDATE AlbumFiles SET View = View + 1 WHERE AlbumFileID = @albumFileID", new { albumFileID });
        }

        public void DeleteAlbumFile(int albumFileID)
        {
            // Removes only the entry's row. Its Files, Likes and Comments rows remain until the
            // DeleteByAlbum method of each of those repositories is called.
            Execute("DELETE FROM AlbumFiles WHERE AlbumFileID = @albumFileID", new { albumFileID });
        }
    }

    public class FileRepository : RepositoryBase, IFileRepository
    {
        public List<string> getListFileName(int albumFileID)
        {
            // Ordering by FileID returns file names in the order SaveFile stored them.
            return Query<string>("SELECT FileName FROM Files WHERE AlbumFileID = @albumFileID ORDER BY FileID", new { albumFileID });
        }

        public void SaveFile(int albumFileID, string fileName)
        {
            // Each call adds a row, so saving the same name twice lists it twice.
            Execute("INSERT INTO Files (AlbumFileID, FileName) VALUES (@albumFileID, @fileName)", new { albumFileID, fileName });
        }

        public void DeleteByAlbum(int albumFileID)
        {
            Execute("DELETE FROM Files WHERE AlbumFileID = @albumFileID", new { albumFileID });
        }
    }

    public class LikeRepository : RepositoryBase, ILikeRepository
    {
        public List<int> getListAccountID(int albumID)
        {
            // One ID per like row, so duplicate rows give duplicate IDs.
            return Query<int>("SELECT AccountID FROM Likes WHERE AlbumID = @albumID", new { albumID });
        }

        public void SaveLike(int albumID, int accountID)
        {
            // The statement does not check for an existing like by the same account.
            Execute("INSERT INTO Likes (AlbumID, AccountID) VALUES (@albumID, @accountID)", new { albumID, accountID });
        }

        public void DeleteByAlbum(int albumID)
        {
            Execute("DELETE FROM Likes WHERE AlbumID = @albumID", new { albumID });
        }
    }

    public class CommentRepository : RepositoryBase, ICommentRepository
    {
        // Oldest first.
        public List<Comment> getListComment(int albumID)
        {
            return Query<Comment>("SELECT * FROM Comments WHERE AlbumID = @albumID ORDER BY CommentID", new { albumID });
        }

        public void SaveComment(Comment comment)
        {
            // CreateDate comes from the caller, not from the database clock.
            Execute("INSERT INTO Comments (AlbumID, AccountCommentID, CommentBody, CreateDate) VALUES (@AlbumID, @AccountCommentID, @CommentBody, @CreateDate)", comment);
        }

        public void DeleteByAlbum(int albumID)
        {
            // Removes every comment on the entry; used together with
            // AlbumFileRepository.DeleteAlbumFile.
            Execute("DELETE FROM Comments WHERE AlbumID = @albumID", new { albumID });
        }
    }
}
