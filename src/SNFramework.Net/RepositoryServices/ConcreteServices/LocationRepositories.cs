/*
 * Reads and writes the location tables behind the map and the router. The system, user and MAC
 * access point repositories each resolve a row through GetRouterLocation. Each passes its own
 * service location type id (1, 2 and 3), so the result records which table it came from, and
 * LocationService picks among them by the chosen method.
 */
using System.Collections.Generic;
using SNFramework.Net.SNFramework.DomainServices;
using SNFramework.Net.SNFramework.DomainServices.ExtendObject;
using SNFramework.Net.SNFramework.DomainServices.InputModels;
using SNFramework.Net.SNFramework.RepositoryServices.AbstractServices;

namespace SNFramework.Net.SNFramework.RepositoryServices.ConcreteServices
{
    public class SystemLocationRepository : RepositoryBase, ISystemLocationRepository
    {
        public RouterServiceLocationObject getLocation(int locationID)
        {
            // Null when no SystemLocations row has this LocationID.
            return GetRouterLocation("SystemLocations", 1, locationID);
        }

        public List<SystemLocation> getListSysLocation()
        {
            // Every system location, unfiltered; LocationService narrows the list by distance.
            return Query<SystemLocation>("SELECT * FROM SystemLocations");
        }
    }

    public class UserLocationRepository : RepositoryBase, IUserLocationRepository
    {
        public RouterServiceLocationObject getLocation(int locationID)
        {
            return GetRouterLocation("UserLocations", 2, locationID);
        }

        public int SaveUserLocation(UserLocation location)
        {
            // Returns the new row's LocationID from last_insert_rowid, which LocationService feeds
            // straight back into getLocation.
            return Insert("INSERT INTO UserLocations (AccountID, NameLocation, Descripttion, TypeLocationID, CoordX, CoordY, CoordZ, Hidden, CreateDate) "
                + "VALUES (@AccountID, @NameLocation, @Descripttion, @TypeLocationID, @CoordX, @CoordY, @CoordZ, @Hidden, @CreateDate)", location);
        }

        // The account's own locations that are not hidden.
        public List<UserLocation> getListUserLocation(int accountID)
        {
            // IFNULL makes a NULL Hidden count as visible.
            return Query<UserLocation>("SELECT * FROM UserLocations WHERE AccountID = @accountID AND NOT IFNULL(Hidden, 0)", new { accountID });
        }
    }

    public class TypeLocationRepository : RepositoryBase, ITypeLocationRepository
    {
        public List<TypeLocation> getListTypeLocation()
        {
            return Query<TypeLocation>("SELECT * FROM TypeLocations ORDER BY TypeLocationID");
        }
    }

    public class MACAccessPointLocationRepository : RepositoryBase, IMACAccessPointLocationRepository
    {
        public RouterServiceLocationObject getLocation(int locationID)
        {
            return GetRouterLocation("MACAccessPointLocations", 3, locationID);
        }

        public MACAccessPointLocationInputModel getLocationByMAC(string macAddress)
        {
            // Exact match on the stored address; null when the MAC is unknown, which
            // getCurrentMACAccessPoint replaces with a bare model.
            return QueryFirst<MACAccessPointLocationInputModel>("SELECT * FROM MACAccessPointLocations WHERE MACAddress = @macAddress", new { macAddress });
        }
    }

    public class FavouritedPlaceRepository : RepositoryBase, IFavouritedPlaceRepository
    {
    }
}
