using System.Collections.Generic;
using SNFramework.Net.SNFramework.DomainServices;

namespace SNFramework.Net.SNFramework.RepositoryServices.AbstractServices
{
    public interface IFriendInvitationRepository
    {
    }

    public interface IGroupMemberRepository
    {
    }

    public interface IFriendRepository
    {
        bool IsFriend(int accountID, int otherAccountID);
        List<int> GetFriendIDs(int accountID);
    }
}
