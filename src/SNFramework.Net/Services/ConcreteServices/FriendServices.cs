using System;
using System.Collections.Generic;
using SNFramework.Net.SNFramework.DomainServices;
using SNFramework.Net.SNFramework.DomainServices.ExtendObject;
using SNFramework.Net.SNFramework.DomainServices.InputModels;
using SNFramework.Net.SNFramework.RepositoryServices.AbstractServices;
using SNFramework.Net.SNFramework.Services.AbstractServices;

namespace SNFramework.Net.SNFramework.Services.ConcreteServices
{
    public class FriendService : IFriendService
    {
        private readonly IFriendRepository friendRepository;

        public FriendService(IFriendRepository _friendRepository)
        {
            friendRepository = _friendRepository;
        }

        public bool IsFriend(Account account, Account friend)
        {
            return account != null && friend != null && friendRepository.IsFriend(account.AccountID, friend.AccountID);
        }

        public List<FriendInputModel> GetFriendsAccountsByUsername(string username)
        {
            throw new NotImplementedException();
        }

        public List<FriendInputModel> GetListFriendOfMyFriend(string username)
        {
            throw new NotImplementedException();
        }

        public List<MemberInputModel> GetListMemberAtPosition(double coordX, double coordY, double coordZ, Account account)
        {
            throw new NotImplementedException();
        }

        public void CreateFriendFromFriendInvitation(Guid code, Account account)
        {
            throw new NotImplementedException();
        }
    }

    public class FriendInvitationService : IFriendInvitationService
    {
        public void createInvitation(string username, string[] emails, string message)
        {
            throw new NotImplementedException();
        }

        public List<FriendInvitationObjectInputModel> getListFriendInvitationRequest(Account account)
        {
            throw new NotImplementedException();
        }
    }
}
