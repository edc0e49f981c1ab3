/*
 * Sends messages between members, records a notification for each recipient, and lists sent and
 * received messages for display. CreateMessage turns the semicolon-separated TO addresses into
 * accounts and saves one message row. It then saves one recipient row and one notification for
 * each account it found, through AlertService.AddNotification. The read methods turn stored
 * messages back into MessageItem or MessageInputModel, rebuilding the TO string from the recipient
 * table with the same semicolon separator that CreateMessage parses. AlertService wraps the
 * notification repository: it saves notifications, lists them with an optional type filter, and
 * marks a semicolon-separated list of IDs as read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SNFramework.Net.SNFramework.Core.ConcreteServices;
using SNFramework.Net.SNFramework.DomainServices;
using SNFramework.Net.SNFramework.DomainServices.ExtendObject;
using SNFramework.Net.SNFramework.DomainServices.InputModels;
using SNFramework.Net.SNFramework.RepositoryServices.AbstractServices;
using SNFramework.Net.SNFramework.Services.AbstractServices;

namespace SNFramework.Net.SNFramework.Services.ConcreteServices
{
    public class MessageService : IMessageService
    {
        private readonly IMessageRepository messageRepository;
        private readonly IMessageRecipientRepository messageRecipientRepository;
        private readonly IAccountRepository accountRepository;
        private readonly IFriendRepository friendRepository;
        private readonly IAlertService alertService;

        public MessageService(IMessageRepository _messageRepository, IMessageRecipientRepository _messageRecipientRepository,
            IAccountRepository _accountRepository, IFriendRepository _friendRepository, IAlertService _alertService)
        {
            messageRepository = _messageRepository;
            messageRecipientRepository = _messageRecipientRepository;
            accountRepository = _accountRepository;
            friendRepository = _friendRepository;
            alertService = _alertService;
        }

        // Every recipient must be a member before anything is written.
        public void CreateMessage(MessageInputModel model)
        {
            List<Account> recipients = model.TO.Split(';').Select(e => e.Trim()).Where(e => e.Length > 0)
                .Select(e => accountRepository.GetAccountByEmail(e) ?? throw new Exception(e + " is not a member of " + Configuration.SITENAME)).ToList();
            Account sender = accountRepository.GetAccountByID(model.SentByAccountID);
            // SaveMessage returns the new message ID, which links each recipient row and becomes
            // the notification's ext tag.
            int messageID = messageRepository.SaveMessage(new Message { SentByAccountID = sender.AccountID, Subject = model.Subject, Body = model.Body,
                CreateDate = DateTime.Now });
            foreach (Account recipient in recipients)
            {
                messageRecipientRepository.SaveMessageRecipient(messageID, recipient.AccountID);
                // The friend flag is looked up for each sender and recipient pair, sender first,
                // and stored on the notification.
                alertService.AddNotification(recipient.AccountID, FriendService.FullName(sender) + " sent you a message: " + model.Subject, "Message",
                    messageID, friendRepository.IsFriend(sender.AccountID, recipient.AccountID));
            }
        }

        public List<MessageItem> getAllSentMessage(int accountID)
        {
            // Recipients runs one recipient-email query for each sent message.
            return messageRepository.GetSentMessages(accountID).Select(m => new MessageItem { MessageID = m.MessageID, To = Recipients(m.MessageID),
                Subject = m.Subject, Date = FriendService.Date(m.CreateDate) }).ToList();
        }

        public List<MessageItem> getAllRecieveMessage(int accountID)
        {
            // Each received message loads its sender's account to show the full name.
            return messageRepository.GetReceivedMessages(accountID).Select(m => new MessageItem { MessageID = m.MessageID,
                From = FriendService.FullName(accountRepository.GetAccountByID(m.SentByAccountID)), Subject = m.Subject, Date = FriendService.Date(m.CreateDate) }).ToList();
        }

        public MessageInputModel getMessage(int messageID)
        {
            Message m = messageRepository.GetMessage(messageID);
            // TO is rebuilt in the semicolon form that CreateMessage reads.
            return new MessageInputModel { MessageID = m.MessageID, TO = Recipients(m.MessageID), Subject = m.Subject, Body = m.Body,
                SentByAccountID = m.SentByAccountID, CreateDate = FriendService.Date(m.CreateDate) };
        }

        private string Recipients(int messageID)
        {
            return String.Join(";", messageRecipientRepository.GetRecipientEmails(messageID));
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
            // The integer tag is stored as text, so 42 becomes "42".
            notificationRepository.SaveNotification(new Notification { AccountID = accountID, Message = message, CreateDate = DateTime.Now,
                ObjectType = objectType, ExtTagID = extTagID.ToString(), IsFriend = isFriend });
        }

        // Every type when strAlertType is empty or "ALL".
        public List<NotificationInputModel> getListNotification_objModel(int accountID, string strAlertType)
        {
            return notificationRepository.GetNotifications(accountID, String.IsNullOrEmpty(strAlertType) || strAlertType == "ALL" ? null : strAlertType)
                .Select(n => new NotificationInputModel { NotificationID = n.NotificationID, Message = n.Message, CreateDate = FriendService.Date(n.CreateDate),
                    ExtTagID = n.ExtTagID, IsRead = n.IsRead, IsFriend = n.IsFriend, ObjectType = n.ObjectType }).ToList();
        }

        public List<Notification> getListNotification(int accountID)
        {
            return notificationRepository.GetUnreadNotifications(accountID);
        }

        public void SaveNotifcation(string arr_idNotification)
        {
            // Empty entries are dropped, so "3;7;" marks 3 and 7. ToList parses every ID first, so
            // a non-numeric entry makes Int32.Parse throw before MarkRead is called.
            notificationRepository.MarkRead(arr_idNotification.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries).Select(Int32.Parse).ToList());
        }
    }
}
