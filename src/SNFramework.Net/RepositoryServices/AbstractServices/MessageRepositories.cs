using System.Collections.Generic;
using SNFramework.Net.SNFramework.DomainServices;

namespace SNFramework.Net.SNFramework.RepositoryServices.AbstractServices
{
    public interface IMessageRepository
    {
    }

    public interface IMessageRecipientRepository
    {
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
    }
}
