/*
 * Builds the gRPC-backed transports and domain services from configuration endpoints and a token
 * provider. GrpcTransport puts one gateway client on the main channel and shares it among the
 * publish, refresh, connect and handshake transports. It puts the audit client and the
 * subscription, partition and entity-set services on the proxy channel. TransportFactoryImpl opens
 * fresh ChannelAdapters on each Create and hands them to the transport to dispose.
 * GrpcTransportFactory opens its two adapters once, reuses them for every transport it creates and
 * disposes them itself. GrpcServices exposes the proxy-channel services on their own.
 */
using System;
using System.Collections.Generic;
using BELBEDOR.Core.Auth;
using BELBEDOR.Core.Domain.EntitySet;
using BELBEDOR.Core.Domain.Partition;
using BELBEDOR.Core.Domain.Subscription;
using BELBEDOR.Core.Services;
using BELBEDOR.Core.Transport;
using BELBEDOR.Grpc.Adapter;
using BELBEDOR.Grpc.Domain;

namespace BELBEDOR.Grpc
{
    public class GrpcServices : IDisposable, IDomainServicesFactory
    {
        /// <summary>
        /// This adapter is owned here and disposed in Dispose; the three services share the call
        /// invoker it creates.
        /// </summary>
        private readonly ChannelAdapter _channelAdapterProxy;
        private readonly GrpcSubscriptionService _subscriptionService; 
        private readonly GrpcPartitionService _partitionService;
        private readonly GrpcEntitySetService _entitySetService;

        public GrpcServices(TokenProvider tokenProvider, Configuration cfg, IList<string> certChain = null )
        {
            // Only the proxy endpoint is opened here, because all three services run on the proxy
            // channel.
            _channelAdapterProxy = new ChannelAdapter(cfg.GrpcProxyEndpoint, certChain);
            var channelProxy = _channelAdapterProxy.CreateAuthenticated(tokenProvider);
            _subscriptionService = new GrpcSubscriptionService(channelProxy);
            _partitionService = new GrpcPartitionService(channelProxy);
            _entitySetService = new GrpcEntitySetService(channelProxy);
        }

        /// <summary>
        /// The returned delegate captures certChain, and each invocation builds a new GrpcServices
        /// with its own adapter. The delegate takes configuration first and provider second, while
        /// the constructor expects the provider first.
        /// </summary>
        public static Func<Configuration,TokenProvider,GrpcServices> Create(IList<string> certChain = null)
        {
            return (configuration, provider) => new GrpcServices(provider,configuration,certChain);
        }
        public ISubscriptionService ProvideSubscriptionService()
        {
            return _subscriptionService;
        }

        public IPartitionService ProvidePartitionService()
        {
            return _partitionService;
        }

        public IEntitySetService ProvideEntitySetService()
        {
            return _entitySetService;
        }

        public void Dispose()
        {
            _channelAdapterProxy.Dispose();
        }
    }

    internal class TransportFactoryImpl : TransportFactory, IDisposable
    {
        /// <summary>
        /// Captured at construction and passed to every ChannelAdapter this factory opens; a null
        /// value is passed through as it is.
        /// </summary>
        private readonly IList<string> _certChain;

        public TransportFactoryImpl(IList<string> certChain = null)
        {
            _certChain = certChain;
        }

        public ITransport Create(Configuration cfg, TokenProvider tokenProvider)
        {
            // Each Create opens two new adapters, one per endpoint. Ownership moves to the
            // returned transport through its disposables list, so disposing that transport closes
            // them.
            var channelAdapter = new ChannelAdapter(cfg.GrpcEndpoint, _certChain);
            var channelAdapterProxy = new ChannelAdapter(cfg.GrpcProxyEndpoint, _certChain);
            var channel = channelAdapter.CreateAuthenticated(tokenProvider);
            var channelProxy = channelAdapterProxy.CreateAuthenticated(tokenProvider);
            return new GrpcTransport(channel, channelProxy, new List<IDisposable>{channelAdapter , channelAdapterProxy});
        }

        /// <summary>
        /// Nothing is held here, since each transport owns the adapters created for it.
        /// </summary>
        public void Dispose()
        {
        }
    }

    public class GrpcTransport : ITransport, IDisposable, IDomainServicesFactory
    {
        private readonly GrpcPublishTransport _publishTransport;
        private readonly GrpcRefreshTransport _refreshTransport;
        private readonly GrpcConnectTransport _connectTransport;
        private readonly GrpcHandshakeTransport _handshakeTransport;
        private readonly GrpcAuditTransport _auditTransport;

        private readonly GrpcSubscriptionService _subscriptionService; 
        private readonly GrpcPartitionService _partitionService;
        private readonly GrpcEntitySetService _entitySetService;

        /// <summary>
        /// Resources this transport releases on Dispose; it is filled from the constructor argument
        /// and not added to later.
        /// </summary>
        private readonly List<IDisposable> _disposables = new List<IDisposable>();

        internal GrpcTransport(global::Grpc.Core.CallInvoker callInvoker, global::Grpc.Core.CallInvoker callInvokerProxy, IEnumerable<IDisposable> disposables)
        {
            _disposables.AddRange(disposables);
            // One gateway client is shared by the four transports built on the main channel.
            var gatewayService = new Service.GatewayService.GatewayServiceClient(callInvoker);
            _publishTransport = new GrpcPublishTransport(gatewayService);
            _refreshTransport = new GrpcRefreshTransport(gatewayService);
            _connectTransport = new GrpcConnectTransport(gatewayService);
            _handshakeTransport = new GrpcHandshakeTransport(gatewayService);
            // Audit and the domain services talk over the proxy channel, not the gateway channel.
            var auditService = new Lake.Audit.AuditService.AuditServiceClient(callInvokerProxy);
            _auditTransport = new GrpcAuditTransport(auditService);

            _subscriptionService = new GrpcSubscriptionService(callInvokerProxy);
            _partitionService = new GrpcPartitionService(callInvokerProxy);
            _entitySetService = new GrpcEntitySetService(callInvokerProxy);
        }

        public static TransportFactory Create(string certContent = null)
        {
            // A single certificate string becomes a one-element chain; null leaves the chain null.
            return certContent != null ? new TransportFactoryImpl(new List<string> {certContent}) : new TransportFactoryImpl(certChain:null);
        }

        public static TransportFactory Create(IList<string> CertChain)
        {
            return new TransportFactoryImpl(CertChain);
        }

        public IConnectTransport ProvideConnectTransport()
        {
            return _connectTransport;
        }

        public IPublishTransport ProvidePublishTransport()
        {
            return _publishTransport;
        }

        public IRefreshTransport ProvideRefreshTransport()
        {
            return _refreshTransport;
        }

        public IAuditTransport ProvideAuditTransport()
        {
            return _auditTransport;
        }

        public IHandshakeTransport ProvideHandshakeTransport()
        {
            return _handshakeTransport;
        }

        public void Dispose()
        {
            // Only what was handed in is disposed. Transports from GrpcTransportFactory get an
            // empty list, so their channels outlive the transport.
            foreach (var disposable in _disposables)
            {
                disposable.Dispose();
            }
        }

        public IPartitionService ProvidePartitionService()
        {
            return _partitionService;
        }

        public IEntitySetService ProvideEntitySetService()
        {
            return _entitySetService;
        }

        public ISubscriptionService ProvideSubscriptionService()
        {
            return _subscriptionService;
        }
    }

    /// <summary>
    /// Obsolete raises a compile warning pointing callers to GrpcTransport; the subclass adds
    /// nothing to its base.
    /// </summary>
    [Obsolete("Use GrpcTransport")]
    public class Transport : GrpcTransport
    {
        internal Transport(global::Grpc.Core.CallInvoker callInvoker, global::Grpc.Core.CallInvoker callInvokerProxy, IEnumerable<IDisposable> disposables)
            : base(callInvoker,callInvokerProxy, disposables)
        {
            
        }
    }

    internal class SharedTransportFactoryImpl : SharedTransportFactory, IDisposable
    {
        private readonly ICollection<string> _certChain;
        /// <summary>
        /// Every factory this object has created, disposed together when it is disposed.
        /// </summary>
        private readonly IList<IDisposable> _disposables = new List<IDisposable>();

        public SharedTransportFactoryImpl(ICollection<string> certChain = null) 
        {
            _certChain = certChain;
        }

        public TransportFactory Create(Configuration cfg)
        {
            // Each Create opens a new factory with its own pair of adapters, even for the same
            // configuration.
            var factory = new GrpcTransportFactory(cfg, _certChain);
            _disposables.Add(factory);
            return factory;
        }

        public void Dispose()
        {
            foreach (var disposable in _disposables)
            {
                disposable.Dispose();
            }
        }
    }

    public class GrpcTransportFactory : TransportFactory, IDisposable
    {
        /// <summary>
        /// Opened once in the constructor and shared by every transport this factory creates.
        /// </summary>
        private readonly ChannelAdapter _channel;
        private readonly ChannelAdapter _channelProxy;

        public GrpcTransportFactory(Configuration cfg, ICollection<string> certChain = null)
        {
            _channel = new ChannelAdapter(cfg.GrpcEndpoint, certChain);
            _channelProxy = new ChannelAdapter(cfg.GrpcProxyEndpoint, certChain);
        }

        /// <summary>
        /// Each transport gets new authenticated invokers over the shared adapters and an empty
        /// disposables list, so the adapters stay open until this factory is disposed.
        /// </summary>
        public ITransport Create(Configuration cfg, TokenProvider tokenProvider)
        {
            var channel = _channel.CreateAuthenticated(tokenProvider);
            var channelProxy = _channelProxy.CreateAuthenticated(tokenProvider);
            return new GrpcTransport(channel, channelProxy, new List<IDisposable>());            
        }

        public static SharedTransportFactory Create(string certContent = null)
        {
            // A single certificate string becomes a one-element chain; null leaves the chain null.
            return certContent != null ? new SharedTransportFactoryImpl(new List<string> {certContent}) : new SharedTransportFactoryImpl(certChain:null);
        }

        public static SharedTransportFactory Create(ICollection<string> CertChain)
        {
            return new SharedTransportFactoryImpl(CertChain);
        }

        public void Dispose()
        {
            // Transports created here share these adapters, so disposing the factory also ends
            // their channels.
            _channel.Dispose();
            _channelProxy.Dispose();
        }
    }
}
