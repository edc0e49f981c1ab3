/*
 * Contract for pulling the contact list of a Yahoo, Live or Gmail mail account, given that
 * account's user name and password.
 */
namespace SNFramework.Net.SNFramework.Core.AbstractServices
{
    public interface IContactExtract
    {
        OpenContactsNet.MailContactList ExtractYahoo(string user, string password);

        OpenContactsNet.MailContactList ExtractLive(string user, string password);

        OpenContactsNet.MailContactList ExtractGmail(string user, string password);
    }
}
