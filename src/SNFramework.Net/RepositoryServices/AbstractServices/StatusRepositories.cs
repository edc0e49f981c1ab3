/*
 * Contracts for storing status updates and the likes and comments attached to them; all three key
 * their rows by status id, and the like and comment stores each offer DeleteByStatus so a status's
 * dependents can be cleared by id.
 */
using System.Collections.Generic;
using SNFramework.Net.SNFramework.DomainServices;

namespace SNFramework.Net.SNFramework.RepositoryServices.AbstractServices
{
    public interface IStatusUpdateRepository
    {
        List<StatusUpdate> getListByAccounts(IEnumerable<int> accountIDs);
        StatusUpdate getStatus(int statusID);
        void SaveStatus(StatusUpdate status);
        void DeleteStatus(int statusID);
    }

    public interface IStatusLikeRepository
    {
        List<Account> getListLiker(int statusID);
        void SaveLike(int statusID, int accountID);
        void DeleteByStatus(int statusID);
    }

    public interface ICommentStatusUpdateRepository
    {
        List<CommentStatusUpdate> getListComment(int statusID);
        void SaveComment(CommentStatusUpdate comment);
        /// <summary>
        /// The returned int lets the caller tell whether a comment was actually removed.
        /// </summary>
        int DeleteComment(int commentID, int accountCommentID);
        void DeleteByStatus(int statusID);
    }
}
