using System.Collections.Generic;
using SNFramework.Net.SNFramework.DomainServices;
using SNFramework.Net.SNFramework.RepositoryServices.AbstractServices;

namespace SNFramework.Net.SNFramework.RepositoryServices.ConcreteServices
{
    public class MessageRepository : RepositoryBase, IMessageRepository
    {
    }

    public class MessageRecipientRepository : RepositoryBase, IMessageRecipientRepository
    {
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
    }
}
