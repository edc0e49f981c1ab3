using System;
using System.Collections.Generic;
using SNFramework.Net.SNFramework.DomainServices;
using SNFramework.Net.SNFramework.DomainServices.ExtendObject;
using SNFramework.Net.SNFramework.DomainServices.InputModels;
using SNFramework.Net.SNFramework.RepositoryServices.AbstractServices;
using SNFramework.Net.SNFramework.Services.AbstractServices;

namespace SNFramework.Net.SNFramework.Services.ConcreteServices
{
    public class ProfileService : IProfileService
    {
        public void SaveProfile(Profile profile)
        {
            throw new NotImplementedException();
        }
    }

    public class ProfileAttributeService : IProfileAttributeService
    {
    }

    public class PrivacyService : IPrivacyService
    {
        public bool ShouldShow(int privacyFlagTypeID, Account owner, Account viewer, List<PrivacyFlag> flags)
        {
            throw new NotImplementedException();
        }

        public void UpdatePrivacy(Profile profile, PrivacyInputModel model)
        {
            throw new NotImplementedException();
        }
    }
}
