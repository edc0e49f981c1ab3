using System.Collections.Generic;
using SNFramework.Net.SNFramework.DomainServices;
using SNFramework.Net.SNFramework.RepositoryServices.AbstractServices;

namespace SNFramework.Net.SNFramework.RepositoryServices.ConcreteServices
{
    public class FriendInvitationRepository : RepositoryBase, IFriendInvitationRepository
    {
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
            return Query<int>("SELECT MyFriendsAccountID FROM Friends WHERE AccountID = @accountID "
                + "UNION SELECT AccountID FROM Friends WHERE MyFriendsAccountID = @accountID", new { accountID });
        }
    }
}
