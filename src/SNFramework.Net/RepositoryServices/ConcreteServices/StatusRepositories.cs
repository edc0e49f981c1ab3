/*
 * Dapper implementations of the three status stores on RepositoryBase, so every method opens and
 * closes its own connection through Query, QueryFirst or Execute. SQL parameters come either from
 * anonymous objects or from the domain object itself, whose property names must match the @-names
 * in the statement. The three tables are linked only by StatusID, and DeleteStatus removes just
 * the StatusUpdates row, so a caller deleting a status must also call both DeleteByStatus methods.
 * No transaction spans those separate calls.
 */
using System.Collections.Generic;
using SNFramework.Net.SNFramework.DomainServices;
using SNFramework.Net.SNFramework.RepositoryServices.AbstractServices;

namespace SNFramework.Net.SNFramework.RepositoryServices.ConcreteServices
{
    public class StatusUpdateRepository : RepositoryBase, IStatusUpdateRepository
    {
        // Newest first.
        public List<StatusUpdate> getListByAccounts(IEnumerable<int> accountIDs)
        {
            // Dapper expands "IN @accountIDs" into one parameter per id, so ids 3 and 7 become two
            // parameters; an empty sequence matches no rows. The order follows StatusID, so it is
            // newest first only as far as ids grow with each insert.
            return Query<StatusUpdate>("SELECT * FROM StatusUpdates WHERE AccountID IN @accountIDs ORDER BY StatusID DESC", new { accountIDs });
        }

        public StatusUpdate getStatus(int statusID)
        {
            // QueryFirst gives the type's default, null for this class, when no status has that
            // id.
            return QueryFirst<StatusUpdate>("SELECT * FROM StatusUpdates WHERE StatusID = @statusID", new { statusID });
        }

        public void SaveStatus(StatusUpdate status)
        {
            // StatusID is not in the column list, so the database assigns it; Execute returns only
            // a row count, so status.StatusID is not filled in afterwards, unlike
            // RepositoryBase.Insert.
            Execute("INSERT INTO StatusUpdates (AccountID, Content, Placed, CreateDate, LocationID, ServiceLocationTypeID, CoordX, CoordY, CoordZ, "
                + "AttachVideoUrl, AttachContentUrl) VALUES (@AccountID, @Content, @Placed, @CreateDate, @LocationID, @ServiceLocationTypeID, "
                + "@CoordX, @CoordY, @CoordZ, @AttachVideoUrl, @AttachContentUrl)", status);
        }

        public void DeleteStatus(int statusID)
        {
            Execute("DELETE FROM StatusUpdates WHERE StatusID = @statusID", new { statusID });
        }
    }

    public class StatusLikeRepository : RepositoryBase, IStatusLikeRepository
    {
        public List<Account> getListLiker(int statusID)
        {
            // One Account comes back per like row, in the order the likes were saved (StatusLikeID
            // ascending); a status with no likes gives an empty list.
            return Query<Account>("SELECT a.* FROM Accounts a JOIN StatusLikes l ON l.AccountID = a.AccountID WHERE l.StatusID = @statusID "
                + "ORDER BY l.StatusLikeID", new { statusID });
        }

        public void SaveLike(int statusID, int accountID)
        {
            // No check for an existing like of the same account is made here.
            Execute("INSERT INTO StatusLikes (StatusID, AccountID) VALUES (@statusID, @accountID)", new { statusID, accountID });
        }

        public void DeleteByStatus(int statusID)
        {
            Execute("DELETE FROM StatusLikes WHERE StatusID = @statusID", new { statusID });
        }
    }

    public class CommentStatusUpdateRepository : RepositoryBase, ICommentStatusUpdateRepository
    {
        public List<CommentStatusUpdate> getListComment(int statusID)
        {
            // Comments come oldest first, by CommentID.
            return Query<CommentStatusUpdate>("SELECT * FROM CommentStatusUpdates WHERE StatusID = @statusID ORDER BY CommentID", new { statusID });
        }

        public void SaveComment(CommentStatusUpdate comment)
        {
            // CommentID is left to the database; the object's property names bind to the
            // @-parameters.
            Execute("INSERT INTO CommentStatusUpdates (StatusID, AccountCommentID, CommentBody, CreateDate) "
                + "VALUES (@StatusID, @AccountCommentID, @CommentBody, @CreateDate)", comment);
        }

        // The comment goes only when it is the given account's; the count of rows deleted.
        public int DeleteComment(int commentID, int accountCommentID)
        {
            // With the right comment id but another account the WHERE matches nothing and the
            // result is 0, so nothing is deleted.
            return Execute("DELETE FROM CommentStatusUpdates WHERE CommentID = @commentID AND AccountCommentID = @accountCommentID", new { commentID, accountCommentID });
        }

        public void DeleteByStatus(int statusID)
        {
            Execute("DELETE FROM CommentStatusUpdates WHERE StatusID = @statusID", new { statusID });
        }
    }
}
