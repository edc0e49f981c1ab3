/*
 * SQL repositories for queued mail and for accounts, built on the RepositoryBase helpers Execute,
 * Query, QueryFirst and Insert. Each "@Name" in a statement is filled from the same-named property
 * of the entity or anonymous object passed with it. Renaming an entity property or an
 * anonymous-object member therefore breaks its binding. Insert returns an int, which SaveAccount
 * stores as the new account's ID.
 */
using System.Collections.Generic;
using SNFramework.Net.SNFramework.DomainServices;
using SNFramework.Net.SNFramework.RepositoryServices.AbstractServices;

namespace SNFramework.Net.SNFramework.RepositoryServices.ConcreteServices
{
    public class MailMessageDataRepository : RepositoryBase, IMailMessageDataRepository
    {
        public void SaveMailMessageData(MailMessageData mail)
        {
            // Inserts IsSent exactly as the caller set it, so a message saved with IsSent true
            // never appears in getListUnsent.
            Execute("INSERT INTO MailMessageDatas (ToAddress, Subject, Body, CreateDate, IsSent) VALUES (@ToAddress, @Subject, @Body, @CreateDate, @IsSent)", mail);
        }

        public List<MailMessageData> getListUnsent()
        {
            // Ordering by ID returns unsent mail in the order it was queued.
            return Query<MailMessageData>("SELECT * FROM MailMessageDatas WHERE IsSent = 0 ORDER BY MailMessageDataID");
        }

        public void MarkSent(int mailMessageDataID)
        {
            // Changes only the flag; when no row has that ID, nothing is updated.
            Execute("UPDATE MailMessageDatas SET IsSent = 1 WHERE MailMessageDataID = @mailMessageDataID", new { mailMessageDataID });
        }
    }

    public class AccountRepository : RepositoryBase, IAccountRepository
    {
        public Account GetAccountByEmail(string email)
        {
            return QueryFirst<Account>("SELECT * FROM Accounts WHERE Email = @email", new { email });
        }

        public Account GetAccountByUsername(string username)
        {
            return QueryFirst<Account>("SELECT * FROM Accounts WHERE Username = @username", new { username });
        }

        public Account GetAccountByID(int? accountID)
        {
            return QueryFirst<Account>("SELECT * FROM Accounts WHERE AccountID = @accountID", new { accountID });
        }

        public void SaveAccount(Account account)
        {
            // An ID of 0 means the account is not yet stored. Saving the same object again after
            // the insert therefore takes the UPDATE branch instead of adding a second row.
            if (account.AccountID == 0)
            {
                // Insert's result is written back into the entity, so callers can read the new ID
                // from the account object.
                account.AccountID = Insert("INSERT INTO Accounts (Username, Email, Password, FirstName, LastName, BirthDate, EmailVerified) "
                    + "VALUES (@Username, @Email, @Password, @FirstName, @LastName, @BirthDate, @EmailVerified)", account);
            }
            else
            {
                // Overwrites every column, including Password and EmailVerified, so the caller
                // must pass a fully loaded account, not a partial one.
                Execute("UPDATE Accounts SET Username = @Username, Email = @Email, Password = @Password, FirstName = @FirstName, "
                    + "LastName = @LastName, BirthDate = @BirthDate, EmailVerified = @EmailVerified WHERE AccountID = @AccountID", account);
            }
        }
    }
}
