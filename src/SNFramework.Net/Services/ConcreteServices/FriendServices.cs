/*
 * Turns friendship, invitation and profile data into the view models the friend pages show.
 * FriendService lists friends and friends of friends, and finds nearby members with their friend
 * and invitation state. It accepts an invitation by GUID by storing the friendship, closing the
 * invitation and notifying the inviter. FriendInvitationService saves one invitation per address,
 * emails it, and lists invitations waiting for an account's address. Both fetch each account and
 * avatar by separate calls, one per listed id, and share FullName and Date for display.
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
    public class FriendService : IFriendService
    {
        private readonly IFriendRepository friendRepository;
        private readonly IFriendInvitationRepository friendInvitationRepository;
        private readonly IAccountRepository accountRepository;
        private readonly IProfileRepository profileRepository;
        private readonly IAlertService alertService;
        private readonly IAlgorithmGroupingPosition algorithmGroupingPosition;

        public FriendService(IFriendRepository _friendRepository, IFriendInvitationRepository _friendInvitationRepository, IAccountRepository _accountRepository,
            IProfileRepository _profileRepository, IAlertService _alertService, IAlgorithmGroupingPosition _algorithmGroupingPosition)
        {
            friendRepository = _friendRepository;
            friendInvitationRepository = _friendInvitationRepository;
            accountRepository = _accountRepository;
            profileRepository = _profileRepository;
            alertService = _alertService;
            algorithmGroupingPosition = _algorithmGroupingPosition;
        }

        /// <summary>
        /// Last name first, the same order the member marker SQL uses.
        /// </summary>
        internal static string FullName(Account account)
        {
            return account.LastName + " " + account.FirstName;
        }

        internal static string Date(DateTime? date)
        {
            // Empty text for a missing date, else formatted with Configuration.DATE_FORMAT.
            return date.HasValue ? date.Value.ToString(Configuration.DATE_FORMAT) : "";
        }

        public bool IsFriend(Account account, Account friend)
        {
            // False for a null account on either side, without touching the database.
            return account != null && friend != null && friendRepository.IsFriend(account.AccountID, friend.AccountID);
        }

        public List<FriendInputModel> GetFriendsAccountsByUsername(string username)
        {
            return ToFriends(friendRepository.GetFriendIDs(accountRepository.GetAccountByUsername(username).AccountID));
        }

        public List<FriendInputModel> GetListFriendOfMyFriend(string username)
        {
            int me = accountRepository.GetAccountByUsername(username).AccountID;
            List<int> friends = friendRepository.GetFriendIDs(me);
            // Friends of friends minus me and my friends. With me 1 and friends 2 and 3, where 2
            // knows 1, 3, 4 and 3 knows 1, 4, 5, SelectMany gives 1, 3, 4, 1, 4, 5. Distinct gives
            // 1, 3, 4, 5, and the filter leaves 4 and 5.
            return ToFriends(friends.SelectMany(friendRepository.GetFriendIDs).Distinct().Where(id => id != me && !friends.Contains(id)));
        }

        public List<MemberInputModel> GetListMemberAtPosition(double coordX, double coordY, double coordZ, Account account)
        {
            // Other members' placed profiles near the point by IsNear on X and Y, each then loaded
            // as an account with its avatar, friendship and pending invitation state, so every
            // listed member costs several queries.
            return profileRepository.GetPlacedProfilesOfOthers(account.AccountID)
                .Where(p => algorithmGroupingPosition.IsNear(coordX, coordY, p.CoordX.Value, p.CoordY.Value))
                .Select(p => accountRepository.GetAccountByID(p.AccountID))
                .Select(m => new MemberInputModel { AccountID = m.AccountID, urlShowOnGrid = profileRepository.getAvatar(m.AccountID), FullName = FullName(m),
                    BirthDate = Date(m.BirthDate), IsFriend = friendRepository.IsFriend(account.AccountID, m.AccountID),
                    IsInvitation = friendInvitationRepository.IsPendingInvitationBetween(account, m) }).ToList();
        }

        public void CreateFriendFromFriendInvitation(Guid code, Account account)
        {
            // Guid.ToString gives the same form createInvitation stored with
            // Guid.NewGuid().ToString().
            FriendInvitation invitation = friendInvitationRepository.GetPendingInvitationByGUID(code.ToString());
            if (invitation == null)
            {
                // Also reached when the invitation was already accepted, since only pending rows
                // are looked up.
                throw new Exception("There is no pending invitation " + code);
            }
            // The inviter goes first in the friendship row; the invitation is closed only after
            // the friend row is saved, and then the inviter is notified.
            friendRepository.SaveFriend(invitation.AccountID, account.AccountID);
            friendInvitationRepository.AcceptInvitation(invitation.InvitationID, account.AccountID);
            alertService.AddNotification(invitation.AccountID, FullName(account) + " accepted your friend invitation", "Friend", account.AccountID, true);
        }

        private List<FriendInputModel> ToFriends(IEnumerable<int> accountIDs)
        {
            // Keeps the order of the ids given.
            return accountIDs.Select(id => accountRepository.GetAccountByID(id)).Select(a => new FriendInputModel { AccountID = a.AccountID,
                urlShowOnGrid = profileRepository.getAvatar(a.AccountID), FullName = FullName(a), Email = a.Email, BirthDate = Date(a.BirthDate) }).ToList();
        }
    }

    public class FriendInvitationService : IFriendInvitationService
    {
        private readonly IFriendInvitationRepository friendInvitationRepository;
        private readonly IAccountRepository accountRepository;
        private readonly IProfileRepository profileRepository;
        private readonly IEmailService emailService;

        public FriendInvitationService(IFriendInvitationRepository _friendInvitationRepository, IAccountRepository _accountRepository,
            IProfileRepository _profileRepository, IEmailService _emailService)
        {
            friendInvitationRepository = _friendInvitationRepository;
            accountRepository = _accountRepository;
            profileRepository = _profileRepository;
            emailService = _emailService;
        }

        public void createInvitation(string username, string[] emails, string message)
        {
            Account sender = accountRepository.GetAccountByUsername(username);
            // Addresses are trimmed and blanks skipped; each remaining one gets its own invitation
            // row with a fresh GUID and its own email.
            foreach (string email in emails.Select(e => e.Trim()).Where(e => e.Length > 0))
            {
                friendInvitationRepository.SaveFriendInvitation(new FriendInvitation { AccountID = sender.AccountID, Email = email,
                    GUID = Guid.NewGuid().ToString(), Message = message, CreateDate = DateTime.Now });
                // The mail carries no GUID: the invitee accepts by logging in with this address,
                // which getListFriendInvitationRequest matches.
                emailService.SendIndividualEmailsPerRecipient(new[] { email }, FriendService.FullName(sender) + " invites you to be friends on " + Configuration.SITENAME,
                    message + "\n\nLog in (or register) with this address at " + Configuration.DOMAIN_NAME + "/Invitation/Index to accept.");
            }
        }

        public List<FriendInvitationObjectInputModel> getListFriendInvitationRequest(Account account)
        {
            // Pending invitations sent to the account's email, newest first, each shown with its
            // sender; the GUID is passed on for CreateFriendFromFriendInvitation.
            return friendInvitationRepository.GetPendingInvitationsTo(account.Email).Select(invitation =>
            {
                Account sender = accountRepository.GetAccountByID(invitation.AccountID);
                return new FriendInvitationObjectInputModel { GUID = invitation.GUID, urlShowOnGrid = profileRepository.getAvatar(sender.AccountID),
                    FullName = FriendService.FullName(sender), BirthDate = FriendService.Date(sender.BirthDate), Email = sender.Email };
            }).ToList();
        }
    }
}
