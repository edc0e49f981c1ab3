/*
 * Data-access contracts for profiles and the data around them: job and diploma lists, avatar
 * file-name counters, per-field privacy flags and visibility level names. Profiles are found by
 * account username or ID. Privacy is stored field by field, keyed by a field name string and a
 * profile ID. ILevelOfExperienceTypeRepository and IProfileAttributeRepository declare no members.
 */
using System.Collections.Generic;
using SNFramework.Net.SNFramework.DomainServices;
using SNFramework.Net.SNFramework.DomainServices.InputModels;

namespace SNFramework.Net.SNFramework.RepositoryServices.AbstractServices
{
    public interface ILevelOfExperienceTypeRepository
    {
    }

    public interface IProfileAttributeRepository
    {
    }

    public interface IProfileRepository
    {
        Profile GetProfileByAccountUsername(string username);
        Profile GetProfileByAccountID(int accountID);
        void SaveProfile(Profile profile);
        List<MarkerInputModel> getListMemberMarker(IEnumerable<int> accountIDs);
        string getAvatar(int accountID);
        string getJob(int profileID);
        string getDiploma(int profileID);
        /// <summary>
        /// Takes an account ID and returns an int for the new profile.
        /// </summary>
        int CreateProfile(int accountID);
        /// <summary>
        /// Profiles of accounts other than the given one.
        /// </summary>
        List<Profile> GetPlacedProfilesOfOthers(int accountID);
    }

    public interface IJobRepository
    {
        List<Job> getListJob();
    }

    public interface IDiplomaRepository
    {
        List<Diploma> getListDiploma();
    }

    public interface IAvatarFileNameRepository
    {
        void CreateItem();
        int GetMaxIndex();
    }

    public interface IPrivacyFlagRepository
    {
        PrivacyFlag getPrivacyFlag(string fieldName, int profileID);
        void UpdatePrivacyFlag(int profileID, string fieldName, int visibilityLevelID);
        List<PrivacyFlag> getListPrivacyFlag(int profileID);
        /// <summary>
        /// Creates flags for a profile, all at one visibility level.
        /// </summary>
        void CreatePrivacyFlags(int profileID, int visibilityLevelID);
    }

    public interface IVisibilityLevelRepository
    {
        string getNameVisibleLevel(int visibilityLevelID);
    }
}
