/*
 * Serves the map and location pickers by combining the location repositories with position
 * grouping and the current network access point. RouterSaveOptionalLocation turns the user's
 * choice into one RouterServiceLocationObject, and the list methods keep only locations IsNear the
 * given point. GetListMarkerInRange gathers a member's and their friends' entries, plus the
 * friends themselves, as markers and cuts them to a coordinate box.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SNFramework.Net.SNFramework.Core.AbstractServices;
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
        private readonly ITypeLocationRepository typeLocationRepository;
        private readonly INetworkControl networkControl;
        private readonly IAlgorithmGroupingPosition algorithmGroupingPosition;
        private readonly IAlbumFileRepository albumFileRepository;
        private readonly IFriendRepository friendRepository;
        private readonly IProfileRepository profileRepository;

        // The map's filter words for the entry kinds, in MediaParameterTypes order from Note.
        private static readonly string[] ENTRY_FILTERS = { "NoteLocation", "PhotoLocation", "VideoLocation", "AudioLocation" };
        /// <summary>
        /// Equals the Type literal getListMemberMarker writes into its rows.
        /// </summary>
        private const string MEMBER_FILTER = "MemberLocation";

        public LocationService(ISystemLocationRepository _systemLocationRepository, IUserLocationRepository _userLocationRepository,
            IMACAccessPointLocationRepository _macAccessPointLocationRepository, ITypeLocationRepository _typeLocationRepository,
            INetworkControl _networkControl, IAlgorithmGroupingPosition _algorithmGroupingPosition, IAlbumFileRepository _albumFileRepository,
            IFriendRepository _friendRepository, IProfileRepository _profileRepository)
        {
            systemLocationRepository = _systemLocationRepository;
            userLocationRepository = _userLocationRepository;
            macAccessPointLocationRepository = _macAccessPointLocationRepository;
            typeLocationRepository = _typeLocationRepository;
            networkControl = _networkControl;
            algorithmGroupingPosition = _algorithmGroupingPosition;
            albumFileRepository = _albumFileRepository;
            friendRepository = _friendRepository;
            profileRepository = _profileRepository;
        }

        // SYSTEM, USER and MAC take the chosen row of that table, NEW saves a new user location; anything else gives null.
        public RouterServiceLocationObject RouterSaveOptionalLocation(LocationInputModel model)
        {
            // Exact, case-sensitive string match on the method.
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
                    // The new row is read back by the id SaveUserLocation returns, so NEW yields
                    // the same shape as USER, tagged with type id 2.
                    return userLocationRepository.getLocation(userLocationRepository.SaveUserLocation(location));
                default:
                    return null;
            }
        }

        public List<SystemLocation> getListSysLocation(double coordX, double coordY, double coordZ)
        {
            // All system locations are fetched, then filtered by IsNear on X and Y only.
            return systemLocationRepository.getListSysLocation().Where(l => algorithmGroupingPosition.IsNear(coordX, coordY, l.CoordX, l.CoordY)).ToList();
        }

        public List<UserLocation> getListUserLocation(Account account, double coordX, double coordY, double coordZ)
        {
            // Hidden locations are already dropped by the repository before the distance filter.
            return userLocationRepository.getListUserLocation(account.AccountID).Where(l => algorithmGroupingPosition.IsNear(coordX, coordY, l.CoordX, l.CoordY)).ToList();
        }

        public List<TypeLocation> getListTypeLocation()
        {
            return typeLocationRepository.getListTypeLocation();
        }

        // The place stored for the current access point's MAC, else the MAC alone.
        public MACAccessPointLocationInputModel getCurrentMACAccessPoint()
        {
            string mac = networkControl.GetMACCurrentAccessPoint();
            // The fallback model carries only the MAC address.
            return macAccessPointLocationRepository.getLocationByMAC(mac) ?? new MACAccessPointLocationInputModel { MACAddress = mac };
        }

        // The member's and the member's friends' entries of the filter's kind, or the friends themselves for MemberLocation,
        // or all of these for any other word; only those inside the box.
        public List<MarkerInputModel> GetListMarkerInRange(double minCoordX, double minCoordY, double minCoordZ,
                double maxCoordX, double maxCoordY, double maxCoordZ, string filter, Account viewer, Account member)
        {
            // True for any word outside the five known ones: 'PhotoLocation' gives false and only
            // photos, while null or an empty string gives every kind plus members.
            bool all = filter != MEMBER_FILTER && !ENTRY_FILTERS.Contains(filter);
            // Friends of the member whose map is shown, not of the viewer.
            List<int> friendIDs = friendRepository.GetFriendIDs(member.AccountID);
            // Entries may come from the member or any of these friends.
            List<int> authorIDs = friendIDs.Concat(new[] { member.AccountID }).ToList();
            List<MarkerInputModel> markers = new List<MarkerInputModel>();
            for (int i = 0; i < ENTRY_FILTERS.Length; i++)
            {
                string kind = ENTRY_FILTERS[i];
                if (all || filter == kind)
                {
                    // Index i plus 1 is the MediaParameterTypes value, so NoteLocation asks for 1
                    // and AudioLocation for 4. Entries missing X or Y are dropped, and a missing Z
                    // becomes 0.
                    markers.AddRange(albumFileRepository.getListByAccounts(authorIDs, (MediaParameterTypes)(i + 1)).Where(e => e.CoordX.HasValue && e.CoordY.HasValue)
                        .Select(e => new MarkerInputModel { ID = e.AlbumFileID, Type = kind, Title = e.Title, CoordX = e.CoordX.Value, CoordY = e.CoordY.Value,
                            CoordZ = e.CoordZ ?? 0, urlShowOnGrid = EntryServiceBase.Picture(e, profileRepository), AccountID = e.AccountID }));
                }
            }
            if (all || filter == MEMBER_FILTER)
            {
                // Member markers cover the friends only; the member's own profile is not included.
                markers.AddRange(profileRepository.getListMemberMarker(friendIDs));
            }
            // Inclusive box on X and Y only: with X from 0 to 10, a marker at X 10 stays and one
            // at 10.5 goes.
            return markers.Where(m => m.CoordX >= minCoordX && m.CoordX <= maxCoordX && m.CoordY >= minCoordY && m.CoordY <= maxCoordY).ToList();
        }
    }
}
