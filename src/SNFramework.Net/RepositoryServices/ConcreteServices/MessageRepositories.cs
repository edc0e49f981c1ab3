/*
 * Persists messages, their recipients and notifications. A message is stored once with its sender,
 * and each recipient gets a MessageRecipients row keyed by the id SaveMessage returns. Received
 * lists come from joining those rows back to Messages. Notifications belong to one account and
 * carry an IsRead flag that MarkRead sets.
 */
using System.Collections.Generic;
using SNFramework.Net.SNFramework.DomainServices;
using SNFramework.Net.SNFramework.RepositoryServices.AbstractServices;

namespace SNFramework.Net.SNFramework.RepositoryServices.ConcreteServices
{
    public class MessageRepository : RepositoryBase, IMessageRepository
    {
        public int SaveMessage(Message message)
        {
            // Returns the new MessageID, which SaveMessageRecipient needs for each recipient row.
            return Insert("INSERT INTO Messages (SentByAccountID, Subject, Body, CreateDate) VALUES (@SentByAccountID, @Subject, @Body, @CreateDate)", message);
        }

        public Message GetMessage(int messageID)
        {
            // Null when no message has this id.
            return QueryFirst<Message>("SELECT * FROM Messages WHERE MessageID = @messageID", new { messageID });
        }

        public List<Message> GetSentMessages(int accountID)
        {
            return Query<Message>("SELECT * FROM Messages WHERE SentByAccountID = @accountID ORDER BY MessageID DESC", new { accountID });
        }

        public List<Message> GetReceivedMessages(int accountID)
        {
            // Newest first; an account recorded twice as recipient of one message sees it twice,
            // as the join returns one row per recipient row.
            return Query<Message>("SELECT m.* FROM Messages m JOIN MessageRecipients r ON r.MessageID = m.MessageID WHERE r.AccountID = @accountID "
                + "ORDER BY m.MessageID DESC", new { accountID });
        }
    }

    public class MessageRecipientRepository : RepositoryBase, IMessageRecipientRepository
    {
        public void SaveMessageRecipient(int messageID, int accountID)
        {
            Execute("INSERT INTO MessageRecipients (MessageID, AccountID) VALUES (@messageID, @accountID)", new { messageID, accountID });
        }

        public List<string> GetRecipientEmails(int messageID)
        {
            // Addresses come in the order recipients were added; a recipient with no Accounts row
            // drops out of the inner join.
            return Query<string>("SELECT a.Email FROM MessageRecipients r JOIN Accounts a ON a.AccountID = r.AccountID WHERE r.MessageID = @messageID "
                + "ORDER BY r.MessageRecipientID", new { messageID });
        }
    }

    public class MessageFolderRepository : RepositoryBase, IMessageFolderRepository
    {
    }

    public class AlertRepository : RepositoryBase, IAlertRepository
    {
    }

    public class NotificationRepository : RepositoryBase, INotificationRepository
    {
        public void SaveNotification(Notification notification)
        {
            Execute("INSERT INTO Notifications (AccountID, Message, CreateDate, ExtTagID, IsRead, IsFriend, ObjectType) "
                + "VALUES (@AccountID, @Message, @CreateDate, @ExtTagID, @IsRead, @IsFriend, @ObjectType)", notification);
        }

        // A null objectType gives every type.
        public List<Notification> GetNotifications(int accountID, string objectType)
        {
            // A non-null objectType must equal ObjectType exactly; results are newest first.
            return Query<Notification>("SELECT * FROM Notifications WHERE AccountID = @accountID AND (@objectType IS NULL OR ObjectType = @objectType) "
                + "ORDER BY NotificationID DESC", new { accountID, objectType });
        }

        public List<Notification> GetUnreadNotifications(int accountID)
        {
            // Rows whose IsRead is NULL are left out too, as NULL = 0 is not true in SQL.
            return Query<Notification>("SELECT * FROM Notifications WHERE AccountID = @accountID AND IsRead = 0 ORDER BY NotificationID DESC", new { accountID });
        }

        public void MarkRead(IEnumerable<int> notificationIDs)
        {
            // Dapper expands @notificationIDs into one parameter per id for the IN list.
            Execute("UPDATE Notifications SET IsRead = 1 WHERE NotificationID IN @notificationIDs", new { notificationIDs });
        }
    }
}
