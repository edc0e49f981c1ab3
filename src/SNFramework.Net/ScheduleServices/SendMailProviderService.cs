using System;

namespace SNFramework.Net.SNFramework.ScheduleServices
{
    public class SendMailProviderService
    {
        public static void StartServiceSendEmail()
        {
            throw new NotImplementedException();
        }
    }
}
