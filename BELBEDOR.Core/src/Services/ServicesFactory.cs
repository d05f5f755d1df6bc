/*
 * Builds the set of services for one authentication setup on top of a SharedServicesFactory.
 * Create validates the options, builds the shared factory, and picks the authentication path. That
 * path calls an internal constructor, which builds a child DryIoc container and registers in it a
 * copy of the item mapper, the current channel, the token provider and the user and REST modules.
 * The transport module is added only when the shared factory offers a transport. Each child
 * container, the shared factory and every disposable from Create<T> or WithTransport is collected
 * as a shutdown hook and disposed, in the order it was added, by Dispose.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using DryIoc;
using DryIoc.Modules;
using NLog;
using BELBEDOR.Core.Auth;
using BELBEDOR.Core.Commit;
using BELBEDOR.Core.Domain.Audit;
using BELBEDOR.Core.Exceptions;
using BELBEDOR.Core.Rest;
using BELBEDOR.Core.Services.Module;
using BELBEDOR.Core.Transport;
using BELBEDOR.Core.Transport.Internal;
using BELBEDOR.Core.Types;
using BELBEDOR.Persistence.KV;
using static BELBEDOR.Core.Preconditions;

namespace BELBEDOR.Core.Services
{
    public class ServicesFactory : IDisposable
    {
        private readonly SharedServicesFactory _parent;
        private readonly RestServicesFactory _restServicesFactory;
        private readonly ItemMapper _itemMapper;
        private readonly InternalTransportServices _transportServicesFactory;
        private readonly IDomainServicesFactory _domainServicesFactory;
        private readonly IList<IDisposable> _shutdownHooks = new List<IDisposable>();
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        ///  Liveness Service that provides the caller with the ability to check if the Single Adapter server are alive to accept connections.
        /// </summary>
        public LivenessService LivenessService => _parent.LivenessService;

        /// <summary>
        /// Configuration shared between services
        /// </summary>
        public Configuration Configuration => _parent.Configuration;

        /// <summary>
        /// ItemRegistrar instance
        /// </summary>
        public IItemRegistrar ItemRegistrar => _itemMapper;


        /// <summary>
        /// AuthService instance - shared by all endpoints
        /// </summary>
        public IAuthService AuthService { get; }


        /// <summary>
        /// TokenProvider instance - shared by all endpoints
        /// </summary>
        public TokenProvider TokenProvider { get; }

        /// <summary>
        /// CurrentChannel instance - defines the channel in use during authentication - shared by all endpoints
        /// </summary>
        public readonly CurrentChannel _currentChannel = new CurrentChannel();
        /// <summary>
        /// The same instance is registered in the container, so services resolved from it see the
        /// channel set here.
        /// </summary>
        public CurrentChannel CurrentChannel => _currentChannel;

        /// <summary>
        /// Store instance - shared by all endpoints
        /// </summary>
        public Store Store => _parent.Store;

        /// <summary>
        /// Cache Store instance - shared by all endpoints
        /// </summary>
        public Store CacheStore => _parent.CacheStore;

        /// <summary>
        /// Set the data source type to be BELBEDOR or OPRA
        /// </summary>
        public DataSourceType DataSourceType { get; }

        /// <summary>
        /// Child of the shared factory's container. Registrations here override the parent's for
        /// this factory only.
        /// </summary>
        internal readonly IContainer _container;

        public static async Task<ServicesFactory> Create(string endpoint, Options options)
        {
            ValidateOptions(options);

            var sharedServicesFactory = await SharedServicesFactory.Create(endpoint, options);

            var servicesFactory = CreateServicesFactory(options, sharedServicesFactory);

            // Disposing this factory also disposes the shared factory built for it.
            servicesFactory.RegisterShutdownHook(sharedServicesFactory);
            return servicesFactory;
        }

        private static ServicesFactory CreateServicesFactory(Options options, SharedServicesFactory sharedServicesFactory)
        {
            // Order of precedence: a credentials provider first, then an access and refresh token
            // provider pair, then the plain token provider.
            if (options.CredentialsProvider != null)
            {
                logger.Info("ServicesFactory: using CredentialsProvider");
                return sharedServicesFactory.Create(options.CredentialsProvider, null);
            }

            if (options is not null && options.AccessTokenProvider != null && options.RefreshTokenProvider != null)
            {
                logger.Info("ServicesFactory: using RefreshingAuthService");
                return sharedServicesFactory.Create(options.AccessTokenProvider(), options.RefreshTokenProvider(),
                    options.AccessExpiresWithin, options.ErrorListener);
            }

            logger.Info("ServicesFactory: using TokenProvider from Options");
            return sharedServicesFactory.Create(CheckNotNull(options.TokenProvider, "Argument can't be null"));
        }

        /// <summary>
        /// Fresh tokens come from the auth service's GetFreshTokenAsync, wrapped as a
        /// TokenProvider.
        /// </summary>
        internal ServicesFactory(SharedServicesFactory parent, IAuthService authService) : this(parent,
            new TokenProvider(authService.GetFreshTokenAsync))
        {
            AuthService = CheckNotNull(authService, "Argument can't be null");
        }

        internal ServicesFactory(SharedServicesFactory parent, TokenProvider tokenProvider)
        {
            _parent = parent;
            TokenProvider = CheckNotNull(tokenProvider, "Argument can't be null");
            // Registrations go to a mapper returned by ItemMapper.CopyItemMapper, not to the
            // parent's mapper instance.
            _itemMapper = ItemMapper.CopyItemMapper(parent._itemMapper);

            _container = RegisterShutdownHook(parent.CreateChildContainer());

            // Replace overrides any registration of these types already present, so resolutions in
            // this container get this factory's instances.
            _container.RegisterInstance(_itemMapper, IfAlreadyRegistered.Replace);
            _container.RegisterInstance(_currentChannel, IfAlreadyRegistered.Replace);
            _container.RegisterInstance(tokenProvider);
            _container.RegisterModule<UserModule>();
            _container.RegisterModule<RestServicesModule>();

            // Resolved only after both modules are registered, since the REST services depend on
            // them.
            _restServicesFactory = _container.Resolve<RestServicesFactory>();

            DataSourceType = _container.Resolve<DataSourceType>();

            // When the shared factory has no transport, both transport-related fields stay null
            // and their Provide methods return null.
            var transport = parent.Transport?.Create(parent.Configuration, tokenProvider);
            if (transport is not null)
            {
                _container.RegisterInstance(transport);
                _container.RegisterModule<TransportModule>();
                _transportServicesFactory = _container.Resolve<InternalTransportServices>();
                // Set only when the transport also implements IDomainServicesFactory; otherwise
                // null.
                _domainServicesFactory = transport as IDomainServicesFactory;
            }
        }

        /// <summary>
        /// A disposable result is tracked as a shutdown hook, so it is disposed together with this
        /// factory.
        /// </summary>
        public T Create<T>(Func<Configuration, TokenProvider, T> factory)
        {
            var instance = factory(Configuration, TokenProvider);
            if (instance is IDisposable disposable)
            {
                RegisterShutdownHook(disposable);
            }

            return instance;
        }

        /// <summary>
        /// Each call creates a separate child container with its own transport, and that container
        /// is disposed with this factory.
        /// </summary>
        public ITransportServicesFactory WithTransport(TransportFactory factory)
        {
            var container = RegisterShutdownHook(_container.CreateChild());
            container.RegisterInstance(factory.Create(Configuration, TokenProvider));

            container.RegisterModule<TransportModule>();
            return container.Resolve<InternalTransportServices>();
        }

        public ITransportServicesFactory ProvideTransportServicesFactory() => _transportServicesFactory;

        public IDomainServicesFactory ProvideDomainServicesFactory() => _domainServicesFactory;

        public RestServicesFactory ProvideRestServicesFactory() => _restServicesFactory;

        /// <summary>
        /// Reads the current channel on every call, not once when the provider is created.
        /// </summary>
        public Func<Channel> ProvideChannelProvider() => () => CurrentChannel.Get();

        /// <summary>
        /// ZoneId is required only with the access and refresh token pair. A credentials provider
        /// or a token provider alone passes the first check.
        /// </summary>
        private static void ValidateOptions(Options options)
        {
            CheckArgument(options.CredentialsProvider != null
                          || options.TokenProvider != null
                          || (options.AccessTokenProvider != null && options.RefreshTokenProvider != null &&
                              options.ZoneId != null),
                "credentialsProvider OR tokenProvider OR the set of AccessTokenProvider, RefreshTokenProvider and ZoneId is required");
            CheckNotNull(options.DataSourceType, "DataSourceType must be provided");
            CheckState(!string.IsNullOrEmpty(options.ClientId), "ClientId must be provided");
            CheckNotNull(options.MetricsRoot, "Argument can't be null");
            CheckNotNull(options.ConfigurationDecorator, "Argument can't be null");
            CheckNotNull(options.ConnectorInfo, "Argument can't be null");
            CheckNotNull(options.HttpClientDecorator, "Argument can't be null");
            CheckNotNull(options.ErrorListener, "Argument can't be null");
        }

        [Obsolete("Use ItemRegistrar property")]
        public IItemRegistrar ProvideItemRegistrar() => _itemMapper;

        public ICommitStore ProvideCommitStore() => _container.Resolve<ICommitStore>();

        /// <summary>
        /// A failing hook is logged and skipped, so the hooks after it are still disposed.
        /// </summary>
        public void Dispose()
        {
            foreach (var hook in _shutdownHooks)
            {
                try
                {
                    hook.Dispose();
                }
                catch (Exception e)
                {
                    logger.Error(e, "error while disposing shutdown hooks");
                }
            }
        }

        /// <summary>
        /// Returns its argument so a call can register and assign in one expression.
        /// </summary>
        private T RegisterShutdownHook<T>(T closeable) where T : IDisposable
        {
            _shutdownHooks.Add(closeable);
            return closeable;
        }
    }
}
