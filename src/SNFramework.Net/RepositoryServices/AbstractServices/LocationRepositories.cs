/*
 * Data-access contracts for places from three sources: system-defined locations, locations saved
 * by users and locations tied to a Wi-Fi access point's MAC address. Each of the three returns a
 * RouterServiceLocationObject from getLocation. IFavouritedPlaceRepository declares no members.
 */
using System.Collections.Generic;
using SNFramework.Net.SNFramework.DomainServices;
using SNFramework.Net.SNFramework.DomainServices.ExtendObject;
using SNFramework.Net.SNFramework.DomainServices.InputModels;

namespace SNFramework.Net.SNFramework.RepositoryServices.AbstractServices
{
    public interface ISystemLocationRepository
    {
        RouterServiceLocationObject getLocation(int locationID);
        List<SystemLocation> getListSysLocation();
    }

    public interface IUserLocationRepository
    {
        RouterServiceLocationObject getLocation(int locationID);
        int SaveUserLocation(UserLocation location);
        List<UserLocation> getListUserLocation(int accountID);
    }

    public interface ITypeLocationRepository
    {
        List<TypeLocation> getListTypeLocation();
    }

    public interface IMACAccessPointLocationRepository
    {
        RouterServiceLocationObject getLocation(int locationID);
        MACAccessPointLocationInputModel getLocationByMAC(string macAddress);
    }

    public interface IFavouritedPlaceRepository
    {
    }
}
