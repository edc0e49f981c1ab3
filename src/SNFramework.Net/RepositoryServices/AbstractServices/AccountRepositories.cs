/*
 * Data-access contracts for queued outgoing mail and for accounts. Accounts can be looked up by
 * email, username or ID. SaveAccount covers both creating and updating an account.
 */
using System.Collections.Generic;
using SNFramework.Net.SNFramework.DomainServices;

namespace SNFramework.Net.SNFramework.RepositoryServices.AbstractServices
{
    public interface IMailMessageDataRepository
    {
        void SaveMailMessageData(MailMessageData mail);
        List<MailMessageData> getListUnsent();
        void MarkSent(int mailMessageDataID);
    }

    public interface IAccountRepository
    {
        Account GetAccountByEmail(string email);
        Account GetAccountByUsername(string username);
        Account GetAccountByID(int? accountID);
        void SaveAccount(Account account);
    }
}
