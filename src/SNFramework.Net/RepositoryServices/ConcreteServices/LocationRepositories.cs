using System.Collections.Generic;
using SNFramework.Net.SNFramework.DomainServices;
using SNFramework.Net.SNFramework.RepositoryServices.AbstractServices;

namespace SNFramework.Net.SNFramework.RepositoryServices.ConcreteServices
{
    public class SystemLocationRepository : RepositoryBase, ISystemLocationRepository
    {
    }

    public class UserLocationRepository : RepositoryBase, IUserLocationRepository
    {
    }

    public class TypeLocationRepository : RepositoryBase, ITypeLocationRepository
    {
    }

    public class MACAccessPointLocationRepository : RepositoryBase, IMACAccessPointLocationRepository
    {
    }

    public class FavouritedPlaceRepository : RepositoryBase, IFavouritedPlaceRepository
    {
    }
}
