// Stands in for OpenContactsNet's MailContactList: the contacts an extractor imported.
using System.Collections.Generic;

namespace OpenContactsNet
{
    public class MailContactList : List<MailContact>
    {
    }
}
