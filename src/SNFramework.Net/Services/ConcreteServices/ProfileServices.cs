/*
 * Saves profiles and decides, field by field, whether a viewer may see a profile. ProfileService
 * passes a profile straight to its repository. PrivacyService looks up the field's flag in a list
 * the caller supplies, and asks the friend service only when that flag is at friends level. It
 * writes a new level for a named field through the flag repository. ProfileAttributeService has no
 * members of its own.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SNFramework.Net.SNFramework.DomainServices;
using SNFramework.Net.SNFramework.DomainServices.ExtendObject;
using SNFramework.Net.SNFramework.DomainServices.InputModels;
using SNFramework.Net.SNFramework.RepositoryServices.AbstractServices;
using SNFramework.Net.SNFramework.Services.AbstractServices;

namespace SNFramework.Net.SNFramework.Services.ConcreteServices
{
    public class ProfileService : IProfileService
    {
        private readonly IProfileRepository profileRepository;

        public ProfileService(IProfileRepository _profileRepository)
        {
            profileRepository = _profileRepository;
        }

        public void SaveProfile(Profile profile)
        {
            profileRepository.SaveProfile(profile);
        }
    }

    public class ProfileAttributeService : IProfileAttributeService
    {
    }

    public class PrivacyService : IPrivacyService
    {
        /// <summary>
        /// These are visibility level IDs compared with PrivacyFlag.VisibilityLevelID, so a flag
        /// with any other level hides the field from everyone but the owner.
        /// </summary>
        internal const int PUBLIC = 1, FRIENDS = 2;
        private readonly IFriendService friendService;
        private readonly IPrivacyFlagRepository privacyFlagRepository;

        public PrivacyService(IFriendService _friendService, IPrivacyFlagRepository _privacyFlagRepository)
        {
            friendService = _friendService;
            privacyFlagRepository = _privacyFlagRepository;
        }

        // The owner sees every field; others by the field's level: Public to all, Friends to friends, Private to nobody.
        public bool ShouldShow(int privacyFlagTypeID, Account owner, Account viewer, List<PrivacyFlag> flags)
        {
            // A null viewer skips the owner check, so owner is read only when there is a viewer.
            if (viewer != null && viewer.AccountID == owner.AccountID)
            {
                return true;
            }
            // A field with no flag in the list is hidden, because FirstOrDefault then gives null
            // and the next line returns false.
            PrivacyFlag flag = flags.FirstOrDefault(f => f.PrivacyFlagTypeID == privacyFlagTypeID);
            // && binds tighter than ||, so IsFriend is called only for a level-2 flag; for
            // example, level 2 with a non-friend viewer gives false.
            return flag != null && (flag.VisibilityLevelID == PUBLIC || flag.VisibilityLevelID == FRIENDS && friendService.IsFriend(owner, viewer));
        }

        public void UpdatePrivacy(Profile profile, PrivacyInputModel model)
        {
            privacyFlagRepository.UpdatePrivacyFlag(profile.ProfileID, model.FieldName, model.VisibilityLevelID);
        }
    }
}
