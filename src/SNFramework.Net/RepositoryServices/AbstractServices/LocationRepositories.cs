using System.Collections.Generic;
using SNFramework.Net.SNFramework.DomainServices;

namespace SNFramework.Net.SNFramework.RepositoryServices.AbstractServices
{
    public interface ISystemLocationRepository
    {
    }

    public interface IUserLocationRepository
    {
    }

    public interface ITypeLocationRepository
    {
    }

    public interface IMACAccessPointLocationRepository
    {
    }

    public interface IFavouritedPlaceRepository
    {
    }
}
