using System.Collections.Generic;
using SNFramework.Net.SNFramework.DomainServices;
using SNFramework.Net.SNFramework.DomainServices.ExtendObject;
using SNFramework.Net.SNFramework.RepositoryServices.AbstractServices;

namespace SNFramework.Net.SNFramework.RepositoryServices.ConcreteServices
{
    public class SystemLocationRepository : RepositoryBase, ISystemLocationRepository
    {
        public RouterServiceLocationObject getLocation(int locationID)
        {
            return QueryFirst<RouterServiceLocationObject>("SELECT LocationID, 1 AS ServiceLocationTypeID, CoordX, CoordY, CoordZ, NameLocation AS PlaceName "
                + "FROM SystemLocations WHERE LocationID = @locationID", new { locationID });
        }
    }

    public class UserLocationRepository : RepositoryBase, IUserLocationRepository
    {
        public RouterServiceLocationObject getLocation(int locationID)
        {
            return QueryFirst<RouterServiceLocationObject>("SELECT LocationID, 2 AS ServiceLocationTypeID, CoordX, CoordY, CoordZ, NameLocation AS PlaceName "
                + "FROM UserLocations WHERE LocationID = @locationID", new { locationID });
        }

        public int SaveUserLocation(UserLocation location)
        {
            return Insert("INSERT INTO UserLocations (AccountID, NameLocation, Descripttion, TypeLocationID, CoordX, CoordY, CoordZ, Hidden, CreateDate) "
                + "VALUES (@AccountID, @NameLocation, @Descripttion, @TypeLocationID, @CoordX, @CoordY, @CoordZ, @Hidden, @CreateDate)", location);
        }
    }

    public class TypeLocationRepository : RepositoryBase, ITypeLocationRepository
    {
    }

    public class MACAccessPointLocationRepository : RepositoryBase, IMACAccessPointLocationRepository
    {
        public RouterServiceLocationObject getLocation(int locationID)
        {
            return QueryFirst<RouterServiceLocationObject>("SELECT LocationID, 3 AS ServiceLocationTypeID, CoordX, CoordY, CoordZ, NameLocation AS PlaceName "
                + "FROM MACAccessPointLocations WHERE LocationID = @locationID", new { locationID });
        }
    }

    public class FavouritedPlaceRepository : RepositoryBase, IFavouritedPlaceRepository
    {
    }
}
