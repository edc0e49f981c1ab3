// Stands in for OpenContactsNet's per-provider extractors, which log in to Yahoo!, Windows Live and Gmail
// and read the account's address book. Those servers can't be reached, so each provider is a local file
// (yahoo.txt, live.txt, gmail.txt) in the folder named by the appSettings key OpenContactsNet.AddressBookFolder
// (a relative path is taken from AppDomain.CurrentDomain.BaseDirectory). In a file, "user NAME PASSWORD"
// starts an account and each following "contact EMAIL NAME" is one of its contacts.
using System;
using System.Configuration;
using System.IO;
using System.Security.Authentication;

namespace OpenContactsNet
{
    public abstract class AddressBookExtract
    {
        public const string FolderSettingKey = "OpenContactsNet.AddressBookFolder";

        private readonly string provider;
        private readonly string fileName;

        protected AddressBookExtract(string provider, string fileName)
        {
            this.provider = provider;
            this.fileName = fileName;
        }

        public MailContactList Extract(string user, string password)
        {
            MailContactList contacts = null;
            foreach (string raw in File.ReadAllLines(Path.Combine(GetFolder(), fileName)))
            {
                string line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#"))
                {
                    continue;
                }
                string[] f = line.Split(new char[] { ' ', '\t' }, 3, StringSplitOptions.RemoveEmptyEntries);
                if (f[0] == "user")
                {
                    if (contacts != null)
                    {
                        break;
                    }
                    if (f.Length == 3 && user != null && String.Equals(f[1], user.Trim(), StringComparison.OrdinalIgnoreCase)
                        && f[2].Trim() == password)
                    {
                        contacts = new MailContactList();
                    }
                }
                else if (f[0] == "contact" && contacts != null && f.Length > 1)
                {
                    contacts.Add(new MailContact { Email = f[1], Name = f.Length > 2 ? f[2].Trim() : "" });
                }
            }
            if (contacts == null)
            {
                throw new AuthenticationException(provider + ": login failed, the user name or password is incorrect.");
            }
            return contacts;
        }

        private static string GetFolder()
        {
            string folder = ConfigurationManager.AppSettings[FolderSettingKey];
            if (String.IsNullOrEmpty(folder))
            {
                throw new ConfigurationErrorsException("OpenContactsNet: the appSettings key " + FolderSettingKey + " (the folder of the address books) is not set.");
            }
            return Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, folder));
        }
    }

    public class YahooExtract : AddressBookExtract
    {
        public YahooExtract()
            : base("Yahoo! Mail", "yahoo.txt")
        {
        }
    }

    public class LiveExtract : AddressBookExtract
    {
        public LiveExtract()
            : base("Windows Live Hotmail", "live.txt")
        {
        }
    }

    public class GmailExtract : AddressBookExtract
    {
        public GmailExtract()
            : base("Gmail", "gmail.txt")
        {
        }
    }
}
