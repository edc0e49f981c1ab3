/*
 * Handles status posts: building a member's feed, posting, deleting, commenting, liking, and
 * turning stored StatusUpdate rows into StatusInputModel view models. A feed is read from the
 * status repository for a set of account IDs, and each row goes through ToModel, which makes one
 * liker query and one avatar lookup per status. Comments and likes notify the status owner through
 * the inherited Notify; the friend and profile repositories also come from the base class.
 * Deleting a status removes its comments and likes before the status row itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SNFramework.Net.SNFramework.Core.AbstractServices;
using SNFramework.Net.SNFramework.Core.ConcreteServices;
using SNFramework.Net.SNFramework.DomainServices;
using SNFramework.Net.SNFramework.DomainServices.InputModels;
using SNFramework.Net.SNFramework.RepositoryServices.AbstractServices;
using SNFramework.Net.SNFramework.Services.AbstractServices;

namespace SNFramework.Net.SNFramework.Services.ConcreteServices
{
    public class StatusService : SocialServiceBase, IStatusService
    {
        private readonly IStatusUpdateRepository statusUpdateRepository;
        private readonly IStatusLikeRepository statusLikeRepository;
        private readonly ICommentStatusUpdateRepository commentStatusUpdateRepository;
        private readonly IAlgorithmGroupingPosition algorithmGroupingPosition;

        public StatusService(IAccountRepository _accountRepository, IProfileRepository _profileRepository, IFriendRepository _friendRepository,
            IAlertService _alertService, IStatusUpdateRepository _statusUpdateRepository, IStatusLikeRepository _statusLikeRepository,
            ICommentStatusUpdateRepository _commentStatusUpdateRepository, IAlgorithmGroupingPosition _algorithmGroupingPosition)
            : base(_accountRepository, _profileRepository, _friendRepository, _alertService)
        {
            statusUpdateRepository = _statusUpdateRepository;
            statusLikeRepository = _statusLikeRepository;
            commentStatusUpdateRepository = _commentStatusUpdateRepository;
            algorithmGroupingPosition = _algorithmGroupingPosition;
        }

        // The member's and the member's friends' statuses, newest first, as the viewer sees them.
        public List<StatusInputModel> GetListItemShowOnStatusPanel(int memberID, Account viewer)
        {
            // The member's own ID is added to the friend IDs so that their own statuses are in the
            // feed as well.
            List<int> accountIDs = friendRepository.GetFriendIDs(memberID);
            accountIDs.Add(memberID);
            // viewer.AccountID is read for each status, so a null viewer throws as soon as there
            // is at least one status; with none it returns an empty list.
            return statusUpdateRepository.getListByAccounts(accountIDs).Select(s => ToModel(s, viewer.AccountID)).ToList();
        }

        public List<StatusInputModel> GetListStatusAtPosition(int accountID, Account account, double coordX, double coordY, double coordZ)
        {
            // The whole feed is built first and filtered afterwards, so every status still costs
            // its liker and avatar lookups. Only X and Y are compared, and a status stored without
            // coordinates reaches IsNear as 0, 0.
            return GetListItemShowOnStatusPanel(accountID, account).Where(s => algorithmGroupingPosition.IsNear(coordX, coordY, s.CoordX, s.CoordY)).ToList();
        }

        public void SaveItem(StatusInputModel model)
        {
            // CreateDate is the server's local time at the moment of saving, and the model's
            // SummaryContentStatus becomes the stored Content.
            statusUpdateRepository.SaveStatus(new StatusUpdate { AccountID = model.AccountID, Content = model.SummaryContentStatus, Placed = model.Placed,
                CreateDate = DateTime.Now, LocationID = model.LocationID, ServiceLocationTypeID = model.ServiceLocationTypeID, CoordX = model.CoordX,
                CoordY = model.CoordY, CoordZ = model.CoordZ, AttachVideoUrl = model.AttachVideoUrl, AttachContentUrl = model.AttachContentUrl });
        }

        // Only the poster deletes a status.
        public void DeleteSatus(int statusID, int accountID)
        {
            // Ownership is checked against the stored row before anything is removed, so a refused
            // call leaves the comments and likes in place.
            if (statusUpdateRepository.getStatus(statusID).AccountID != accountID)
            {
                throw new UnauthorizedAccessException("You can delete only your own status!");
            }
            // The comments and likes that point at the status are removed before the status
            // itself.
            commentStatusUpdateRepository.DeleteByStatus(statusID);
            statusLikeRepository.DeleteByStatus(statusID);
            statusUpdateRepository.DeleteStatus(statusID);
        }

        public void CommentOnStatus(CommentStatusInputModel model)
        {
            commentStatusUpdateRepository.SaveComment(new CommentStatusUpdate { StatusID = model.StatusID, AccountCommentID = model.AccountCommentID,
                CommentBody = model.CommentBody, CreateDate = DateTime.Now });
            // The status is read again after the comment is saved to find its owner, who is
            // notified on behalf of the commenter.
            Notify(statusUpdateRepository.getStatus(model.StatusID).AccountID, model.AccountCommentID, "commented on", "Status", model.StatusID);
        }

        public List<CommentStatusInputModel> GetListCommentStatus(int statusID, Account viewer)
        {
            // Each comment costs its own avatar lookup. IsOwner marks the comments the viewer
            // wrote, and dates are formatted with Configuration.DATE_FORMAT.
            return commentStatusUpdateRepository.getListComment(statusID).Select(c => new CommentStatusInputModel { CommentID = c.CommentID,
                StatusID = c.StatusID, AccountCommentID = c.AccountCommentID, urlAvatar = profileRepository.getAvatar(c.AccountCommentID),
                CommentBody = c.CommentBody, CreateDate = c.CreateDate.ToString(Configuration.DATE_FORMAT), IsOwner = c.AccountCommentID == viewer.AccountID }).ToList();
        }

        // Only the commenter deletes a comment.
        public void DeleteComment(int commentID, int accountID)
        {
            // A result of 0 is taken to mean nothing was deleted, so a comment owned by someone
            // else and a comment that doesn't exist raise the same exception.
            if (commentStatusUpdateRepository.DeleteComment(commentID, accountID) == 0)
            {
                throw new UnauthorizedAccessException("You can delete only your own comment!");
            }
        }

        public void LikeOnStatus(int statusID, int accountID)
        {
            // A second like from the same account finds that account among the likers, so it
            // neither saves nor notifies.
            if (!statusLikeRepository.getListLiker(statusID).Any(a => a.AccountID == accountID))
            {
                statusLikeRepository.SaveLike(statusID, accountID);
                Notify(statusUpdateRepository.getStatus(statusID).AccountID, accountID, "likes", "Status", statusID);
            }
        }

        public StatusInputModel GetLastestStatus(int accountID)
        {
            // The first row for this one account is taken as the latest; when there is none, an
            // empty model is returned rather than null.
            StatusUpdate newest = statusUpdateRepository.getListByAccounts(new[] { accountID }).FirstOrDefault();
            // The account itself is passed as the viewer, so IsOwner is true, and IsAlreadyLike
            // tells whether the account liked its own post.
            return newest == null ? new StatusInputModel() : ToModel(newest, accountID);
        }

        private StatusInputModel ToModel(StatusUpdate status, int viewerID)
        {
            // The likers are read once and used both for the names, joined with ", ", and for
            // IsAlreadyLike.
            List<Account> likers = statusLikeRepository.getListLiker(status.StatusID);
            // Null coordinates become 0, so a status saved without a position reads as if it were
            // placed at 0, 0.
            return new StatusInputModel { StatusID = status.StatusID, AccountID = status.AccountID, urlAvatar = profileRepository.getAvatar(status.AccountID),
                SummaryContentStatus = status.Content, Placed = status.Placed, listMemberLike = string.Join(", ", likers.Select(FriendService.FullName)),
                CreateDate = status.CreateDate.ToString(Configuration.DATE_FORMAT), IsOwner = status.AccountID == viewerID,
                IsAlreadyLike = likers.Any(a => a.AccountID == viewerID), AttachVideoUrl = status.AttachVideoUrl, AttachContentUrl = status.AttachContentUrl,
                CoordX = status.CoordX ?? 0, CoordY = status.CoordY ?? 0, CoordZ = status.CoordZ ?? 0 };
        }
    }
}
