/*
 * Stores friend invitations and friendships through the RepositoryBase query helpers. An
 * invitation row records the inviting account, the address it was sent to and a GUID. It counts as
 * pending while BecameAccountID is NULL, and AcceptInvitation fills that column to close it.
 * Friendships are read in both directions, so callers never need to know which account was stored
 * first.
 */
using System;
using System.Collections.Generic;
using SNFramework.Net.SNFramework.DomainServices;
using SNFramework.Net.SNFramework.RepositoryServices.AbstractServices;

namespace SNFramework.Net.SNFramework.RepositoryServices.ConcreteServices
{
    // An invitation is pending until BecameAccountID holds the account that accepted it.
    public class FriendInvitationRepository : RepositoryBase, IFriendInvitationRepository
    {
        public void SaveFriendInvitation(FriendInvitation invitation)
        {
            // BecameAccountID is not written here; AcceptInvitation sets it later.
            Execute("INSERT INTO FriendInvitations (AccountID, Email, GUID, Message, CreateDate) VALUES (@AccountID, @Email, @GUID, @Message, @CreateDate)", invitation);
        }

        public FriendInvitation GetPendingInvitationByGUID(string guid)
        {
            // Null when the GUID matches no row or only an accepted one, so an accepted invitation
            // can no longer be found by this lookup.
            return QueryFirst<FriendInvitation>("SELECT * FROM FriendInvitations WHERE GUID = @guid AND BecameAccountID IS NULL", new { guid });
        }

        public List<FriendInvitation> GetPendingInvitationsTo(string email)
        {
            // Matches the address the invitation was sent to, newest first by InvitationID.
            return Query<FriendInvitation>("SELECT * FROM FriendInvitations WHERE Email = @email AND BecameAccountID IS NULL ORDER BY InvitationID DESC", new { email });
        }

        public bool IsPendingInvitationBetween(Account account, Account other)
        {
            // True if either side invited the other's address: account sent to other's Email, or
            // other sent to account's Email.
            return QueryFirst<int>("SELECT COUNT(*) FROM FriendInvitations WHERE BecameAccountID IS NULL AND ((AccountID = @a AND Email = @otherEmail) "
                + "OR (AccountID = @b AND Email = @email))", new { a = account.AccountID, b = other.AccountID, email = account.Email, otherEmail = other.Email }) > 0;
        }

        public void AcceptInvitation(int invitationID, int accountID)
        {
            Execute("UPDATE FriendInvitations SET BecameAccountID = @accountID WHERE InvitationID = @invitationID", new { invitationID, accountID });
        }
    }

    public class GroupMemberRepository : RepositoryBase, IGroupMemberRepository
    {
    }

    // Friendship is symmetric: one row per pair, read both ways.
    public class FriendRepository : RepositoryBase, IFriendRepository
    {
        public bool IsFriend(int accountID, int otherAccountID)
        {
            return QueryFirst<int>("SELECT COUNT(*) FROM Friends WHERE (AccountID = @accountID AND MyFriendsAccountID = @otherAccountID) "
                + "OR (AccountID = @otherAccountID AND MyFriendsAccountID = @accountID)", new { accountID, otherAccountID }) > 0;
        }

        public List<int> GetFriendIDs(int accountID)
        {
            // UNION drops duplicates, so a pair stored in both orders yields the friend once.
            return Query<int>("SELECT MyFriendsAccountID FROM Friends WHERE AccountID = @accountID "
                + "UNION SELECT AccountID FROM Friends WHERE MyFriendsAccountID = @accountID", new { accountID });
        }

        public void SaveFriend(int accountID, int friendAccountID)
        {
            // Stores the pair in the given order only; IsFriend and GetFriendIDs read either
            // order.
            Execute("INSERT INTO Friends (AccountID, MyFriendsAccountID, CreateDate) VALUES (@accountID, @friendAccountID, @now)",
                new { accountID, friendAccountID, now = DateTime.Now });
        }
    }
}
