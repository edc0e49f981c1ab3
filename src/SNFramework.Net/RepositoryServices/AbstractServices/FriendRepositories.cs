/*
 * Data-access contracts for friendship. Invitations are stored, looked up by GUID or by invitee
 * email, checked between two accounts and accepted. Friendships are tested, listed by ID and saved
 * in pairs. IGroupMemberRepository declares no members.
 */
using System.Collections.Generic;
using SNFramework.Net.SNFramework.DomainServices;

namespace SNFramework.Net.SNFramework.RepositoryServices.AbstractServices
{
    public interface IFriendInvitationRepository
    {
        void SaveFriendInvitation(FriendInvitation invitation);
        FriendInvitation GetPendingInvitationByGUID(string guid);
        List<FriendInvitation> GetPendingInvitationsTo(string email);
        bool IsPendingInvitationBetween(Account account, Account other);
        void AcceptInvitation(int invitationID, int accountID);
    }

    public interface IGroupMemberRepository
    {
    }

    public interface IFriendRepository
    {
        bool IsFriend(int accountID, int otherAccountID);
        List<int> GetFriendIDs(int accountID);
        void SaveFriend(int accountID, int friendAccountID);
    }
}
