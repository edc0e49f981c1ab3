using System;
using System.Configuration;
using System.IO;
using System.Net.Configuration;
using System.Net.Mail;
using System.Timers;
using SNFramework.Net.SNFramework.DomainServices;
using SNFramework.Net.SNFramework.RepositoryServices.AbstractServices;
using StructureMap;

namespace SNFramework.Net.SNFramework.ScheduleServices
{
    // Sends the queued mail (MailMessageDatas) with the configured SMTP settings and marks it sent.
    public class SendMailProviderService
    {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(SendMailProviderService));
        private static Timer timer;

        public static void StartServiceSendEmail()
        {
            // Ticks come every 10000 ms (10 s); System.Timers.Timer raises Elapsed on pool
            // threads, so a slow run can overlap the next tick.
            timer = new Timer(10000);
            timer.Elapsed += (sender, e) =>
            {
                // Any failure is logged here, and the timer runs again on the next tick.
                try
                {
                    SendQueuedMail();
                }
                catch (Exception ex)
                {
                    log.Error("sending queued mail: " + ex);
                }
            };
            timer.Start();
        }

        public static void SendQueuedMail()
        {
            // Overlapping ticks wait here, so one unsent list is read and sent by one run at a
            // time.
            lock (typeof(SendMailProviderService))
            {
                IMailMessageDataRepository repository = ObjectFactory.GetInstance<IMailMessageDataRepository>();
                SmtpSection smtp = (SmtpSection)ConfigurationManager.GetSection("system.net/mailSettings/smtp");
                // Mono's SmtpClient does not read the web site's mailSettings itself; a relative pickup folder is under the site's root.
                using (SmtpClient client = new SmtpClient(smtp.Network.Host, smtp.Network.Port) { DeliveryMethod = smtp.DeliveryMethod,
                    PickupDirectoryLocation = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, smtp.SpecifiedPickupDirectory.PickupDirectoryLocation ?? "") })
                foreach (MailMessageData mail in repository.getListUnsent())
                {
                    try
                    {
                        // The sender is always the From of the smtp section; the queued row holds
                        // only recipient, subject and body.
                        using (MailMessage message = new MailMessage(smtp.From, mail.ToAddress, mail.Subject, mail.Body))
                        {
                            client.Send(message);
                        }
                    }
                    catch (FormatException ex)
                    {
                        // A malformed address can never be sent and would hold back the whole queue: that mail is dropped.
                        log.Error("dropping mail " + mail.MailMessageDataID + ": " + ex.Message);
                    }
                    // Reached after a send or a dropped malformed address. Any other exception
                    // leaves this mail and the ones after it unsent, to be tried on the next tick.
                    repository.MarkSent(mail.MailMessageDataID);
                }
            }
        }
    }
}
