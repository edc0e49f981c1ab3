using System;
using System.Collections.Generic;
using SNFramework.Net.SNFramework.DomainServices;
using SNFramework.Net.SNFramework.DomainServices.ExtendObject;
using SNFramework.Net.SNFramework.DomainServices.InputModels;
using SNFramework.Net.SNFramework.RepositoryServices.AbstractServices;
using SNFramework.Net.SNFramework.Services.AbstractServices;

namespace SNFramework.Net.SNFramework.Services.ConcreteServices
{
    public class MessageService : IMessageService
    {
        public void CreateMessage(MessageInputModel model)
        {
            throw new NotImplementedException();
        }

        public List<MessageItem> getAllSentMessage(int accountID)
        {
            throw new NotImplementedException();
        }

        public List<MessageItem> getAllRecieveMessage(int accountID)
        {
            throw new NotImplementedException();
        }

        public MessageInputModel getMessage(int messageID)
        {
            throw new NotImplementedException();
        }
    }

    public class AlertService : IAlertService
    {
        private readonly INotificationRepository notificationRepository;

        public AlertService(INotificationRepository _notificationRepository)
        {
            notificationRepository = _notificationRepository;
        }

        public void AddNotification(int accountID, string message, string objectType, int extTagID, bool isFriend)
        {
            notificationRepository.SaveNotification(new Notification { AccountID = accountID, Message = message, CreateDate = DateTime.Now,
                ObjectType = objectType, ExtTagID = extTagID.ToString(), IsFriend = isFriend });
        }

        public List<NotificationInputModel> getListNotification_objModel(int accountID, string strAlertType)
        {
            throw new NotImplementedException();
        }

        public List<Notification> getListNotification(int accountID)
        {
            throw new NotImplementedException();
        }

        public void SaveNotifcation(string arr_idNotification)
        {
            throw new NotImplementedException();
        }
    }
}
