using System;
using System.Collections.Generic;
using SNFramework.Net.SNFramework.DomainServices;
using SNFramework.Net.SNFramework.DomainServices.ExtendObject;
using SNFramework.Net.SNFramework.DomainServices.InputModels;
using SNFramework.Net.SNFramework.RepositoryServices.AbstractServices;
using SNFramework.Net.SNFramework.Services.AbstractServices;

namespace SNFramework.Net.SNFramework.Services.ConcreteServices
{
    public class StatusService : IStatusService
    {
        public List<StatusInputModel> GetListItemShowOnStatusPanel(int memberID, Account viewer)
        {
            throw new NotImplementedException();
        }

        public List<StatusInputModel> GetListStatusAtPosition(int accountID, Account account, double coordX, double coordY, double coordZ)
        {
            throw new NotImplementedException();
        }

        public void SaveItem(StatusInputModel model)
        {
            throw new NotImplementedException();
        }

        public void DeleteSatus(int statusID)
        {
            throw new NotImplementedException();
        }

        public void CommentOnStatus(CommentStatusInputModel model)
        {
            throw new NotImplementedException();
        }

        public List<CommentStatusInputModel> GetListCommentStatus(int statusID, Account viewer)
        {
            throw new NotImplementedException();
        }

        public void DeleteComment(int commentID)
        {
            throw new NotImplementedException();
        }

        public void LikeOnStatus(int statusID, int accountID)
        {
            throw new NotImplementedException();
        }

        public StatusInputModel GetLastestStatus(int accountID)
        {
            throw new NotImplementedException();
        }
    }
}
