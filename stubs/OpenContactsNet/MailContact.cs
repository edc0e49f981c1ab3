// Stands in for OpenContactsNet's MailContact: one contact of an imported address book.
namespace OpenContactsNet
{
    public class MailContact
    {
        public string Email { get; set; }

        public string Name { get; set; }
    }
}
