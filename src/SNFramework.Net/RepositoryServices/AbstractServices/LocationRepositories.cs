using System.Collections.Generic;
using SNFramework.Net.SNFramework.DomainServices;
using SNFramework.Net.SNFramework.DomainServices.ExtendObject;

namespace SNFramework.Net.SNFramework.RepositoryServices.AbstractServices
{
    public interface ISystemLocationRepository
    {
        RouterServiceLocationObject getLocation(int locationID);
    }

    public interface IUserLocationRepository
    {
        RouterServiceLocationObject getLocation(int locationID);
        int SaveUserLocation(UserLocation location);
    }

    public interface ITypeLocationRepository
    {
    }

    public interface IMACAccessPointLocationRepository
    {
        RouterServiceLocationObject getLocation(int locationID);
    }

    public interface IFavouritedPlaceRepository
    {
    }
}
