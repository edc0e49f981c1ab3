/*
 * Implements IContactExtract by creating a new OpenContactsNet extractor for the chosen provider
 * on every call and returning its contact list unchanged, so no state is kept between calls.
 */
using OpenContactsNet;
using SNFramework.Net.SNFramework.Core.AbstractServices;

namespace SNFramework.Net.SNFramework.Core.ConcreteServices
{
    public class ContactExtract : IContactExtract
    {
        public MailContactList ExtractYahoo(string user, string password)
        {
            return new YahooExtract().Extract(user, password);
        }

        public MailContactList ExtractLive(string user, string password)
        {
            return new LiveExtract().Extract(user, password);
        }

        public MailContactList ExtractGmail(string user, string password)
        {
            return new GmailExtract().Extract(user, password);
        }
    }
}
