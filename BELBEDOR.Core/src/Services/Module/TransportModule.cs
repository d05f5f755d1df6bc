using System;
using System.Linq.Expressions;
using DryIoc;
using DryIoc.Modules;
using BELBEDOR.Core.Domain.Audit;
using BELBEDOR.Core.Rest;
using BELBEDOR.Core.Transport;
using BELBEDOR.Core.Transport.Internal;
using BELBEDOR.Core.Transport.Internal.Format;
using BELBEDOR.Core.Transport.Internal.Items;
using BELBEDOR.Core.Transport.Internal.Publish;
using BELBEDOR.Core.Transport.Internal.Refresh;
using BELBEDOR.Core.Transport.Internal.Sync;
using BELBEDOR.Core.Transport.Internal.Upgrade;
using BELBEDOR.Core.Transport.Internal.Verify;
using BELBEDOR.Core.Transport.Upgrade;
using RefreshServiceAdapter = BELBEDOR.Core.Transport.Internal.Refresh.RefreshServiceAdapter;
using RefreshServiceImpl = BELBEDOR.Core.Transport.Internal.Refresh.RefreshServiceImpl;
using SyncService = BELBEDOR.Core.Transport.Internal.Sync.SyncService;

namespace BELBEDOR.Core.Services.Module
{
  /// <summary>
  /// Registers the transports and the services built on them; transports resolve through a fallback
  /// factory so a transport that omits an optional part still yields a usable instance.
  /// </summary>
  internal class TransportModule : IModule
  {
    public void Register(IRegistrator container)
    {
      // Must stay registered, because every RegisterTransport call below resolves this factory to
      // build its transport.
      container.Register<TransportFactoryWithFallbacks>();
      // Replace lets these factory-made registrations override any earlier registration of the
      // same interface.
      RegisterTransport<IConnectTransport>(container, f => f.ProvideConnectTransport());
      RegisterTransport<IPublishTransport>(container, f => f.ProvidePublishTransport());
      RegisterTransport<IRefreshTransport>(container, f => f.ProvideRefreshTransport());
      RegisterTransport<IAuditTransport>(container, f => f.ProvideAuditTransport());
      RegisterTransport<IHandshakeTransport>(container, f => f.ProvideHandshakeTransport());

      container.Register<InternalTransportServices>();

      container.Register<IAuditService, InternalAuditService>();

      container.Register<ChannelDecorator>();
      container.Register<InternalConnectService>();
      // Resolving ConnectService yields the registration of InternalConnectService instead of a
      // separate one.
      container.RegisterMapping<ConnectService, InternalConnectService>();

      container.Register<IHandshakeService, InternalHandshakeService>();

      container.Register<AllItemsProvider>();
      container.Register<PublishItemsService>();
      container.Register<IPublishService, PublishServiceAdapter>();

      container.Register<ItemProtoMapper>();
      container.Register<InternalRefreshService>();
      container.Register<GatewayRefreshService>();
      container.Register<RefreshServiceAdapter>();
      container.Register<IRefreshService, RefreshServiceImpl>();

      container.Register<SyncService>();
      container.Register<InternalRebaseService>();
      container.Register<RemoteBucketReconcileService>();
      container.Register<ISynchronizeService, InternalSynchronizeService>();

      container.Register<InternalWoburnUpgradeService>();
      container.Register<IUpgradeServiceFactory, InternalUpgradeServiceFactory>();

      container.Register<IVerificationService, InternalVerificationService>();

      container.Register<InternalReadinessService>();
      // The mapper is not built by its constructor; it comes from ContentFormat.CreateProtoMapper,
      // and any earlier DtoToProtoMapper registration is replaced.
      container.Register<DtoToProtoMapper>(
        Made.Of(
          _ => ServiceInfo.Of<ContentFormat>(),
          cf => cf.CreateProtoMapper()
        ),
        ifAlreadyRegistered: IfAlreadyRegistered.Replace
      );
    }

    /// <summary>
    /// Registers T as made by calling the given expression on the resolved
    /// TransportFactoryWithFallbacks, replacing any existing registration of T.
    /// </summary>
    private static void RegisterTransport<T>(IRegistrator container, Expression<Func<TransportFactoryWithFallbacks, T>> serviceReturningExpr)
    {
      container.Register<T>(
        Made.Of(
          _ => ServiceInfo.Of<TransportFactoryWithFallbacks>(),
          serviceReturningExpr
        ),
        ifAlreadyRegistered: IfAlreadyRegistered.Replace
      );
    }

    /// <summary>
    /// Wraps the configured ITransport and supplies defaults where it returns null for the audit or
    /// handshake part.
    /// </summary>
    private class TransportFactoryWithFallbacks : IDisposable
    {
      private readonly ITransport _delegate;

      /// <summary>
      /// Lazy so the default audit service is only created when the transport has no audit part of
      /// its own.
      /// </summary>
      private readonly Lazy<AuditService> _defaultAuditService;

      public TransportFactoryWithFallbacks(ITransport transport, Lazy<AuditService> defaultAuditService)
      {
        _delegate = Preconditions.CheckNotNull(transport, "Argument can't be null");
        _defaultAuditService = Preconditions.CheckNotNull(defaultAuditService, "Argument can't be null");
      }

      public IConnectTransport ProvideConnectTransport() => _delegate.ProvideConnectTransport();
      public IPublishTransport ProvidePublishTransport() => _delegate.ProvidePublishTransport();
      public IRefreshTransport ProvideRefreshTransport() => _delegate.ProvideRefreshTransport();

      /// <summary>
      /// A null audit transport falls back to the REST AuditService.
      /// </summary>
      public IAuditTransport ProvideAuditTransport() => _delegate.ProvideAuditTransport() ?? _defaultAuditService.Value;
      /// <summary>
      /// A null handshake transport falls back to a new NoopHandshakeTransport on each call.
      /// </summary>
      public IHandshakeTransport ProvideHandshakeTransport() => _delegate.ProvideHandshakeTransport() ?? new NoopHandshakeTransport();

      /// <summary>
      /// Disposing the factory disposes the wrapped transport.
      /// </summary>
      public void Dispose() => _delegate.Dispose();
    }
  }
}
