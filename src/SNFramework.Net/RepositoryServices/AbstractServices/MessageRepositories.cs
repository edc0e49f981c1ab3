/*
 * Data-access contracts for messages and their recipients, plus notifications that can be filtered
 * by object type, listed when unread and marked read in bulk. IMessageFolderRepository and
 * IAlertRepository declare no members.
 */
using System.Collections.Generic;
using SNFramework.Net.SNFramework.DomainServices;

namespace SNFramework.Net.SNFramework.RepositoryServices.AbstractServices
{
    public interface IMessageRepository
    {
        int SaveMessage(Message message);
        Message GetMessage(int messageID);
        List<Message> GetSentMessages(int accountID);
        List<Message> GetReceivedMessages(int accountID);
    }

    public interface IMessageRecipientRepository
    {
        void SaveMessageRecipient(int messageID, int accountID);
        List<string> GetRecipientEmails(int messageID);
    }

    public interface IMessageFolderRepository
    {
    }

    public interface IAlertRepository
    {
    }

    public interface INotificationRepository
    {
        void SaveNotification(Notification notification);
        List<Notification> GetNotifications(int accountID, string objectType);
        List<Notification> GetUnreadNotifications(int accountID);
        void MarkRead(IEnumerable<int> notificationIDs);
    }
}
