/*
 * Maps each service and repository interface to a concrete class in StructureMap's static
 * ObjectFactory, and has MVC build controllers through that container. Application_Start registers
 * the mappings by constructing this factory. GetControllerInstance then asks ObjectFactory for
 * each requested controller type, and StructureMap fills the controller's constructor dependencies
 * from these mappings. Two mappings take constructor values from the application settings.
 */
namespace WELRINIX
{
    using System;
    using System.Diagnostics;
    using System.Web.Mvc;
    using System.Web.Routing;
    using StructureMap;
    using SNFramework.Net.SNFramework.Services.AbstractServices;
    using SNFramework.Net.SNFramework.Services.ConcreteServices;
    using SNFramework.Net.SNFramework.RepositoryServices.AbstractServices;
    using SNFramework.Net.SNFramework.RepositoryServices.ConcreteServices;
    using SNFramework.Net.SNFramework.Core;
    using SNFramework.Net.SNFramework.Core.AbstractServices;
    using SNFramework.Net.SNFramework.Core.ConcreteServices;
    using SNFramework.Net.SNFramework.DataContextServices.AbstractServices;
    using SNFramework.Net.SNFramework.DataContextServices.ConcreteServices;

    public class StructureMapControllerFactory : DefaultControllerFactory
    {
        public StructureMapControllerFactory()
        {
            // Initialize configures the static container used by the whole application, so every
            // later ObjectFactory lookup sees these mappings.
            StructureMap.ObjectFactory.Initialize(x =>
                {
                    // Each For/Use pair tells the container which class to build whenever a
                    // constructor asks for that interface.
                    x.For<IAccountService>().Use<AccountService>();
                    x.For<IAccountRepository>().Use<AccountRepository>();
                    x.For<IUserSession>().Use<UserSession>();
                    x.For<IRedirector>().Use<Redirector>();
                    x.For<IEmailService>().Use<EmailService>();
                    x.For<IProfileService>().Use<ProfileService>();
                    x.For<IConfiguration>().Use<Configuration>();
                    x.For<IProfileRepository>().Use<ProfileRepository>();
                    x.For<IProfileAttributeService>().Use<ProfileAttributeService>();
                    x.For<ILevelOfExperienceTypeRepository>().Use<LevelOfExperienceTypeRepository>();
                    x.For<IProfileAttributeRepository>().Use<ProfileAttributeRepository>();
                    x.For<IPrivacyFlagRepository>().Use<PrivacyFlagRepository>();
                    x.For<IAvatarFileNameRepository>().Use<AvatarFileNameRepository>();
                    x.For<IPrivacyService>().Use<PrivacyService>();
                    x.For<IFriendService>().Use<FriendService>();
                    x.For<IFriendRepository>().Use<FriendRepository>();
                    x.For<IFriendInvitationRepository>().Use<FriendInvitationRepository>();
                    x.For<IAlertService>().Use<AlertService>();
                    x.For<IMessageService>().Use<MessageService>();
                    x.For<IMessageRepository>().Use<MessageRepository>();
                    x.For<IMessageRecipientRepository>().Use<MessageRecipientRepository>();
                    x.For<IWebContext>().Use<WebContext>();
                    x.For<IAlertRepository>().Use<AlertRepository>();
                    x.For<IGroupMemberRepository>().Use<GroupMemberRepository>();
                    x.For<IVisibilityLevelRepository>().Use<VisibilityLevelRepository>();
                    x.For<IFriendInvitationRepository>().Use<FriendInvitationRepository>();
                    x.For<IFriendInvitationService>().Use<FriendInvitationService>();
                    x.For<IJobRepository>().Use<JobRepository>();
                    x.For<IDiplomaRepository>().Use<DiplomaRepository>();
                    x.For<INoteService>().Use<NoteService>();
                    x.For<IMessageFolderRepository>().Use<MessageFolderRepository>();
                    x.For<IPhotoFileNameRepository>().Use<PhotoFileNameRepository>();
                    x.For<IAlbumFileRepository>().Use<AlbumFileRepository>();
                    x.For<IFileRepository>().Use<FileRepository>();
                    x.For<IMediaService>().Use<MediaService>();
                    x.For<IEntryFriendService>().Use<EntryFriendService>();
                    x.For<ILikeRepository>().Use<LikeRepository>();
                    x.For<IThaoTacTrenEntryService>().Use<ThaoTacTrenEntryService>();
                    x.For<ICommentRepository>().Use<CommentRepository>();
                    x.For<INotificationRepository>().Use<NotificationRepository>();

                    // Connection receives the same SQLite connection string the index build uses.
                    // It is passed by the constructor parameter name ConnStr, so that name must
                    // match the class's parameter.
                    x.For<IConnection>().Use<Connection>().Ctor<string>("ConnStr").Is(WELRINIX.Properties.Settings.Default.DBSNLConnectionString);
                    // The grouping algorithm gets the distance limit and the unit character from
                    // settings, matched by the constructor parameter names limitInterval and unit.
                    x.For<IAlgorithmGroupingPosition>().Use<AlgorithmGroupingPosition>()
                        .Ctor<double>("limitInterval").Is(WELRINIX.Properties.Settings.Default.LimitIntervalDistance)
                        .Ctor<char>("unit").Is(WELRINIX.Properties.Settings.Default.UnitDistance);

                    x.For<ISystemLocationRepository>().Use<SystemLocationRepository>();
                    x.For<IUserLocationRepository>().Use<UserLocationRepository>();
                    x.For<IFavouritedPlaceRepository>().Use<FavouritedPlaceRepository>();
                    x.For<ITypeLocationRepository>().Use<TypeLocationRepository>();
                    x.For<ILocationService>().Use<LocationService>();
                    x.For<IStatusUpdateRepository>().Use<StatusUpdateRepository>();
                    x.For<IStatusLikeRepository>().Use<StatusLikeRepository>();
                    x.For<ICommentStatusUpdateRepository>().Use<CommentStatusUpdateRepository>();
                    x.For<IStatusService>().Use<StatusService>();

                    x.For<IMailMessageDataRepository>().Use<MailMessageDataRepository>();

                    x.For<IMACAccessPointLocationRepository>().Use<MACAccessPointLocationRepository>();
                    x.For<INetworkControl>().Use<NetworkControl>();
                });
        }

        /// <summary>
        /// MVC calls this with the type it resolved from the route's controller name.
        /// </summary>
        protected override IController GetControllerInstance(RequestContext requestContext, Type controllerType)
        {
            // A null type means no controller matched the name, and the MVC default handling deals
            // with it.
            if (controllerType == null)
                return base.GetControllerInstance(requestContext, controllerType);

            try
            {
                // StructureMap builds the concrete controller and supplies its constructor
                // arguments from the mappings above.
                return StructureMap.ObjectFactory.GetInstance(controllerType) as Controller;
            }
            catch (StructureMap.StructureMapException)
            {
                // Writes the container's full list of registrations to the debug output to help
                // trace a missing mapping. It then rethrows, so the request still fails with the
                // original exception.
                Debug.WriteLine(StructureMap.ObjectFactory.WhatDoIHave());
                throw;
            }
        }
        
    }
}
