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
        public RouterServiceLocationObject RouterSaveOptionalLocation(LocationInputModel model)
        {
            throw new NotImplementedException();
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
