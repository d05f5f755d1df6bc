/*
 * Builds and owns the resources every service shares: an HTTP client, the parsed server
 * configuration, the stores, an optional transport factory and a singleton DryIoc container.
 * Create fixes the endpoint, validates the options, builds the client, fetches the well-known
 * configuration and then runs the private constructor. The Create overloads combine this factory
 * with an auth service or token provider into a ServicesFactory. ProvideConnectService and
 * ProvideRestServicesFactory build per-token services, REST ones in a child container. Disposable
 * resources are added to a shutdown hook list as they are created and disposed together by
 * Dispose.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using App.Metrics;
using DryIoc;
using DryIoc.Modules;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NLog;
using BELBEDOR.Core.Auth;
using BELBEDOR.Core.Internal;
using BELBEDOR.Core.Rest;
using BELBEDOR.Core.Services.Module;
using BELBEDOR.Core.Transport;
using BELBEDOR.Core.Transport.Internal;
using BELBEDOR.Core.Types;
using BELBEDOR.Persistence;
using BELBEDOR.Persistence.KV;

namespace BELBEDOR.Core.Services
{
    /**
  * Most of the services exposed by the SDK require some shared resources such as a <code>HTTPClient</code>,
  * authentication service, refreshing tokens... That's why there is a reason to have a shared services factory that
  * can be used to create those services.
  * <p>
  * These services must be shared to avoid attempt to use multiple tokens for
  * the same user or exhaust the number of connections opened to an endpoint (although configuring
  * your own <code>HTTPClient</code> could be also a solution to achieve this last issue).
  */
    public class SharedServicesFactory : IDisposable
    {
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Finds the IAutoLoadStoreFactory implementations that supply a store when the options
        /// carry none.
        /// </summary>
        private readonly BELBEDOR.Core.Internal.ComponentsLoader _componentsLoader = new ComponentsLoader();
        /// <summary>
        /// Singleton resolved from the root container; the copy constructor shares the same
        /// instance.
        /// </summary>
        internal readonly ItemMapper _itemMapper;

        private readonly IContainer _container;
        private readonly DataSourceType _dataSourceType;
        /// <summary>
        /// Applied to each new HttpClient created for the auth services.
        /// </summary>
        private readonly Func<HttpClient, HttpClient> _decorateHttpClient;
        private readonly string _clientId;
        private readonly string _clientSecret;
        private readonly TimeZoneInfo _zoneId;
        /// <summary>
        /// Holds disposables in the order they were registered; Dispose walks it in that order.
        /// </summary>
        private readonly IList<IDisposable> _shutdownHooks = new List<IDisposable>();

        public static async Task<SharedServicesFactory> Create(string endpoint, SharedOptions options)
        {
            // The endpoint is null-checked and then fixed once, so the liveness check, the
            // well-known fetch and the constructor all use the same string.
            endpoint = EndpointFix.FixRestEndpoint(Preconditions.CheckNotNull(endpoint, "endpoint can't be null"));

            ValidateOptions(options);

            HttpClientHandler handler = HttpClientHandlerFactory.Create(options.CertChain);

            // The client has a 60 second timeout, and the decorator may wrap or replace it before
            // any request is sent.
            HttpClient httpClient = options.DecorateHttpClient(new HttpClient(handler)
                {Timeout = new TimeSpan(0, 0, 60)});

            // The configuration is fetched before construction, so a failed request throws and no
            // factory is built.
            JObject config = await FetchWellKnownConfig(httpClient, endpoint);

            return new SharedServicesFactory(endpoint, options, httpClient, config);
        }

        /// <summary>
        /// Shares the container, stores, configuration and transport with the copy, but this
        /// instance starts with an empty shutdown hook list.
        /// </summary>
        internal SharedServicesFactory(SharedServicesFactory copy)
        {
            LivenessService = copy.LivenessService;
            Configuration = copy.Configuration;
            Store = copy.Store;
            CacheStore = copy.CacheStore;

            _itemMapper = copy._itemMapper;
            _container = copy._container;
            _dataSourceType = copy._dataSourceType;
            _decorateHttpClient = copy._decorateHttpClient;
            _clientId = copy._clientId;
            _clientSecret = copy._clientSecret;
            _zoneId = copy._zoneId;

            Transport = copy.Transport;
        }

        /// <summary>
        /// Configuration, Store and CacheStore must be set before CreateContainer, which registers
        /// them as instances.
        /// </summary>
        private SharedServicesFactory(string endpoint, SharedOptions options, HttpClient httpClient, JObject config)
        {
            LivenessService = new RestLivenessService(httpClient, endpoint);

            Configuration = ConfigurationParser.Parse(options, config);

            // Either the store from the options or the auto-loaded default is added as a shutdown
            // hook and is disposed with this factory.
            Store = RegisterShutdownHook(options.Store ?? LoadDefaultStore(options.ConnectorInfo));
            // Without a separate cache store in the options, the main Store is passed as the
            // fallback.
            CacheStore = MoreObjects.FirstNonNull(options.CacheStore, Store);

            _container = CreateContainer(options);

            _itemMapper = _container.Resolve<ItemMapper>();

            _dataSourceType = Preconditions.CheckNotNull(options.DataSourceType, "Argument can't be null");
            _decorateHttpClient = options.DecorateHttpClient;
            _clientId = options.ClientId;
            _clientSecret = options.ClientSecret;
            _zoneId = options.ZoneId;

            // Transport stays null when the options carry no transport factory.
            if (options.Transport != null)
            {
                RegisterShutdownHook(options.Transport);
                Transport = options.Transport.Create(Configuration);
            }
        }

        public LivenessService LivenessService { get; }
        public Configuration Configuration { get; }

        public IItemRegistrar ItemRegistrar => _itemMapper;

        public Store Store { get; }

        public Store CacheStore { get; }

        public TransportFactory Transport { get; }

        public ServicesFactory Create(Func<Credentials> credentialProvider,
            IAuthService.IErrorListener errorListener = null)
        {
            return Create(CreateAuthService(credentialProvider, errorListener));
        }

        public ServicesFactory Create(IAuthService authService)
        {
            return new ServicesFactory(this, authService);
        }

        /// <summary>
        /// The provider returns the same fixed token on every call and never refreshes it.
        /// </summary>
        public ServicesFactory Create(string token)
        {
            return Create(new TokenProvider(() => { return Task.FromResult(token); }));
        }


        public ServicesFactory Create(TokenProvider tokenProvider)
        {
            return new ServicesFactory(this, tokenProvider);
        }

        /// <summary>
        /// A null error listener is replaced by ThrowingErrorListener, and accessExpiresWithin
        /// defaults to 150.
        /// </summary>
        public ServicesFactory Create(string accessToken, string refreshToken, int accessExpiresWithin = 150,
            IAuthService.IErrorListener errorListener = null)
        {
            return new ServicesFactory(this,
                new TokenProvider(CreateRefreshingAuthService(accessToken, refreshToken, accessExpiresWithin,
                    errorListener ?? new ThrowingErrorListener()).GetFreshTokenAsync));
        }

        public ConnectService ProvideConnectService(TokenProvider tokenProvider,
            SharedTransportFactory sharedTransportFactory)
        {
            return ProvideConnectService(tokenProvider, CreateTransport(sharedTransportFactory));
        }

        /// <summary>
        /// Each call registers the shared factory as a shutdown hook again, so it is disposed once
        /// per call when this factory is disposed.
        /// </summary>
        public TransportFactory CreateTransport(SharedTransportFactory sharedTransportFactory)
        {
            RegisterShutdownHook(sharedTransportFactory);
            return sharedTransportFactory.Create(Configuration);
        }

        public ConnectService ProvideConnectService(TokenProvider tokenProvider, TransportFactory transportFactory)
        {
            // A transport is built for each call and disposed together with this factory.
            ITransport transport =
                RegisterShutdownHook(transportFactory.Create(Configuration, tokenProvider));

            return new InternalConnectService(new CurrentChannel(),
                new ChannelDecorator(Configuration.TemplateLinks, _dataSourceType),
                transport.ProvideConnectTransport(), _dataSourceType);
        }

        public RestServicesFactory ProvideRestServicesFactory(TokenProvider tokenProvider)
        {
            // Create a temporary container with the specific auth service (a simple child container won't be enough to
            // override an already registered service since we would be using a Singleton

            IContainer container = RegisterShutdownHook(CreateChildContainer());
            // The token provider is registered only in this child, so different calls can use
            // different tokens over the same singletons.
            container.RegisterInstance(tokenProvider);

            container.RegisterModule<UserModule>();
            container.RegisterModule<RestServicesModule>();

            return container.Resolve<RestServicesFactory>();
        }

        private RefreshingAuthService CreateRefreshingAuthService(string accessToken,
            string refreshToken, int accessExpiresWithin, IAuthService.IErrorListener errorListener)
        {
            return new RefreshingAuthService(_decorateHttpClient(new HttpClient()),
                Configuration.TokenEndpoint, _clientId, _clientSecret, errorListener, accessExpiresWithin,
                accessToken, refreshToken, new TokenHolderFactory());
        }

        /// <summary>
        /// Each call builds a fresh decorated HttpClient for the token endpoint.
        /// </summary>
        public IAuthService CreateAuthService(Func<Credentials> credentialsProvider,
            IAuthService.IErrorListener errorListener = null)
        {
            return new AuthService(_decorateHttpClient(new HttpClient()), Configuration.TokenEndpoint, _clientId,
                _clientSecret, errorListener ?? new ThrowingErrorListener(), credentialsProvider);
        }

        public CustomizedSharedServicesFactory Customize()
        {
            return new CustomizedSharedServicesFactory(this);
        }

        private Store LoadDefaultStore(ConnectorInfo connectorInfo)
        {
            IList<IAutoLoadStoreFactory> factories = _componentsLoader.LoadBelbedorTypes<IAutoLoadStoreFactory>();

            if (factories.Count == 0)
            {
                // Thrown when no store was given and no auto-load store factory was found.
                throw new Exception("No default persistence was found");
            }

            // always first
            return factories.First().Provide(connectorInfo.Name);
        }

        /// <summary>
        /// Runs before any network call, so missing options fail early without a request being
        /// sent.
        /// </summary>
        private static void ValidateOptions(SharedOptions options)
        {
            Preconditions.CheckNotNull(options.DataSourceType, "DataSourceType must be provided");
            Preconditions.CheckState(!string.IsNullOrEmpty(options.ClientId), "ClientId must be provided");
            Preconditions.CheckNotNull(options.MetricsRoot, "Argument can't be null");
            Preconditions.CheckNotNull(options.ConfigurationDecorator, "Argument can't be null");
            Preconditions.CheckNotNull(options.ConnectorInfo, "connector info must be provided");
            Preconditions.CheckNotNull(options.HttpClientDecorator, "Argument can't be null");
        }

        /**
   * Fetch well-known configuration.
   */
        private static async Task<JObject> FetchWellKnownConfig(HttpClient httpClient, string endpoint)
        {
            var message = new HttpRequestMessage(HttpMethod.Get, endpoint + "/.well-known/configuration");
            
            HttpResponseMessage response = await httpClient.SendAsync(message);

            // Only a 404 triggers the second path under /sys; any other failure goes straight to
            // CheckResponseIsSuccess.
            if (response.StatusCode == HttpStatusCode.NotFound)
            {
                message = new HttpRequestMessage(HttpMethod.Get, endpoint + "/sys/.well-known/configuration");
                
                response = await httpClient.SendAsync(message);
            }

            await Preconditions.CheckResponseIsSuccess(response);

            string content = await response.Content.ReadAsStringAsync();

            return JObject.Parse(content);
        }

        /// <summary>
        /// A failing hook is logged and the loop continues, so one error does not stop the rest
        /// from being disposed.
        /// </summary>
        public void Dispose()
        {
            foreach (IDisposable shutdownHook in _shutdownHooks)
            {
                try
                {
                    shutdownHook.Dispose();
                }
                catch (Exception ex)
                {
                    logger.Error(ex, "error while disposing shutdown hooks");
                }
            }
        }

        /// <summary>
        /// Returns its argument so that creation and registration fit in one expression.
        /// </summary>
        protected T RegisterShutdownHook<T>(T closeable) where T : IDisposable
        {
            _shutdownHooks.Add(closeable);
            return closeable;
        }

        private IContainer CreateContainer(SharedOptions options)
        {
            // Non-public constructors with resolvable arguments can be used, disposable transients
            // are tracked, and registrations default to singletons.
            Container container = RegisterShutdownHook(new Container(rules => rules.With(
                    FactoryMethod.ConstructorWithResolvableArgumentsIncludingNonPublic)
                .WithTrackingDisposableTransients()
                .WithDefaultReuse(Reuse.Singleton)));

            container.RegisterMany<ItemMapper>(Reuse.Singleton);

            container.RegisterInstance(Configuration);
            container.RegisterInstance(options);
            container.RegisterInstance(Store);
            // The cache store is wrapped in the CacheStore type so that its registration stays
            // apart from Store, which has the same type.
            container.RegisterInstance(new CacheStore(CacheStore));

            container.RegisterModule<ConfigurationModule>();
            container.RegisterModule<OptionsModule>();
            container.RegisterModule<CoreModule>();
            container.RegisterModule<StoreModule>();

            return container;
        }

        /// <summary>
        /// Virtual so that CustomizedSharedServicesFactory can return a child of its own container.
        /// </summary>
        internal virtual IContainer CreateChildContainer()
        {
            return _container.CreateChild();
        }
    }
}
