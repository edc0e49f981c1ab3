using System;
using System.Collections.Generic;
using SNFramework.Net.SNFramework.DomainServices;
using SNFramework.Net.SNFramework.DomainServices.ExtendObject;
using SNFramework.Net.SNFramework.DomainServices.InputModels;
using SNFramework.Net.SNFramework.RepositoryServices.AbstractServices;
using SNFramework.Net.SNFramework.Services.AbstractServices;

namespace SNFramework.Net.SNFramework.Services.ConcreteServices
{
    public class LocationService : ILocationService
    {
        private readonly ISystemLocationRepository systemLocationRepository;
        private readonly IUserLocationRepository userLocationRepository;
        private readonly IMACAccessPointLocationRepository macAccessPointLocationRepository;

        public LocationService(ISystemLocationRepository _systemLocationRepository, IUserLocationRepository _userLocationRepository,
            IMACAccessPointLocationRepository _macAccessPointLocationRepository)
        {
            systemLocationRepository = _systemLocationRepository;
            userLocationRepository = _userLocationRepository;
            macAccessPointLocationRepository = _macAccessPointLocationRepository;
        }

        // SYSTEM, USER and MAC take the chosen row of that table, NEW saves a new user location; anything else gives null.
        public RouterServiceLocationObject RouterSaveOptionalLocation(LocationInputModel model)
        {
            switch (model.MethodLocation)
            {
                case "SYSTEM":
                    return systemLocationRepository.getLocation(model.LocationID);
                case "USER":
                    return userLocationRepository.getLocation(model.LocationID);
                case "MAC":
                    return macAccessPointLocationRepository.getLocation(model.LocationID);
                case "NEW":
                    UserLocation location = new UserLocation { AccountID = model.AccountID, NameLocation = model.NameLocation,
                        Descripttion = model.Descripttion, TypeLocationID = model.TypeLocationID, CoordX = model.CoordX, CoordY = model.CoordY,
                        CoordZ = model.CoordZ, Hidden = model.Hidden, CreateDate = DateTime.Now };
                    return userLocationRepository.getLocation(userLocationRepository.SaveUserLocation(location));
                default:
                    return null;
            }
        }

        public List<SystemLocation> getListSysLocation(double coordX, double coordY, double coordZ)
        {
            throw new NotImplementedException();
        }

        public List<UserLocation> getListUserLocation(Account account, double coordX, double coordY, double coordZ)
        {
            throw new NotImplementedException();
        }

        public List<TypeLocation> getListTypeLocation()
        {
            throw new NotImplementedException();
        }

        public MACAccessPointLocationInputModel getCurrentMACAccessPoint()
        {
            throw new NotImplementedException();
        }

        public List<MarkerInputModel> GetListMarkerInRange(double minCoordX, double minCoordY, double minCoordZ,
                double maxCoordX, double maxCoordY, double maxCoordZ, string filter, Account viewer, Account member)
        {
            throw new NotImplementedException();
        }
    }
}
