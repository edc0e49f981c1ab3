using System;
using System.Collections.Generic;
using SNFramework.Net.SNFramework.DomainServices;
using SNFramework.Net.SNFramework.DomainServices.ExtendObject;
using SNFramework.Net.SNFramework.DomainServices.InputModels;
using SNFramework.Net.SNFramework.RepositoryServices.AbstractServices;
using SNFramework.Net.SNFramework.Services.AbstractServices;
using StructureMap;

namespace SNFramework.Net.SNFramework.Services.ConcreteServices
{
    public class AccountService : IAccountService
    {
        public string Login(string username, string password)
        {
            throw new NotImplementedException();
        }

        public bool EmailInUse(string email)
        {
            throw new NotImplementedException();
        }

        public void CreateAccount(PersonInputModel inputModel)
        {
            throw new NotImplementedException();
        }

        public void EditAccount(Account account)
        {
            throw new NotImplementedException();
        }
    }

    // Queues one mail per recipient; SendMailProviderService sends them.
    public class EmailService : IEmailService
    {
        private readonly IMailMessageDataRepository mailMessageDataRepository = ObjectFactory.GetInstance<IMailMessageDataRepository>();

        public void SendIndividualEmailsPerRecipient(string[] to, string subject, string body)
        {
            foreach (string recipient in to)
            {
                mailMessageDataRepository.SaveMailMessageData(new MailMessageData { ToAddress = recipient.Trim(), Subject = subject, Body = body,
                    CreateDate = DateTime.Now });
            }
        }
    }
}
