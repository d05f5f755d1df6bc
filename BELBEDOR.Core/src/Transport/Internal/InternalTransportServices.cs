/*
 * Hands out the transport-level services from one place. Each service is wrapped in Lazy, so it is
 * built only when first requested and then reused for every later call. The services are created
 * elsewhere and injected; here they are only resolved and cached. Disposal releases the transport
 * alone.
 */
using System;
using BELBEDOR.Core.Rest;
using BELBEDOR.Core.Services;
using BELBEDOR.Core.Transport.Upgrade;

namespace BELBEDOR.Core.Transport.Internal
{
    internal class InternalTransportServices : ITransportServicesFactory, IDisposable
    {
        private readonly ITransport _transport;
        /// <summary>
        /// A service that is never asked for is never created, and any exception from its factory
        /// surfaces on the first Provide call rather than in this constructor.
        /// </summary>
        private readonly Lazy<ConnectService> _connectService;
        private readonly Lazy<IHandshakeService> _handshakeService;
        private readonly Lazy<TrackingService> _trackingService;
        private readonly Lazy<IPublishService> _publishService;
        private readonly Lazy<IRefreshService> _refreshService;
        private readonly Lazy<ISynchronizeService> _synchronizeService;
        private readonly Lazy<IUpgradeServiceFactory> _upgradeServiceFactory;
        private readonly Lazy<IVerificationService> _verificationService;

        public InternalTransportServices(
            ITransport transport,
            Lazy<IPublishService> publishService,
            Lazy<ISynchronizeService> syncService,
            Lazy<TrackingService> trackingService,
            Lazy<ConnectService> connectService,
            Lazy<IHandshakeService> handshakeService,
            Lazy<IRefreshService> refreshService,
            Lazy<IUpgradeServiceFactory> upgradeServiceFactory,
            Lazy<IVerificationService> verificationService
        )
        {
            _transport = Preconditions.CheckNotNull(transport, "Argument can't be null");
            _trackingService = Preconditions.CheckNotNull(trackingService, "Argument can't be null");
            _connectService = Preconditions.CheckNotNull(connectService, "Argument can't be null");
            _handshakeService = Preconditions.CheckNotNull(handshakeService, "Argument can't be null");
            _publishService = Preconditions.CheckNotNull(publishService, "Argument can't be null");
            _refreshService = Preconditions.CheckNotNull(refreshService, "Argument can't be null");
            _synchronizeService = Preconditions.CheckNotNull(syncService, "Argument can't be null");
            _upgradeServiceFactory = Preconditions.CheckNotNull(upgradeServiceFactory, "Argument can't be null");
            _verificationService = Preconditions.CheckNotNull(verificationService, "Argument can't be null");
        }
        
        /// <summary>
        /// Only the transport is disposed. Lazy values that were already created are left as they
        /// are, and nothing blocks Provide calls after disposal.
        /// </summary>
        public void Dispose()
        {
            _transport.Dispose();
        }

        /// <summary>
        /// Each Provide method returns the same instance on every call, created by its Lazy factory
        /// the first time.
        /// </summary>
        public TrackingService ProvideTrackingService() => _trackingService.Value;
        public ConnectService ProvideConnectService() => _connectService.Value;
        public IPublishService ProvidePublishService() => _publishService.Value;
        public IRefreshService ProvideRefreshService() => _refreshService.Value;
        public ISynchronizeService ProvideSynchronizeService() => _synchronizeService.Value;
        public IHandshakeService ProvideHandshakeService() => _handshakeService.Value;
        public IUpgradeServiceFactory ProvideUpgradeServiceFactory() => _upgradeServiceFactory.Value;
        public IVerificationService ProvideVerificationService() => _verificationService.Value;

    }
}
