/*
 * Connects a Genesys project to a BELBEDOR digital thread in both directions: it publishes project
 * entities, parameters and relationships as BELBEDOR items, refreshes and imports items back into
 * the project, and manages channels, subscriptions and channel upgrades. Injector is a lazily
 * created singleton whose methods forward to one static Container, built by Initialize, and to a
 * static ProjectProvider that holds the current project, package, viewpoint and channels.
 * Initialize must succeed before the other calls, because the Container's services and actions are
 * created only by its Init after login. A publish loads items through PopulateNativeRepository and
 * then runs Publish, which blocks until PublishCompleted or the caller cancels the token source.
 * An import runs Refresh and then CommitEntities, which creates entities before relations and then
 * updates the package subscription ids. Errors, counts and the last step are kept on the Container
 * and read through Injector's properties.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Syrerio.Genesys.Connector.PrireVex.Api;
using Syrerio.Genesys.Connector.PrireVex.Api.Repository;
using System.Reflection;
using Syrerio.Genesys.Client.Schema;
using global::Syrerio.Genesys.Client;
using BELBEDOR.Core;
using BELBEDOR.Core.Auth;
using BELBEDOR.Core.Domain.EntitySet;
using BELBEDOR.Core.Domain.Subscription;
using BELBEDOR.Core.Rest;
using BELBEDOR.Core.Services;
using BELBEDOR.Core.Field;
using BELBEDOR.Core.Shape;
using BELBEDOR.Core.Types;
using static BELBEDOR.Core.Operation;
using BELBEDOR.Core.Transport.Upgrade;
using System.Net.Http;
using System.Net.Http.Headers;
using Syrerio.Addin.BELBEDOR.DigitalThread.Helper;
using Newtonsoft.Json;
using Syrerio.Genesys.Common.FaultContracts;
using System.Globalization;
using Syrerio.Genesys.Connector.PrireVex.Plugin.Services;
using Syrerio.Genesys.Connector.PrireVex.Plugin.Subscription;
using System.Threading;
using Syrerio.Genesys.Common;
using Syrerio.Genesys.Logging;
using Syrerio.Genesys.Common.Messaging;
using Syrerio.Genesys.Connector.PrireVex.Api.Domain;
using Syrerio.Genesys.Connector.PrireVex.Plugin.Definition;
using Syrerio.Genesys.Connector.PrireVex.Plugin.Definition.Helpers;
using Syrerio.Genesys.Connector.PrireVex.Plugin.Action.Attach;
using Syrerio.Genesys.Connector.PrireVex.Plugin.Action.Link;
using Syrerio.Genesys.Connector.PrireVex.Plugin.Action.Refresh;
using Syrerio.Genesys.Connector.PrireVex.Plugin.Action.Publish;
using Syrerio.Genesys.Connector.PrireVex.Plugin.Action.Subscription;
using System.Windows;
using Syrerio.Genesys.Common.State;
using Syrerio.Genesys.Connector.Common;
using Grpc.Core;
using Channel = BELBEDOR.Core.Channel;
using Syrerio.Addin.BELBEDOR.Plugin.Services.Readiness;
using Syrerio.Genesys.Connector.PrireVex.Plugin.Repository;
using DataType = Syrerio.Genesys.Common.DataType;
using BELBEDOR.Persistence.KV;
using BELBEDOR.Persistence.Sqlite;
using BELBEDOR.Grpc;
using BELBEDOR.Persistence.KV.Constant;
using BELBEDOR.Core.Transport;
using Syrerio.Addin.BELBEDOR.Plugin.Subscriptions;

namespace Syrerio.Genesys.Connector.PrireVex.Plugin
{
    /// <summary>
    /// Singleton facade: every instance member forwards to the static Container or the static
    /// ProjectProvider, so all of its state is process-wide rather than held per instance.
    /// </summary>
    public sealed class Injector
    {
        /// <summary>
        /// Guards only the creation of _instance inside Instance; no other member takes this lock.
        /// </summary>
        private static readonly object _lock = new object();
        private static Injector _instance = null;
        /// <summary>
        /// Replaced by each Initialize call after the previous one is disposed. It is null until
        /// the first Initialize, so the members that read it throw NullReferenceException before
        /// then.
        /// </summary>
        private static Container _container;
        /// <summary>
        /// Shared by _repositoryFactory and by every Container, so the project, package, viewpoint
        /// and channel data it holds survive a re-Initialize.
        /// </summary>
        private static ProjectProvider _projectProvider = new ProjectProvider();
        private static bool _initialized;

        /// <summary>
        /// Static field initializers run in text order, so _projectProvider is already assigned
        /// when this factory is built from it.
        /// </summary>
        private static PersistenceApiFactory _repositoryFactory = new PersistenceApiFactory(_projectProvider);
        public static Injector Instance
        {
            get
            {
                // The outer check skips the lock once the instance exists; the inner check stops
                // two threads that both passed the outer check from creating two instances.
                if(null == _instance)
                {
                    lock (_lock)
                    {
                        if (null == _instance)
                        {
                            _instance = new Injector();
                        }
                    }
                }

                return _instance;
            }
        }
        /// <summary>
        /// Write-only; the value goes to whatever Project the provider returns at the time of the
        /// call, so it has to be set after SetProject.
        /// </summary>
        public IEntity Package { set => _projectProvider.Get().SetCurrentPackage(value); }
        public IViewpoint Viewpoint { set => _projectProvider.Get().SetViewpoint(value); }
        /// <summary>
        /// These read the Container directly and throw until Initialize has created one. Errors is
        /// replaced with a new list by Init, PopulateNativeRepository and the first
        /// PopulateNativeItemRepo, so callers should read it again after each operation instead of
        /// keeping the old list.
        /// </summary>
        public string LastCommitId { get => _container.CommitId; }
        public string LastStepCompleted { get => _container.LastStep.Value; }
        public int LastEntityCreatedCount { get => _container.EntityCreatedCount; }
        public int LastRelationshipCreatedCount { get => _container.RelationshipCreatedCount; }
        public List<string> Errors { get => _container.Errors; }
        public bool WasUserCancelled { get => _container.WasUserCancelled; }

        private Injector() { }

        /// <summary>
        /// Each call disposes the previous Container's transport hooks and starts a fresh one, so
        /// counts, errors, services and the native item repository all reset. It returns false,
        /// with the reason in Errors, when connecting or logging in fails.
        /// </summary>
        public async Task<bool> Initialize(BELBEDORConnectionProperties properties)
        {
            _initialized = false;
            _container?.Dispose();
            _container = new Container(_repositoryFactory, _projectProvider);
            return await _container.Init(properties);
        }

        public void SetProject(Project project)
        {
            _projectProvider.SetProject(project);
        }

        /// <summary>
        /// Returns a task that starts the publish on a pool thread and then blocks that thread on
        /// the token's wait handle. The handle is signalled when PublishCompleted cancels the
        /// source or when the caller cancels it, so the task ends in either case; WasUserCancelled
        /// tells the two apart.
        /// </summary>
        public Task Publish(CancellationTokenSource tokenSource, IEntity digitalThreadPackage, List<IEntity> packagedEntities)
        {
            // Runs on the caller's thread before the task starts, so the no-elements exception
            // reaches the caller directly rather than through the returned task.
            _container.PopulateNativeRepository(tokenSource, packagedEntities, digitalThreadPackage);
            return Task.Run(() => {
                _container.Publish();
                tokenSource.Token.WaitHandle.WaitOne();
            });
        }
        /// <summary>
        /// Only the token is swapped; no new items are built, so Publish runs against whatever the
        /// repository and project already hold. The returned task ends the same way as Publish's,
        /// when the new source is cancelled.
        /// </summary>
        public Task ManualSync(CancellationTokenSource tokenSource)
        {
            _container.UpdateManualSyncToken(tokenSource);
            return Task.Run(() => {
                _container.Publish();
                tokenSource.Token.WaitHandle.WaitOne();
            });        }
        /// <summary>
        /// Refreshes the provider's channel list and each channel's subscriptions, then returns
        /// that list. A failed connect is logged by the Container and nothing is stored, so the
        /// previously stored list is returned.
        /// </summary>
        public async Task<List<Channel>> GetChannelListForProject()
        {
            await _container.PopulateProjectChannelsAndSubscriptions();
            return _projectProvider.GetProjectChannels();
        }        public async Task<List<BELBEDORSubscription>> GetSubscriptionForChannel(Channel channel)
        {
            return await _container.GetSubscriptionsForChannel(channel);
        }

        /// <summary>
        /// True when connecting with the channel's name and properties yields at least one channel;
        /// an exception from the connect call propagates to the caller.
        /// </summary>
        public async Task<bool> AttachToChannel(Channel channel)
        {
            return (await _container.ConnectToSpecificChannel(channel)).ToList().Any();
        }
        
        /// <summary>
        /// The override flag stays on the Container and is read later by UpdateParameters during
        /// CommitEntities, so it governs the import that follows this refresh. Pending entities are
        /// always cleared before the refresh.
        /// </summary>
        public Task<string> Refresh(bool useParamOverride, CancellationToken token)
        {
            _container.UseParameterBindingOverride = useParamOverride;
            return _container.Refresh(token, true);
        }

        public void UpdateLatestCommitId(string commitId)
        {
            _projectProvider.SetLatestCommitId(commitId);
        }

        public (List<BELBEDORBaseClass> newEntities, List<BELBEDORBaseClass> updatedEntities, List<BELBEDORBaseClass> deletedEntities ) GetSubscribedEntities(string subscriptionName)
        {
            return _container.GetSubscribedEntities(subscriptionName);
        }
        /// <summary>
        /// Creates and registers the native item repository only the first time after Initialize.
        /// Publish, refresh, subscription queries and commits all use that repository, so this has
        /// to run before them.
        /// </summary>
        public void PopulateNativeItemRepo() {
            _container.PopulateNativeItemRepo();
        }

        /// <summary>
        /// With no list, every new entity pending in the repository is imported; updateBusybox
        /// receives the formatted text of each import progress step.
        /// </summary>
        public Task CommitEntities(List<BELBEDORBaseClass> entities = null, Action<string> updateBusybox = null)
        {
            return _container.CommitEntities(entities,updateBusybox);
        }

        public HashSet<IEntity> GetScopeEntities()
        {
            return _projectProvider.Get().AllEntities;
        }

        /// <summary>
        /// Returns data source names only; any failure gives an empty list, not an exception.
        /// </summary>
        public Task<List<string>> GetDatasources(string belbedorURI, string datasourceType) {
            return _container.GetDatasourcesForDST(belbedorURI, datasourceType);
        }

        public Task<(Boolean WasSuccessful, List<string> Errors, List<string> DeletedSubscriptions)> UpgradeChannel(BELBEDOR.Core.Channel channel) {
            // The upgrade applies the refreshed items, so the item repository must be registered.
            _container.PopulateNativeItemRepo();
            return _container.UpgradeChannels(channel);
        }
        /// <summary>
        /// A provider whose project has no Genesys project also fails the check, since a null id
        /// never equals projId.
        /// </summary>
        public void VerifyCurrentProject(Guid projId)
        {
            if(projId != _projectProvider.Get().GSProject?.Id)
            {
                throw new BelbedorAttachException("BELBEDOR project must be reinitialized before retrieving data from digital thread.");
            }
        }
        public Project GetCurrentProject(Guid projId)
        {
            VerifyCurrentProject(projId);
            return _projectProvider.Get();
        }
        /// <summary>
        /// Throws NullReferenceException if Initialize never ran; the Container reference is not
        /// cleared afterwards.
        /// </summary>
        public static void Shutdown()
        {
            _container.Dispose();
        }

        /// <summary>
        /// Holds one connection's services, actions, progress state and item repository. Its
        /// methods run both on the caller's thread and on pool threads started with Task.Run.
        /// </summary>
        private class Container : IDisposable
        {
            #region Private Fields
            /// <summary>
            /// Joined to the caller's base URI in GetDatasourcesForDST.
            /// </summary>
            private readonly string _belbedorAPIRoute = "api/v1";
            /// <summary>
            /// User defined token for initiating a Digital Thread cancel.
            /// </summary>
            private CancellationToken _userCancellationToken;

            /// <summary>
            /// Cancelled by PublishCompleted to release the wait in Injector.Publish and
            /// Injector.ManualSync.
            /// </summary>
            private CancellationTokenSource _cancellationTokenSource;

            private ProjectProvider _projectProvider;
            /// <summary>
            /// Disposed by Dispose; Init adds the transport factory here.
            /// </summary>
            private readonly List<IDisposable> _shutdownHooks = new List<IDisposable>();
            private Plugin.Services.AttachProjectService _attachProjectService;
            private BELBEDOR.Core.Transport.IPublishService _publishService;
            private BELBEDOR.Core.Transport.IRefreshService _refreshService;
            private BELBEDOR.Core.Transport.ISynchronizeService _synchronizeService;
            private BELBEDOR.Core.Transport.ConnectService _connectService;
            private BELBEDOR.Core.Rest.AuditService _auditService;

            private BELBEDOR.Core.Services.ServicesFactory _servicesFactory;
            private IApiFactory _repositoryFactory;
            /// <summary>
            /// Created by PopulateNativeItemRepo and never replaced within this Container.
            /// </summary>
            private NativeItemRepositoryImpl<BELBEDORBaseClass> _nativeItemRepository;
            private Func<BELBEDOR.Core.Channel> _channelRepository;

            private DoAttachAction _attachAction;
            private DoPublishAction _publishAction;
            private DoRefreshAction _refreshAction;
            private DoSynchronizeAction _syncAction;
            private DoSubscriptionCreate _subCreate;
            private DoSubscriptionEdit _subEdit;
            private DoSubscriptionDiff _subDiff;
            /// <summary>
            /// Relationships added while building publish items; reset to zero by Init and by a
            /// publish conflict reported before publish confirmation is awaited.
            /// </summary>
            private int _relationshipPublishedCount;

            /// <summary>
            /// Set only by CommitEntities; SetState forwards progress text to it, and it stays set
            /// for later state changes too.
            /// </summary>
            private Action<string> _updateBusybox;
            /// <summary>
            /// Guards the one-time creation in PopulateNativeItemRepo; PopulateNativeRepository
            /// sets it as well.
            /// </summary>
            private bool _initializedNIP = false;
            /// <summary>
            /// Per-folder cache from GenesysSBEid value to entity, built lazily by
            /// GetExistingEntity and cleared at the end of ImportEntities.
            /// </summary>
            private Dictionary<IFolder, Dictionary<string, IEntity>> _correlationMappings = new Dictionary<IFolder, Dictionary<string, IEntity>>();
            #endregion

            #region Public API
            /// <summary>
            /// Replaced with an empty list by Init, PopulateNativeRepository and the first
            /// PopulateNativeItemRepo; AddErrorMessage creates one if it is null.
            /// </summary>
            public List<string> Errors { get; set; }
            public string CommitId { get; private set; }
            public BELBEDORInjectorState LastStep { get; private set; }
            public bool WasUserCancelled { get; private set; }
            public int EntityCreatedCount { get; private set; }
            public int RelationshipCreatedCount { get; private set; }

            /// <summary>
            /// Chosen per refresh through Injector.Refresh. True deletes existing source bindings
            /// on parameters during import; false keeps them and reports a conflict instead.
            /// </summary>
            public bool UseParameterBindingOverride { get; set; }

            public Container(PersistenceApiFactory repositoryFactory, ProjectProvider projectProvider)
            {
                _projectProvider = projectProvider;
                _repositoryFactory = repositoryFactory;
            }

            /// <summary>
            /// Builds the publish items and their subscription mappings from the project and loads
            /// them into the native item repository. WasUserCancelled starts true and becomes false
            /// only when PublishCompleted runs before the token source is cancelled. The repository
            /// must already exist from PopulateNativeItemRepo, because setting _initializedNIP here
            /// stops that method from creating one later.
            /// </summary>
            public void PopulateNativeRepository(CancellationTokenSource tokenSource, List<IEntity> packageEntities, IEntity digitalThreadPackage)
            {
                Errors = new List<string>();
                CommitId = string.Empty;
                WasUserCancelled = true;

                _userCancellationToken = tokenSource.Token;
                _cancellationTokenSource = tokenSource;
                _initializedNIP = true;

                SetState(BELBEDORInjectorState.GeneratingEntities);

                // Every project entity is added into a set once per entry of packageEntities, so
                // duplicates collapse. An empty packageEntities list leaves the set empty and
                // leads to the no-elements exception below.
                var digitalThreadEntities = new HashSet<IEntity>();
                foreach (var digiThreadEntity in packageEntities)
                {
                    digitalThreadEntities.AddRange(_projectProvider.Get().AllEntities);
                }

                // Also counts published relationships into _relationshipPublishedCount and records
                // cross-project entities as errors. An empty result covers both a set with no
                // entities and a set where no entity could be converted.
                var belbedorEntities = translateEntityToIWithIdentity(digitalThreadEntities);
                if (belbedorEntities.Count == 0)
                {
                    throw new Exception(Syrerio.Addin.BELBEDOR.Resources.ConnectorPrireVexStrings.BELBEDORConnector_Exception_NoElementsToPublish);

                }
                // The counters accumulate across runs; Init resets both of them, and
                // ImportEntities also resets RelationshipCreatedCount.
                RelationshipCreatedCount += _relationshipPublishedCount;
                // Count of the entities that will be published.
                EntityCreatedCount += digitalThreadEntities.Count();
                //NAV mapping creation
                var subscriptionMappings = translatePackageToSubscriptionMapping(digitalThreadPackage, digitalThreadEntities, belbedorEntities);

                // The mappings tie items to the package's subscription; the list is empty when the
                // package has no subscription id.
                _nativeItemRepository.Initialize(belbedorEntities, subscriptionMappings);

                // A cancel during building ends the run here. PublishCompleted changes state only
                // if the token source is not yet cancelled, so after a user cancel
                // WasUserCancelled stays true.
                if (_userCancellationToken.IsCancellationRequested)
                {
                    PublishCompleted("");
                    return;
                }

                SetState(BELBEDORInjectorState.AwaitingDigitalThreadAttach);
            }

            /// <summary>
            /// Lets ManualSync reuse the Container with a new token. The next Publish checks and
            /// passes this token, and PublishCompleted cancels this source.
            /// </summary>
            public void UpdateManualSyncToken(CancellationTokenSource tokenSource)
            {
                _userCancellationToken = tokenSource.Token;
                _cancellationTokenSource = tokenSource;
            }

            /// <summary>
            /// Disposes every hook but leaves the list filled, so a second call disposes the same
            /// hooks again.
            /// </summary>
            public void Dispose()
            {
                _shutdownHooks.ForEach(x => x.Dispose());
            }

            /// <summary>
            /// Resets errors and counters, connects and logs in, then builds the transport, REST
            /// and audit services and the action objects. False comes back only from the catch;
            /// after a successful login the code below the try runs, and an exception there
            /// propagates to the caller.
            /// </summary>
            public async Task<bool> Init(BELBEDORConnectionProperties properties)
            {
                Errors = new List<string>();
                EntityCreatedCount = 0;
                RelationshipCreatedCount = 0;
                _relationshipPublishedCount = 0;

                SetState(BELBEDORInjectorState.GeneratingEntities);
                try
                {
                    
                    // The same credentials are used for the login call and are returned by the
                    // provider lambda given to the services factory.
                    var credentials = new Credentials(properties.UserName, properties.Password);

                    // Both SQLite stores live in this directory, one file for cached items and one
                    // for commits.
                    string datastorePath = GetDatastoreDirectory();
                    var clientOptions = new SharedOptions
                    {
                        ClientId = "genesys-plugin",
                        ConnectorInfo = new ConnectorInfo(GetAssemblyName(), GetAssemblyVersion()),
                        DataSourceType = new DataSourceType(properties.DataSourceType),
                        Transport = GrpcTransportFactory.Create((string)null),
                        CacheStore = new SQLiteStore("Data Source=" + datastorePath + "\\belbedorItemsStore.sqlite"),
                        ReadinessService = new ReadinessServiceImpl(),
                        Store = new SQLiteStore("Data Source=" + datastorePath + "\\belbedorCommitsStore.sqlite")
                    };

                    var sharedServicesFactory = await SharedServicesFactory.Create(properties.EndPoint, clientOptions);
                    _servicesFactory = sharedServicesFactory.Create(() => credentials, null);
                    var loginResult = await _servicesFactory.AuthService.LoginAsync(credentials);

                    // A default login result counts as failed authentication; the throw lands in
                    // the catch below like any connection error.
                    if (loginResult == default)
                    {
                        throw new Exception(Syrerio.Addin.BELBEDOR.Resources.ConnectorPrireVexStrings.BELBEDORConnector_Exception_AuthenticationError);
                    }
                }
                catch (Exception ex)
                {
                    Logger.LogException(ex, LogCategory.Plugin);
                    // The innermost exception's message goes into the user-facing error, while the
                    // whole exception is logged above.
                    while (ex.InnerException != default)
                    {
                        ex = ex.InnerException;
                    }
                    AddErrorMessage(string.Format(Syrerio.Addin.BELBEDOR.Resources.ConnectorPrireVexStrings.BELBEDORConnector_Exception_BELBEDORUnavailable,ex.Message));
                    return false;
                }
                var restFactory = _servicesFactory.ProvideRestServicesFactory();
                var transportFactory = _servicesFactory.ProvideTransportServicesFactory();

                _channelRepository = _servicesFactory.ProvideChannelProvider();
                // Registered for disposal so that Dispose, and therefore the next Initialize,
                // releases the transport.
                _shutdownHooks.Add(transportFactory);
                _connectService = transportFactory.ProvideConnectService();
                _attachProjectService = new Plugin.Services.AttachProjectService(_connectService, restFactory);
                _publishService = transportFactory.ProvidePublishService();
                _refreshService = transportFactory.ProvideRefreshService();
                _synchronizeService = transportFactory.ProvideSynchronizeService();
                _auditService = restFactory.ProvideAuditService();
                // Needs the services assigned just above, because each action receives them when
                // it is constructed.
                initializeActions();

                return true;
            }

            /// <summary>
            /// Finds the channel's entity sets by its partition and its "entity-set-name" property,
            /// lists each set's subscriptions and keeps those not archived. Any exception is logged
            /// and ends the search, and the subscriptions gathered so far, possibly none, are
            /// returned.
            /// </summary>
            public async Task<List<BELBEDORSubscription>> GetSubscriptionsForChannel(Channel chan)
            {
                List<BELBEDORSubscription> retList = new List<BELBEDORSubscription>();
                try
                {
                    var domainFactory = _servicesFactory.ProvideDomainServicesFactory();
                    var entitySetService = domainFactory.ProvideEntitySetService();
                    var subscriptionService = domainFactory.ProvideSubscriptionService();
                    var partitionService = domainFactory.ProvidePartitionService();

                    var partName = chan.Partition;
                    var eSetName = chan.Properties["entity-set-name"];

                    var eSets = await entitySetService.FindByName(partName, eSetName);
                    foreach (var eSet in eSets)
                    {
                        var subscriptions = await subscriptionService.List(eSet);
                        var transformed = subscriptions.Select(s => new BELBEDORSubscription(s));
                        foreach (var sub in transformed)
                        {
                            if (!sub.IsArchived)
                            {
                                retList.Add(sub);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logger.LogException(ex, LogCategory.Plugin);
                }
                return retList;
            }

            /// <summary>
            /// Calls {belbedorURI}/api/v1/datasources with the logged-in bearer token and keeps the
            /// names of items whose data source type equals datasourceType. On any failure,
            /// including no login or an unreadable response, the error is logged and an empty list
            /// is returned.
            /// </summary>
            public async Task<List<string>> GetDatasourcesForDST(string belbedorURI, string datasourceType) {
                List<string> datasources = new List<string>();
                try
                {
                    using (var httpClient = new HttpClient())
                    {
                        httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", _servicesFactory.AuthService.Holder.Token);

                        var reuslt = await httpClient.GetStringAsync(belbedorURI + "/" + _belbedorAPIRoute + "/datasources");
                        BELBEDORDatasourceDTO jsonDTO = (BELBEDORDatasourceDTO)JsonConvert.DeserializeObject(reuslt, typeof(BELBEDORDatasourceDTO));
                        var items = jsonDTO._items.Where(i => i._datasourcetype.Equals(datasourceType));
                        datasources = items.Select(i => i._name).ToList();
                    }
                }
                catch (Exception ex)
                {
                    Logger.LogException(ex, LogCategory.Plugin);
                }
                return datasources;
            }

            /// <summary>
            /// Runs the channel upgrade service and, for each reported subscription pair, rewrites
            /// the matching digital-thread package to the new subscription name. The result is
            /// false when the upgrade call throws, with its message in Errors, or when handling any
            /// single pair fails. DeletedSubscriptions holds the old names without their last
            /// dot-suffix.
            /// </summary>
            public async Task<(Boolean WasSuccessful, List<string> Errors, List<string> DeletedSubscriptions)> UpgradeChannels(Channel channel) {

                Boolean wasSuccessful = true;
                List<string> errors = new List<string>();
                var deletedSubscriptions = new List<string>();
                var upgradeService = _servicesFactory.ProvideTransportServicesFactory().ProvideUpgradeServiceFactory().CreateWoburnUpgradeService();
                try
                {
                    await upgradeService.Upgrade
                    (
                        "",
                        channel,
                        new UpgradeSubscriptions(subs =>
                        {
                            // Old names already handled are skipped, so a subscription reported
                            // twice updates its package and enters the deleted list only once.
                            var processedSubNames = new List<string>();

                            foreach (var sub in subs)
                            {
                                try
                                {
                                    var new_id = sub.NewSubscription.Id;
                                    var old_name = sub.OldSubscriptionName;
                                    var new_name = sub.NewSubscription.Name;
                                    if (processedSubNames.Contains(old_name))
                                        continue;
                                    processedSubNames.Add(old_name);
                                    UpdateWoburnSubscriptionPackage(old_name, new_name);
                                    // Cuts at the last dot, so "alpha.beta.v1" is listed as
                                    // "alpha.beta". A name without a dot makes Substring throw;
                                    // the catch below logs it and sets wasSuccessful to false,
                                    // after the package was already updated.
                                    deletedSubscriptions.Add(old_name.Substring(0, old_name.LastIndexOf(".")));
                                }
                                catch (Exception ex) {
                                    Logger.LogException(ex, LogCategory.Plugin);
                                    wasSuccessful = false;
                                }
                            }
                            // Pairs are handled synchronously, so the returned task is already
                            // complete.
                            return Task.CompletedTask;
                        }), null, null
                    );
                }
                catch (Exception ex) {
                    // A failure of the upgrade call itself is returned in the error list and
                    // clears wasSuccessful.
                    wasSuccessful = false;
                    errors.Add(ex.Message);
                    Logger.LogException(ex, LogCategory.Plugin);
                }

                return (wasSuccessful, errors, deletedSubscriptions);
            }

            /// <summary>
            /// Matches the package by exact subscription name. A missing package is only a warning,
            /// and a package without the PackageSBEid attribute is left unchanged.
            /// </summary>
            private void UpdateWoburnSubscriptionPackage(string oldSubName, string newSubName)
            {
                //find the subscription in the package list
                var foundPackage = BELBEDORProjectData.DTPackages.FirstOrDefault(p => p.SubscriptionName.Equals(oldSubName));
                if (null == foundPackage)
                {
                    Logger.LogMessage("Could not locate digital thread with subscription " + oldSubName +", no upgrade was needed.", "BELBEDOR Addin", LogLevel.Warn, LogCategory.Plugin);
                }
                else
                {
                    var pack_belbedor_id = foundPackage.Entity.GetAttribute(Constants.BELBEDORConstants.PackageSBEid);
                    if (null != pack_belbedor_id)
                    {
                        pack_belbedor_id.SetValue(newSubName);
                        foundPackage.Entity.Update();
                        Logger.LogMessage("Updated Digital Thread package " + foundPackage.Entity.Name + " with v7.X BELBEDOR Subscription Name", "BELBEDOR Addin", LogLevel.Info, LogCategory.Plugin);
                    }
                }
            }
            

            /// <summary>
            /// Clears pending entities, asks the refresh service for a ticket and polls it until
            /// its commit is known, storing the commit id on the project as ExportCommitId. Any
            /// failure is retried once by calling this method again with canRetry false. A second
            /// BelbedorInternalException is recorded as a publish conflict; a second other
            /// exception is recorded and rethrown as BelbedorSyncException. A null response is
            /// recorded as a conflict without a retry.
            /// </summary>
            public Task<string> Refresh(CancellationToken token, bool clearFirst = true, bool canRetry = true)
            {
                _userCancellationToken = token;
                // The token also governs Task.Run: if it is already cancelled, the work never
                // starts and the returned task is cancelled.
                return Task.Run(async () => // New thread
                {
                    var retCommit = string.Empty;
                    try
                    {
                        // clearFirst is passed on to the retry too, so pending entities are
                        // cleared again before the second attempt.
                        if (clearFirst)
                        {
                            _nativeItemRepository.ClearPendingEntities(false);
                        }

						RefreshResponse response = null;
						response = await _refreshService.Refresh(null, null);
						if (null != response)
                        {
                            var ticket = response.Ticket;
                            // Waits until the ticket reaches a final status; a rejected or failed
                            // ticket throws and leads to the retry below.
                            retCommit = await checkRefreshCommit(ticket);
                            _projectProvider.Get().ExportCommitId = retCommit;
                        }
                        else
                        {
                            // The message carries the previous ExportCommitId, which stays
                            // unchanged; recording the conflict also runs PublishCompleted.
                            AddPublishConflictMessage(
                                string.Format(
                                    Syrerio.Addin.BELBEDOR.Resources.ConnectorPrireVexStrings.BELBEDORConnector_Error_RefreshUnsuccessful,
                                    _projectProvider.Get().ExportCommitId));
                        }
                    }
                    catch (BelbedorInternalException ibre)
                    {
                        Logger.LogException(ibre, LogCategory.Plugin);
                        // The nested call gets canRetry false, so at most two attempts run.
                        if(canRetry)
                        {
                            await Refresh(_userCancellationToken, clearFirst, false);
                        }
                        else
                        {
                            AddPublishConflictMessage(
                                string.Format(
                                    Syrerio.Addin.BELBEDOR.Resources.ConnectorPrireVexStrings.BELBEDORConnector_Exception_RefreshUnsuccessful,
                                    ibre.Message));
                        }
                    }
                    catch (Exception e)
                    {
                        Logger.LogException(e, LogCategory.Plugin);
                        if(canRetry)
                        {
                            await Refresh(_userCancellationToken, clearFirst, false);
                        }
                        else
                        {
                            AddPublishConflictMessage(
                                string.Format(
                                    Syrerio.Addin.BELBEDOR.Resources.ConnectorPrireVexStrings
                                    .BELBEDORConnector_Exception_RefreshUnsuccessful,
                                    e.Message));

                            // Only this path lets an error out of the task, so the awaited task
                            // faults with BelbedorSyncException, also when thrown from the nested
                            // attempt.
                            throw new BelbedorSyncException(
                                string.Format(Syrerio.Addin.BELBEDOR.Resources.ConnectorPrireVexStrings
                                    .BELBEDORConnector_Exception_SyncFailed,
                                    e.Message), e);
                        }
                    }
                    return retCommit;
                }, _userCancellationToken);

            }

            /// <summary>
            /// Polls the audit service until the ticket's status is final. Failed, cancelled,
            /// unknown or rejected statuses throw BelbedorInternalException with the audit's
            /// remarks, or the ticket's when there is no audit. Empty, committed, current,
            /// synchronized or refreshed end the loop and return the CommitId of the ticket passed
            /// in. Any other status keeps polling, with no limit on attempts.
            /// </summary>
            private async Task<string> checkRefreshCommit(Ticket ticket)
            {
                BELBEDOR.Core.Operation.Status ticketStatus = ticket.Status;
                var commitId = string.Empty;
                Logger.LogMessage("Awaiting synchronization for tracking id: " + ticket.TrackingId + ".", "BELBEDORConnector::checkRefreshCommit", LogLevel.Info, LogCategory.Plugin);
                while (true)
                {
                    // Checked before the first poll, so a ticket already rejected on arrival
                    // throws InvalidOperationException with its remarks instead of the
                    // bad-response message; later rejections are caught by the check below.
                    if (ticketStatus == BELBEDOR.Core.Operation.Status.Rejected)
                    {
                        throw new InvalidOperationException(ticket.Remarks);
                    }
                    // Status and audit record are fetched separately on each pass; the audit is
                    // used only for its remarks.
                    ticketStatus = await _auditService.GetStatusByTrackingId(ticket.TrackingId);
                    var audit = await _auditService.GetByTrackingId(ticket.TrackingId);
                    if (ticketStatus.IsFailed()
                        || BELBEDOR.Core.Operation.Status.Cancelled == ticketStatus
                        || ticketStatus == BELBEDOR.Core.Operation.Status.Unknown
                        || BELBEDOR.Core.Operation.Status.Rejected == ticketStatus)
                    {
                        throw new BelbedorInternalException(string.Format(
                            Syrerio.Addin.BELBEDOR.Resources.ConnectorPrireVexStrings.BELBEDORConnector_Exception_BadPublishResponse,
                            ticket.TrackingId, audit?.Remarks ?? ticket.Remarks));
                    }
                    if (BELBEDOR.Core.Operation.Status.Empty == ticketStatus
                        || BELBEDOR.Core.Operation.Status.Committed == ticketStatus
                        || BELBEDOR.Core.Operation.Status.Current == ticketStatus
                        || BELBEDOR.Core.Operation.Status.Synchronized == ticketStatus
                        || BELBEDOR.Core.Operation.Status.Refreshed == ticketStatus)
                    {
                        commitId = ticket.CommitId;
                        break;
                    }
                    // The loop ends only on one of the final statuses above; 5000 ms pass between
                    // polls.
                    await Task.Delay(5000);
                }
                return commitId;
            }

            /// <summary>
            /// Runs once per Container. The repository comes from the item mapper factory
            /// registered with the services factory's item registrar, so Init must have succeeded
            /// first.
            /// </summary>
            public void PopulateNativeItemRepo() {
                if (!_initializedNIP)
                {
                    _initializedNIP = true;
                    Errors = new List<string>();
                    _nativeItemRepository = new Definition.ItemMapperFactory(_repositoryFactory).register(_servicesFactory.ItemRegistrar);
                }
            }

            public (List<BELBEDORBaseClass> newEntities, List<BELBEDORBaseClass> updatedEntities, List<BELBEDORBaseClass> deletedEntities) GetSubscribedEntities(string subscriptionName)
            {
                return _nativeItemRepository.GetEntitiesBySubscription(subscriptionName);
            }

            /// <summary>
            /// Imports the given entities, or all new pending ones, into the project, then updates
            /// package subscription ids, then clears pending entities. Pending entities are cleared
            /// only after the subscription update has read the repository's last subscriptions.
            /// </summary>
            public async Task CommitEntities(List<BELBEDORBaseClass> entities = null, Action<string> updateBusybox = null)
            {
                // Kept for later SetState calls too, so progress keeps going to this callback
                // after the commit ends.
                _updateBusybox = updateBusybox;
                entities = entities ?? _nativeItemRepository.GetNewEntities().ToList();
                await ImportEntities(entities);
                UpdateSubscriptions();
                _nativeItemRepository.ClearPendingEntities(false);
                // Parameter shapes are not counted as created entities.
                EntityCreatedCount += entities?.Count(e => !e.IsParameterShape) ?? 0;
            }
            // Method to get project channels and channel information
            public async Task PopulateProjectChannelsAndSubscriptions()
            {
                // Data source properties are built from the Genesys project id, so GSProject must
                // be set. A connect failure is logged and leaves earlier channel data in place,
                // while each channel's subscription lookup already handles its own errors.
                Dictionary<string, string> properties = PropsFactory.CreateDataSourceProps(_projectProvider.Get().GSProject.Id.ToString());
                try
                {
                    var project_channels  = await _connectService.Connect(properties);

                    _projectProvider.SetProjectChannels(project_channels);
                    foreach(var channel in project_channels) {
                        // Channels are queried one after another; a channel whose lookup fails
                        // gets an empty list.
                        _projectProvider.SetSubscriptionsForChannel(channel,await GetSubscriptionsForChannel(channel));
                    }


                }
                catch(Exception ex) {
                    Logger.LogException(ex, LogCategory.Plugin);
                }
            }
            /// <summary>
            /// Returns the connect task directly, so its exceptions reach the caller.
            /// </summary>
            public Task<IList<BELBEDOR.Core.Channel>> ConnectToSpecificChannel(Channel chnl)
            {
                return _connectService.Connect(chnl.Name, chnl.Properties);
            }

            #endregion

            #region Private Methods
            /// <summary>
            /// Builds publish items in two passes. The first turns each non-cross-project entity
            /// into an item plus its parameter items, each parameter linked to its owner by
            /// "parameterrelation". The second walks every project entity, not only the passed set,
            /// to attach relationships and stakeholder names to items already built. Relationships
            /// whose other end has no item are logged and skipped, so the second pass depends on
            /// the first being complete.
            /// </summary>
            private List<IWithIdentity> translateEntityToIWithIdentity(HashSet<IEntity> entities)
            {
                var retList = new List<IWithIdentity>();
                //go through the entity list and create an extention entity of the stored type
                foreach (var entity in entities)
                {
                    // Cross-project entities are reported as errors but do not stop the publish.
                    if (entity.IsCrossProject)
                    {
                        AddImportConflictMessage(
                            string.Format(
                                Syrerio.Addin.BELBEDOR.Resources.ConnectorPrireVexStrings.BelbedorImport_Error_CrossProjectEntitiesUnsupported,
                                entity.Name));
                    }
                    else
                    {

                        var name = entity.GetEntityDefinition().Name;
                        // Null comes back when the entity has no identifier attribute or has an
                        // "is stakeholder for" relationship; such entities get no item and no
                        // parameter items.
                        var belbedorEntity = this.Create<BELBEDORBaseClass>(entity, name);
                        if (null != belbedorEntity)
                        {
                            // Parameter keys end with the owner's key, which
                            // translatePackageToSubscriptionMapping relies on to find them.
                            var extEntityParameters = CreateExtEntityParameters(_projectProvider.Get().GetExportedParameters(entity), belbedorEntity.Identity.Key);
                            foreach (var param in extEntityParameters)
                            {
                                param.AddRelation("parameterrelation", Link<BELBEDORBaseClass>.To(belbedorEntity));
                            }
                            retList.AddRange(extEntityParameters);
                            retList.Add(belbedorEntity);
                        }
                    }
                }
                //go through the entity list and create the rest of the schema releationships
                foreach (var entity in _projectProvider.Get().AllEntities)
                {
                    if (!entity.IsCrossProject)
                    {
                        var relationships = _projectProvider.Get().GetExportedRelationships(entity);
                        foreach (var relation in relationships)
                        {

                            if (AddRelationshipToBelbedorModel(relation, entity, retList))
                            {
                                // Counted only when both ends resolved to items and the link was
                                // added.
                                _relationshipPublishedCount++;
                            }
                        }
                        //Okay this is not very efficient however we know that there will be a small number to go through.
                        AddNonIsoTransformToDTEntity(entity, retList.Cast<BELBEDORBaseClass>().ToList());
                    }
                }
                return retList;
            }

            /// <summary>
            /// Maps each packaged entity's item, and its parameter items, to the package's
            /// subscription id. Nothing is mapped when the package's PackageSBEid attribute is
            /// missing or has no value. Entities with no GenesysSBEid or with no built item are
            /// skipped. The subscription value is passed for both string arguments of
            /// SubscriptionMapping.Create.
            /// </summary>
            private List<SubscriptionMapping> translatePackageToSubscriptionMapping(IEntity digitalThreadPackage, HashSet<IEntity> allEntities, List<IWithIdentity> belbedorEntities)
            {
                var retVal = new List<SubscriptionMapping>();
                var subscriptionIdAttribute = digitalThreadPackage.GetAttribute(Constants.BELBEDORConstants.PackageSBEid);
                if (null == subscriptionIdAttribute || !subscriptionIdAttribute.HasValue)
                {
                    return retVal;
                }

                // Joins the targets of the package's "packages" relationships to project entities
                // by id, so targets outside AllEntities drop out.
                var subToAdd = digitalThreadPackage.GetRelationships(RelationDefinitionConstants.packages).Join(
                    _projectProvider.Get().AllEntities, rel => rel.TargetId,
                    ent => ent.Id, (rel, ent) => ent);
                    
                foreach (var ent in subToAdd)
                {
                    var dtId = ent.GetAttributeValue(Constants.BELBEDORConstants.GenesysSBEid)?.ToString();
                    if (string.IsNullOrEmpty(dtId))
                    {
                        continue; //shouldn't happen but can't do anything otherwise
                    }
                    var belbedorEnt = belbedorEntities.Where(s => s.Identity.Key.Equals(dtId)).FirstOrDefault();
                    if (null == belbedorEnt)
                    {
                        continue;
                    }
                    retVal.Add(SubscriptionMapping.Create(belbedorEnt.Identity, subscriptionIdAttribute.GetValueString(), subscriptionIdAttribute.GetValueString()));
                 
                    //The parameters aren't in the digital thread package
                    var belbedorParamEnt = belbedorEntities.Where(e => e.Identity.Key.EndsWith(belbedorEnt.Identity.Key) && (e as BELBEDORBaseClass).IsParameterShape);
                    foreach (var param in belbedorParamEnt)
                    {
                        retVal.Add(SubscriptionMapping.Create(param.Identity, subscriptionIdAttribute.GetValueString(), subscriptionIdAttribute.GetValueString()));
                    }
                }

                return retVal;
            }

            /// <summary>
            /// Adds the names of Organization entities that the entity reaches through "has
            /// stakeholder" as a "stakeholder" string-list property on its item. Entities with no
            /// identifier value or no built item are skipped. A failure is logged and reported
            /// through AddPublishConflictMessage, which also runs PublishCompleted.
            /// </summary>
            private void AddNonIsoTransformToDTEntity(IEntity entity, List<BELBEDORBaseClass> retList)
            {
                try
                {
                    // An entity without the attribute at all throws on the next line and ends up
                    // in the catch below.
                    var dtIdAttribute = entity.GetAttribute(Constants.BELBEDORConstants.GenesysSBEid);
                    if (!dtIdAttribute.HasValue)
                    {
                        return;
                    }
                    var extEnt = retList.Where(e => e.Identity.Key.Equals(dtIdAttribute.GetValueString())).FirstOrDefault();
                    if (extEnt == default)
                    {
                        return;
                    }

                    var stakeholders = _projectProvider.Get().GSProject.GetEntities(entity.GetRelationships(_projectProvider.Get().GSProject.Schema.GetRelationDefinition("has stakeholder"))
                                                              .Select(r => r.TargetId)).Where(e => Syrerio.Genesys.Common.EntityDefinitionConstants.Organization.Equals(e.EntityDefinitionId))
                                                              .Select(e => { return e.Name; }).ToList();

                    // With no stakeholders no property is added, so the item carries no empty
                    // list.
                    if (stakeholders.Count > 0)
                    {
                        extEnt.Properties.Add("stakeholder",BELBEDOR.Core.Field.Fields.StringList.CreateValue(stakeholders));
                    }
                }
                catch (Exception e)
                {
                    Logger.LogException(e, LogCategory.Plugin);
                    AddPublishConflictMessage(string.Format(Syrerio.Addin.BELBEDOR.Resources.ConnectorPrireVexStrings.BELBEDORConnector_Exception_NonIsoTransformPublish_Unknown,
                            entity.Name, e.Message));
                }
            }

            /// <summary>
            /// Builds an item of type T for one entity, using shapeId as its shape and the entity's
            /// identifier attribute as its key. When the entity inherits and has not overridden
            /// that attribute, or when the attribute has no value, a fresh key is generated and
            /// saved on the entity; otherwise the stored key is kept. Entities with any "is
            /// stakeholder for" relationship give null.
            /// </summary>
            private BELBEDORBaseClass Create<T>(IEntity ent, string shapeId) where T : BELBEDORBaseClass
            {
                Logger.LogMessage("Creating new entity: " + ent.Name, "Container::Create", LogLevel.Info, LogCategory.Plugin);
                var belbedorIdAttribute = ent.GetAttribute(Constants.BELBEDORConstants.GenesysSBEid);
                if(null == belbedorIdAttribute)
                {
                    Logger.LogMessage("Could not locate unique BELBEDOR identifier attribute on entity (" + ent.Name + ").", "Container::Create", LogLevel.Error, LogCategory.Plugin);
                    return null;
                }

                // Generated on every call but used only in the first two branches.
                var id = Identity.CreateNew().Key;
                // An inherited, unoverridden value is replaced, so the inheriting entity gets its
                // own key instead of the one it inherits.
                if (ent.IsInheriting() && !belbedorIdAttribute.IsInheritedValueOverridden())
                {
                    belbedorIdAttribute.SetValue(id);
                    ent.Update();
                }
                else if (!belbedorIdAttribute.HasValue)
                {
                    belbedorIdAttribute.SetValue(id);   // value is not inherited so we create a new value and update the ent
                    ent.Update();
                }
                else
                {
                    id = belbedorIdAttribute.GetValueString();
                }

                if (belbedorIdAttribute.HasValue && ent.GetRelationships(_projectProvider.Get().GSProject.Schema.GetRelationDefinition("is stakeholder for")).Any())
                {
                    return null;
                }

                // Activator needs a public constructor of T that takes the shape id string, as
                // BELBEDORBaseClass has.
                T retVal = (T)Activator.CreateInstance(typeof(T), shapeId);
                retVal.Properties = convertProperties(ent, _projectProvider.Get().GetExportedEntityProperties(ent.GetEntityDefinition()), _projectProvider.Get().GetExportedEntityAttributes(ent));
                // Modified falls back to the current UTC time when the entity has no modification
                // stamp.
                retVal.Identity = new Identity
                {
                    Name = ent.Name,
                    Key = id,
                    Created = ent.CreationStamp,
                    Modified = ent.ModificationStamp ?? DateTime.UtcNow
                };
                return retVal;
            }

            /// <summary>
            /// Turns each exportable parameter into up to three items: constraint, design and
            /// requirement. Each viewpoint-included field goes to one of them, except verification
            /// priority, which goes to all three. An item is returned only if at least one field
            /// with a non-null value was set on it. Example: a parameter with only a value yields
            /// just the design item, unless verification priority also has a value, which brings in
            /// all three.
            /// </summary>
            private List<BELBEDORBaseClass> CreateExtEntityParameters(IEntityParameterList entityParameterList, string dtEntKey)
            {
                var extEntityParameters = new List<BELBEDORBaseClass>();
                foreach (var param in entityParameterList)
                {
                    if (!_projectProvider.Get().ParameterHasExportableValue(param))
                    {
                        continue;
                    }

                    //entities that might have the parameter name
                    Dictionary<string, BELBEDORBaseClass> newParamEnt = CreateNewParameterDictionry(param.AttributeDefinition.Name, dtEntKey);

                    foreach (ParameterName paramField in Enum.GetValues(typeof(ParameterName)))
                    {
                        if (!_projectProvider.Get().ViewpointResults.IsEntityParameterFieldIncluded(paramField))
                        {
                            continue;
                        }

                        if (ParameterName.ParameterName_VerificationPriority == paramField) //verification priority is everywhere
                        {
                            foreach (var ent in newParamEnt.Values)
                            {
                                // The Contains check stops an item from being added twice when
                                // several fields land on it.
                                if (AddPropertyToParameter(paramField, param, ent) && !extEntityParameters.Contains(ent))
                                {
                                    extEntityParameters.Add(ent);
                                }
                            }
                            continue;
                        }

                        BELBEDORBaseClass paramEnt = null;

                        switch (paramField)
                        {
                            case ParameterName.ParameterName_MinimumValue:
                            case ParameterName.ParameterName_MaximumValue:
                            case ParameterName.ParameterName_AcceptableValue:
                                paramEnt = newParamEnt["genesysconstraintparameter"];
                                break;
                            case ParameterName.ParameterName_Value:
                                paramEnt = newParamEnt["genesysdesignparameter"];
                                break;
                            case ParameterName.ParameterName_OutputType:
                            case ParameterName.ParameterName_DesignConstraintType:
                                paramEnt = newParamEnt["genesysrequirementparameter"];
                                break;
                            // Fields with no case here are skipped, not reported.
                            default://shouldn't happen but you never know what new values we might get in the future
                                continue;
                        }
                        if (AddPropertyToParameter(paramField, param, paramEnt) && (!extEntityParameters.Contains(paramEnt)))
                        {
                            extEntityParameters.Add(paramEnt);
                        }
                    }
                }
                return extEntityParameters;
            }

            /// <summary>
            /// Keys join shape, parameter name and owner key, e.g. "genesysconstraintparameter" +
            /// "Mass" + "k1".
            /// </summary>
            private Dictionary<string, BELBEDORBaseClass> CreateNewParameterDictionry(string paramName, string entityKey)
            {
                BELBEDORBaseClass constraintParameter = new BELBEDORBaseClass("genesysconstraintparameter");
                BELBEDORBaseClass designParameter = new BELBEDORBaseClass("genesysdesignparameter");
                BELBEDORBaseClass requirementParameter = new BELBEDORBaseClass("genesysrequirementparameter");

                constraintParameter.Identity = new Identity { Name = paramName, Key = "genesysconstraintparameter" + paramName + entityKey };
                designParameter.Identity = new Identity { Name = paramName, Key = "genesysdesignparameter" + paramName + entityKey };
                requirementParameter.Identity = new Identity { Name = paramName, Key = "genesysrequirementparameter" + paramName + entityKey };

                return new Dictionary<string, BELBEDORBaseClass> { { "genesysconstraintparameter", constraintParameter }, { "genesysdesignparameter", designParameter }, { "genesysrequirementparameter", requirementParameter } };
            }
		        
            /// <summary>
            /// Writes the field as a string value under the viewpoint's name for it. False when the
            /// field has no value or there is no target item, so the caller leaves that item out.
            /// </summary>
            private bool AddPropertyToParameter(ParameterName parameterFieldName, IEntityParameterValue param, BELBEDORBaseClass paramEnt)
            {
                var propertyName = _projectProvider.Get().ViewpointResults.GetEntityParameterFieldName(parameterFieldName);
                object value = param.GetParameterFieldValue(parameterFieldName);
                //maybe some of them can be null so we will log a message in the future if nulls turn up and break something
                if (value != null && paramEnt != null)
                {
                    var paramPropertyValue = BELBEDOR.Core.Field.Fields.String.CreateValue(value.ToString());
                    paramEnt.Properties.Add(propertyName, paramPropertyValue);
                    return true;
                }
                return false;
            }

            /// <summary>
            /// Adds the relationship to the item of relativeSrcEntity, pointing at the other end's
            /// item, both found by their GenesysSBEid values. When relativeSrcEntity is not the
            /// relationship's source (compared by reference), the two ids are swapped and the
            /// complement relation's name is used, so the link always starts at the entity being
            /// walked. Returns false when either item is missing or a lookup raises an
            /// entity-retrieval fault; other exceptions propagate.
            /// </summary>
            private bool AddRelationshipToBelbedorModel(IRelationship relationship, IEntity relativeSrcEntity, List<IWithIdentity> belbedorEntList)
            {
                var sourceEntityId = relationship.SourceId;
                var targetEntityId = relationship.TargetId;
                try
                {
                    var srcId = _projectProvider.Get().GSProject.GetEntity(sourceEntityId)?.GetAttributeValueString(Constants.BELBEDORConstants.GenesysSBEid);
                    var trgId = _projectProvider.Get().GSProject.GetEntity(targetEntityId)?.GetAttributeValueString(Constants.BELBEDORConstants.GenesysSBEid);
                    var relationshipName = relationship.GetRelationDefinition().Name;
                    if (relativeSrcEntity != relationship.GetSource())
                    {
                        var tmpId = srcId;
                        srcId = trgId;
                        trgId = tmpId;

                        relationshipName = relationship.GetComplementRelationDefinition().Name;
                    }
                    // An end with no built item, such as a cross-project or stakeholder entity,
                    // leaves null and the link is skipped.
                    var trgEntity = belbedorEntList.Where(e => e.Identity.Key == trgId).FirstOrDefault() as BELBEDORBaseClass;
                    var srcEntity = belbedorEntList.Where(e => e.Identity.Key == srcId).FirstOrDefault() as BELBEDORBaseClass;

                    if (trgEntity != null && srcEntity != null)
                    {
                        srcEntity.AddRelation(relationshipName, Link<BELBEDORBaseClass>.To(trgEntity));
                        return true;
                    }
                    else
                    {
                        Logger.LogMessage("Unable to find entity (" + trgId + ") for relationship (" + relationshipName + ")", "BELBEDORConnector", LogLevel.Warn, LogCategory.Plugin);
                        return false;
                    }
                }
                catch (System.ServiceModel.FaultException<EntityRetrievalFault> fe)
                {
                    Logger.LogException(fe, LogCategory.Plugin);
                    return false;
                }
            }

            /// <summary>
            /// Collects the entity's exported viewpoint properties, then its exported attributes,
            /// into values keyed by the property's string or the attribute's name. Values that fail
            /// to convert are reported through AddErrorMessage and left out. An exception, such as
            /// a property and an attribute sharing a key, which makes Dictionary.Add throw, is
            /// logged and the values collected so far are returned.
            /// </summary>
            private Dictionary<string, BELBEDOR.Core.Dto.Value> convertProperties(IEntity entity, IEnumerable<ViewpointEntityProperty> entProps, IEntityAttributeList entityAttributeList)
            {
                var retVal = new Dictionary<string, BELBEDOR.Core.Dto.Value>();
                try
                {
                     foreach (var prop in entProps)
                    {
                        var ent_prop_value = ToolModelTranslatorTools.PropertyValue(entity, prop);
                        if(_projectProvider.Get().PropertyHasExportableValue(ent_prop_value))
                        {
                            var valPro = ValueProtoFromDataType(ent_prop_value.Item1, ent_prop_value.Item2);
                            if (valPro != default(BELBEDOR.Core.Dto.Value))
                            { 
                                retVal.Add(prop.ToString(), valPro);
                            }
                            else
                            {
                                AddErrorMessage(string.Format(
                                    Syrerio.Addin.BELBEDOR.Resources.ConnectorPrireVexStrings.BELBEDORExport_Conflict_UnableToCreateValueProperty,
                                    prop));
                            }
                        }
                    }
                    foreach (var att in entityAttributeList)
                    {
                        if(_projectProvider.Get().AttributeHasValue(att))
                        {
                            // Enumerated attributes are converted only when their value is an
                            // object array; any other value is skipped without an error.
                            if (DataType.Enumerated == att.AttributeDefinition.DataType.DataType)
                            {
                                var dt = att.AttributeDefinition.DataType;
                                var obj_arr = att.GetValue() as object[];
                                if (null != obj_arr)
                                {
                                    var valPro = ValueProtoFromDataType(obj_arr, DataType.Enumerated);
                                    if (valPro != default(BELBEDOR.Core.Dto.Value))
                                    {
                                        retVal.Add(att.AttributeDefinition.Name, valPro);
                                    }
                                    else
                                    {
                                        AddErrorMessage(string.Format(
                                          Syrerio.Addin.BELBEDOR.Resources.ConnectorPrireVexStrings.BELBEDORExport_Conflict_UnableToCreateValueAttribute,
                                          att.AttributeDefinition.Name
                                        ));
                                    }
                                }
                            }
                            else
                            {
                                var valPro = ValueProtoFromDataType(att.GetValue(), att.AttributeDefinition.DataType.DataType);
                                if (valPro != default(BELBEDOR.Core.Dto.Value))
                                {
                                    retVal.Add(att.AttributeDefinition.Name, valPro);
                                }
                                else
                                {
                                    AddErrorMessage(string.Format(
                                      Syrerio.Addin.BELBEDOR.Resources.ConnectorPrireVexStrings.BELBEDORExport_Conflict_UnableToCreateValueAttribute,
                                      att.AttributeDefinition.Name
                                    ));
                                }
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    Logger.LogException(e, LogCategory.Plugin);
                }

                Logger.LogMessage(String.Format("Created {0} properties to be exported for entity: {1}.", retVal.Count, entity.Name), "Container::convertProperties", LogLevel.Info, LogCategory.Plugin);
                return retVal;
            }

            /// <summary>
            /// Every action except the attach action receives the same cascade function, directly
            /// or through the shared link action, and that function is given
            /// AddPublishConflictMessage for reporting.
            /// </summary>
            private void initializeActions()
            {
                var cascadeFunction = new DoActionAfterAttached(_channelRepository, _attachProjectService,AddPublishConflictMessage);
                var linkAction = new DoOnLink(cascadeFunction,_channelRepository);
                _attachAction = new DoAttachAction(_attachProjectService);
                _publishAction = new DoPublishAction(_publishService,_auditService,cascadeFunction);
                _refreshAction = new DoRefreshAction(_refreshService,cascadeFunction);
                _syncAction = new DoSynchronizeAction(_synchronizeService,_auditService,cascadeFunction);
                _subCreate = new DoSubscriptionCreate(linkAction);
                _subEdit = new DoSubscriptionEdit(linkAction);
                _subDiff = new DoSubscriptionDiff(linkAction);

            }

            /// <summary>
            /// Returns at once; completion arrives later through the listener's PublishCompleted
            /// callback, and conflicts reported through the listener also end the run. An already
            /// cancelled token skips the publish, and PublishCompleted then only clears CommitId
            /// because the source is cancelled too.
            /// </summary>
            public void Publish()
			{
                if (_userCancellationToken.IsCancellationRequested)
                {
                    PublishCompleted();
                    return;
                }
                _publishAction.execute(_projectProvider.Get(), new UiPublishActionListener(PublishCompleted, AddPublishConflictMessage, SetState), _userCancellationToken);
            }

            /// <summary>
            /// Acts once per token source: the first call marks completion, sets WasUserCancelled
            /// false and cancels the source, which releases the wait in Injector.Publish or
            /// ManualSync. Later calls, or calls after a user cancel, only overwrite CommitId; for
            /// example a success callback after a conflict still sets CommitId although the wait
            /// was already released.
            /// </summary>
            private void PublishCompleted(string commitId = "")
            {
                CommitId = commitId;
                if (null != _cancellationTokenSource && !_cancellationTokenSource.IsCancellationRequested)
                {
                    SetState(BELBEDORInjectorState.PublishCompleted);
                    WasUserCancelled = false;
                    _cancellationTokenSource.Cancel();
                }
            }

            /// <summary>
            /// Logs at error level as well as storing the message; creates the list if none exists
            /// yet.
            /// </summary>
            private void AddErrorMessage(string message)
            {
                if(null == Errors)
                {
                    Errors = new List<string>();
                }

                Logger.LogMessage(message, "BELBEDOR Connector",LogLevel.Error, LogCategory.Plugin);
                Errors.Add(message);
            }

            private void AddImportConflictMessage(string message)
            {
                AddErrorMessage(message);
            }

            /// <summary>
            /// Besides recording the error, this ends the current publish run through
            /// PublishCompleted. The published relationship count is zeroed unless the run had
            /// reached AwaitingPublishConfirmation.
            /// </summary>
            private void AddPublishConflictMessage(string message)
            {
                AddErrorMessage(message);
                if (BELBEDORInjectorState.AwaitingPublishConfirmation != LastStep)
                {
                    _relationshipPublishedCount = 0;
                }
                PublishCompleted();
            }

            /// <summary>
            /// state.Value is a format string filled from fmtData, e.g. ImportProcessEntities with
            /// 3, 10 and the package name. Nothing is shown when no busy-box callback was given.
            /// </summary>
            private void SetState(BELBEDORInjectorState state, params object[] fmtData)
            {
                LastStep = state;
                _updateBusybox?.Invoke(string.Format(state.Value, fmtData));
            }

            /// <summary>
            /// Name and version go into the ConnectorInfo built in Init.
            /// </summary>
            private static string GetAssemblyName()
            {
                return Assembly.GetExecutingAssembly().GetName().Name;
            }

            private static string GetAssemblyVersion()
            {
                return Assembly.GetExecutingAssembly().GetName().Version.ToString();
            }
            
            /// <summary>
            /// Converts one Genesys value to a BELBEDOR value by its declared data type. Dates and
            /// date-times become strings, entity references become their reference string, and
            /// Number values are sent only when their spec type is String, otherwise as an empty
            /// string, as is every Table. Null input, a value of the wrong runtime type, or an
            /// unhandled type is logged or skipped and gives null, which callers report as a
            /// conversion error.
            /// </summary>
            private static BELBEDOR.Core.Dto.Value ValueProtoFromDataType(object obj, Syrerio.Genesys.Common.DataType type)
            {
                if (null == obj)
                {
                    return null;
                }

                BELBEDOR.Core.Dto.Value retPRoto = null;

                try
                {
                    switch (type)
                    {
                        case Syrerio.Genesys.Common.DataType.Float:
                            {
                                // Boxed float or double are accepted; a double is narrowed to
                                // float, so 0.1 becomes the nearest float, and any other runtime
                                // type leaves null without an exception.
                                if ((obj as float?).HasValue)
                                {
                                    retPRoto = BELBEDOR.Core.Field.Fields.Float.CreateValue((float)obj);
                                }
                                else if ((obj as double?).HasValue)
                                {
                                    retPRoto = BELBEDOR.Core.Field.Fields.Float.CreateValue((float)((double)obj));
                                }
                                break;
                            }
                        case Syrerio.Genesys.Common.DataType.Integer:
                            {
                                retPRoto = BELBEDOR.Core.Field.Fields.Integer.CreateValue((int)obj);
                                break;
                            }
                        case Syrerio.Genesys.Common.DataType.Boolean:
                            {
                                retPRoto = BELBEDOR.Core.Field.Fields.Bool.CreateValue((bool)obj);
                                break;
                            }
                        case Syrerio.Genesys.Common.DataType.Date:
                            {
                                DateTime dt;
                                if (obj is Date)
                                {
                                    dt = ((Date)obj).DateTime;
                                }
                                else if (obj is DateTime)
                                {
                                    dt = (DateTime)obj;
                                }
                                else
                                {
                                    throw new UnknownGenesysSubtype(type.ToString(), obj.GetType().ToString());
                                }
        
                                retPRoto = BELBEDOR.Core.Field.Fields.String.CreateValue(ConvertDate(dt));
                                break;
                            }
                        case Syrerio.Genesys.Common.DataType.DateTime:
                            {
                                retPRoto = BELBEDOR.Core.Field.Fields.String.CreateValue(ConvertDateTime((DateTime)obj));
                                break;
                            }
                        case Syrerio.Genesys.Common.DataType.Entity:
                            {
                                var referenceSpec = (Syrerio.Genesys.Common.ReferenceSpec)obj;
                                retPRoto = BELBEDOR.Core.Field.Fields.String.CreateValue(referenceSpec.Reference);
                                break;
                            }
                        case Syrerio.Genesys.Common.DataType.String:
                        case Syrerio.Genesys.Common.DataType.Text:
                        case Syrerio.Genesys.Common.DataType.Graphic:
                        case Syrerio.Genesys.Common.DataType.RunText:
                        case Syrerio.Genesys.Common.DataType.Icon:
                            {
                                retPRoto = BELBEDOR.Core.Field.Fields.String.CreateValue(obj.ToString());
                                break;
                            }
                        case Syrerio.Genesys.Common.DataType.Number:
                            {
                                // A value that is not an INumberSpec also takes the empty-string
                                // branch.
                                var numSpec = obj as Syrerio.Genesys.Common.INumberSpec;
                                if (numSpec is INumberSpec
                                    && numSpec.Type == Syrerio.Genesys.Common.NumberSpecType.String)
                                {
                                    retPRoto = BELBEDOR.Core.Field.Fields.String.CreateValue(obj.ToString());
                                }
                                else
                                {
                                    retPRoto = BELBEDOR.Core.Field.Fields.String.CreateValue(string.Empty);
                                }
                            }
                            break;
                        case Syrerio.Genesys.Common.DataType.Enumerated:
                            {
                                // A non-array value passes null, so FromBuiltInType's length check
                                // throws into the catch below and the result is null.
                                retPRoto = FromBuiltInType(obj as object[]);
                                break;
                            }
                        case Syrerio.Genesys.Common.DataType.Table:
                            {
                                retPRoto = BELBEDOR.Core.Field.Fields.String.CreateValue(string.Empty);
                                break;
                            }
                        default:
                            {
                                throw new UnhandledSchemaTranslationException(type.ToString());
                            }
                    }
                }
                catch (Exception e)
                {
                    Logger.LogException(e, LogCategory.Plugin);
                }
                return retPRoto;
            }

            /// <summary>
            /// Picks the list kind from the first element only and casts every element to it, so a
            /// mixed array, e.g. an int followed by a long, throws InvalidCastException. An empty
            /// array gives a string list created from null.
            /// </summary>
            private static BELBEDOR.Core.Dto.Value FromBuiltInType(object[] obj)
            {
                if (obj.Length > 0)
                {
                    DataType type = DataTypeFromSingle(obj[0]);
                    switch (type)
                    {
                        case DataType.Integer:
                            {
                                var ints = new List<int>(obj.Length);
                                foreach (var o in obj) { ints.Add((int)o); }
                                return BELBEDOR.Core.Field.Fields.IntegerList.CreateValue(ints);
                            }
                        case DataType.Float:
                            {
                                var floats = new List<float>(obj.Length);
                                foreach (var o in obj)
                                {
                                    if (typeof(double) == o.GetType()) // values stored as double still need to be sent as float
                                        floats.Add(Convert.ToSingle(o));
                                    else
                                        floats.Add((float)o);
                                }
                                return BELBEDOR.Core.Field.Fields.FloatList.CreateValue(floats);
                            }
                        case DataType.Number:
                            {
                                var longs = new List<long>(obj.Length);
                                // Only boxed Int64 elements reach here, matching the Number case
                                // of DataTypeFromSingle.
                                foreach (var o in obj) { longs.Add((long)o); }
                                return BELBEDOR.Core.Field.Fields.LongList.CreateValue(longs);
                            }
                        case DataType.DateTime:
                            {
                                var dateTimes = new List<string>(obj.Length);
                                foreach (var o in obj) { dateTimes.Add(ConvertDateTime((DateTime)o)); }
                                return BELBEDOR.Core.Field.Fields.StringList.CreateValue(dateTimes);
                            }
                        case DataType.Date:
                            {
                                var dates = new List<string>(obj.Length);
                                foreach (var o in obj) { var gd = (Date)o; dates.Add(ConvertDate(gd.DateTime)); }
                                return BELBEDOR.Core.Field.Fields.StringList.CreateValue(dates);
                            }
                        case DataType.Boolean:
                            {
                                var bools = new List<bool>(obj.Length);
                                foreach (var o in obj) { bools.Add((bool)o); }
                                return BELBEDOR.Core.Field.Fields.BoolList.CreateValue(bools);
                            }
                        default:
                            {
                                // Strings and any unrecognised element type are sent as their
                                // ToString text.
                                var strings = new List<string>(obj.Length);
                                foreach (var o in obj) { strings.Add(o.ToString()); }
                                return BELBEDOR.Core.Field.Fields.StringList.CreateValue(strings);
                            }
                    }
                }
                else
                {
                    return BELBEDOR.Core.Field.Fields.StringList.CreateValue(null);
                }
            }
                
            private static string ConvertDate(DateTime date)
            {
                // Keeps the part before 'T' of the round-trip form. The date is taken as given,
                // with no shift to UTC, so a date-only value keeps its day.
                return date.ToString("o", CultureInfo.InvariantCulture).Split(new[] { 'T' })[0];
            }

            /// <summary>
            /// Converts to UTC first; a DateTime of Unspecified kind is treated as local time by
            /// ToUniversalTime. The round-trip form then ends in "Z".
            /// </summary>
            private static string ConvertDateTime(DateTime dateTime)
            {
                return dateTime.ToUniversalTime().ToString("o", CultureInfo.InvariantCulture);
            }

            /// <summary>
            /// Maps a boxed element to the list kind FromBuiltInType builds: int to Integer, float
            /// or double to Float, long to Number, and unlisted types, strings included, to String.
            /// </summary>
            private static DataType DataTypeFromSingle(object obj)
            {
                if (obj is Int32)
                {
                    return DataType.Integer;
                }
                else if (obj is float || obj is Double)
                {
                    return DataType.Float;
                }
                else if (obj is Int64)
                {
                    return DataType.Number;
                }
                else if (obj is DateTime)
                {
                    return DataType.DateTime;
                }
                else if (obj is Date)
                {
                    return DataType.Date;
                }
                else if (obj is bool)
                {
                    return DataType.Boolean;
                }
                else
                {
                    return DataType.String;
                }
            }
            #endregion

            /// <summary>
            /// Keeps the first value of each property, or an empty string when it has none; a
            /// repeated property name makes Dictionary.Add throw.
            /// </summary>
            private System.Collections.Generic.Dictionary<string, string> ConvertPropertyToDictionary(List<Property> properties)
            {
                var convertedProperties = new Dictionary<string, string>();
                foreach(var prop in properties)
                {
                    string value = prop.Value.FirstOrDefault() ?? string.Empty;
                    convertedProperties.Add(prop.Name, value);
                }
                return convertedProperties;
            }

            /// <summary>
            /// Imports in two passes. First every non-parameter item becomes or updates a project
            /// entity and has its Genesys id recorded on the item; then relations are created,
            /// which look up both ends by those recorded ids. Parameter items are not created as
            /// entities but applied to their owners inside AddEntity. Afterwards the imported
            /// entities are packaged and the correlation cache is cleared, so the next import reads
            /// folders afresh.
            /// </summary>
            private async Task ImportEntities(List<BELBEDORBaseClass> entities)
            {
                // Only relationships created by this import are counted.
                RelationshipCreatedCount = 0;
                var project = _projectProvider.Get().GSProject;
                // Deferred query: it is filtered again each time Count() is called in the progress
                // update.
                var nonParamEntities = entities.Where(e => !e.IsParameterShape);
                int curCount = 0;
                foreach (var entity in nonParamEntities)
                {
                    // Yields before each entity so other queued work on the caller's context can
                    // run between steps.
                    await Task.Yield();
                    AddEntity(entity, project, entities);
                    SetState(BELBEDORInjectorState.ImportProcessEntities, ++curCount, nonParamEntities.Count(), _projectProvider.Get().CurrentPackage?.Name);
                }

                curCount = 0;
                // All items, parameters included, are passed; AddRelation skips any without a
                // shape, without relationships, or without a matching viewpoint relation.
                foreach (var entity in entities)
                {
                    await Task.Yield();
                    AddRelation(entity, project, entities);
                    SetState(BELBEDORInjectorState.ImportProcessRelations, ++curCount, entities.Count, _projectProvider.Get().CurrentPackage?.Name);
                }
				
                AddAllSubscriptions(entities);
                _correlationMappings.Clear();
            }

            // Work around to deal with the fact that the BELBEDOR does not add a 'packages' relationship to the package when created.
            private void AddAllSubscriptions(List<BELBEDORBaseClass> entities)
            {
                // Without a current package nothing is packaged.
                if (_projectProvider.Get().CurrentPackage != null)
                {
                    AddSubscriptionEntities(FindEntitiesByKey(entities.Where(e => !e.IsParameterShape)),RelationDefinitionConstants.packages);
                }

            }

            /// <summary>
            /// Creates the given relationship from the current package to every given entity in one
            /// bulk call with Merge, logging any duplicate faults. A relationship definition
            /// missing from the schema, or a service fault, is reported as an import conflict; a
            /// timeout is reported with its own message.
            /// </summary>
            private void AddSubscriptionEntities(IEnumerable<IEntity> entities, Guid relationshipDef)
            {
				if (!entities.Any())
                {
                    return;
                }
                IProject project = _projectProvider.Get().GSProject;
                IRelationDefinition rDef = project.Schema.GetRelationDefinition(relationshipDef);

                try
                {
                    if (null == rDef)
                    {
                        throw new System.ServiceModel.FaultException(Syrerio.Addin.BELBEDOR.Resources.ConnectorPrireVexStrings.BelbedorImport_Error_SubscriptionPackage_Relation);
                    }

                    var created = project.CreateRelationships(rDef, _projectProvider.Get().CurrentPackage, entities, MultipleAllocationReplacementOption.Merge);
                    LogBulkRelationsDuplication(rDef.Name, _projectProvider.Get().CurrentPackage.Name, created.Item2, entities.Select(n => n.Name));
                }
                catch (System.ServiceModel.FaultException fe1)
                {
                    string faultMessage = string.Format(Syrerio.Addin.BELBEDOR.Resources.ConnectorPrireVexStrings.BelbedorImport_Error_RelationshipCreation, rDef.Name, _projectProvider.Get().CurrentPackage.Name, "<multiple>", fe1.Message);

                    AddImportConflictMessage(faultMessage);
                }
                catch (System.TimeoutException te)
                {
                    var msg = string.Format(Syrerio.Addin.BELBEDOR.Resources.ConnectorPrireVexStrings.BelbedorImport_Error_PackageRelation_Timeout, _projectProvider.Get().CurrentPackage.Name, te.Message);

                    AddImportConflictMessage(msg);
                }
            }

            /// <summary>
            /// Maps each item relationship back to Genesys. The item's shape gives the
            /// reverse-mapped folder's entity definition, and a relation key matching one of its
            /// viewpoint relation definitions by name is replaced with that definition's unmapped
            /// name. Keys with no match are dropped without a message.
            /// </summary>
            private void AddRelation(BELBEDORBaseClass entity, IProject project, List<BELBEDORBaseClass> entities)
            {
                if (string.IsNullOrEmpty(entity.ShapeId)) { return; }
                if (!entity.GetRelationships().Any()) { return; }
                var entityDefinition = _projectProvider.Get().ViewpointResults.GetReverseMappedFolder(entity.ShapeId)?.GetEntityDefinition();
                var relDefs = entityDefinition?.GetRelationDefinitions();

                if (null == relDefs || !relDefs.Any())
                {
                    return;
                }
                foreach (var belbedorRelation in entity.GetRelationships())
                {
                    if (relDefs.FirstOrDefault(rd => rd.Name == belbedorRelation.Key) is IViewpointRelationDefinition genesysRelation)
                    {
                        var relName = genesysRelation.UnmappedName;
                        AddEntityToEntityRelations(relName, belbedorRelation.Value, entity, project, entities);
                    }
                }
            }

            /// <summary>
            /// Packages one entity under the current package: a digital-thread package is linked
            /// with "includes", any other entity with "packages". Does nothing without a current
            /// package; a null target or a fault is reported as an import conflict.
            /// </summary>
            private void AddSubscription(IEntity targetEntity)
            {
                if(null == targetEntity)
                {
                    AddImportConflictMessage(Syrerio.Addin.BELBEDOR.Resources.ConnectorPrireVexStrings.BelbedorImport_Error_SubscriptionPackage_Target);
                    return;
                }
                IProject project = _projectProvider.Get().GSProject;
                if (null != _projectProvider.Get().CurrentPackage)
                {
                    var relationshipGuid = targetEntity.GetEntityDefinition().Equals(
                            project.Schema.GetEntityDefinition(Syrerio.Genesys.Common.EntityDefinitionConstants.DigitalThreadPackage)) ? RelationDefinitionConstants.includes : RelationDefinitionConstants.packages;
                    IRelationDefinition rDef = project.Schema.GetRelationDefinition(relationshipGuid);

                    try
                    {
                        if (rDef == null)
                        {
                            throw new System.ServiceModel.FaultException(Syrerio.Addin.BELBEDOR.Resources.ConnectorPrireVexStrings.BelbedorImport_Error_SubscriptionPackage_Relation);
                        }

                        project.CreateRelationship(rDef, _projectProvider.Get().CurrentPackage, targetEntity);
                    }
                    catch (System.ServiceModel.FaultException fe1)
                    {
                        var faultMsg = string.Format(Syrerio.Addin.BELBEDOR.Resources.ConnectorPrireVexStrings.BelbedorImport_Error_RelationshipCreation, rDef.Name, _projectProvider.Get().CurrentPackage.Name, targetEntity?.Name, fe1.Message);
                        AddImportConflictMessage(faultMsg);
                    }
                }
            }

            /// <summary>
            /// Writes the repository's latest subscription values back onto digital-thread
            /// packages. A package matches a key when its PackageSBEid value is a prefix of that
            /// key, e.g. a stored "sub" matches "sub.2" and is replaced by the mapped value; only
            /// the first matching package in the folder is updated. Errors are logged and stop the
            /// remaining updates.
            /// </summary>
            private void UpdateSubscriptions()
            {
                //Get the last subscription name
                var metadata = _nativeItemRepository.GetLastSubscriptions();

                if (metadata.Count == 0)
                {
                    return; //nothing more to do
                }
                //find the subscription entity in Genesys
                try
                {
                    var packageFolder = _projectProvider.Get().GSProject.GetFolder(Syrerio.Genesys.Common.EntityDefinitionConstants.DigitalThreadPackage);
                    if (null != packageFolder)
                    {
                        foreach (var lastSubName in metadata.Keys)
                        {
                            // A package lacking the attribute makes this throw, which the catch
                            // below logs, ending the update for the remaining keys.
                            var packageEnt = packageFolder.GetAllEntities().FirstOrDefault(p => (p.GetAttribute(Constants.BELBEDORConstants.PackageSBEid).HasValue && lastSubName.StartsWith(p.GetAttribute(Constants.BELBEDORConstants.PackageSBEid).GetValueString())));
                            if (null != packageEnt)
                            {
                                var packBELBEDORId = packageEnt.GetAttribute(Constants.BELBEDORConstants.PackageSBEid);
                                if (null != packBELBEDORId)
                                {
                                    packBELBEDORId.SetValue(metadata[lastSubName]);
                                    packageEnt.Update();
                                }
                            }
                        }
                    }
                }
                catch(Exception e) {
                    Logger.LogException(e, LogCategory.Plugin);
                }
            }

            /// <summary>
            /// A fault for an unknown or unset id is logged and gives null.
            /// </summary>
            private IEntity FindEntityByKey(BELBEDORBaseClass entity)
            {
                IEntity retEnt = null;
                try
                {
                    retEnt = _projectProvider.Get().GSProject.GetEntity(entity.Identity.CurrentGENESYSId);
                }
                catch (System.ServiceModel.FaultException fe)
                {
                    Logger.LogException(fe, LogCategory.Plugin);
                    //key not valid just continue
                }
                return retEnt;
            }

            /// <summary>
            /// Depends on the Genesys ids that AddEntity stored on the items during the first
            /// import pass.
            /// </summary>
            private IEnumerable<IEntity> FindEntitiesByKey(IEnumerable<BELBEDORBaseClass> entities)
            {
                var entityIds = entities.Select(e => e.Identity.CurrentGENESYSId);
                return _projectProvider.Get().GSProject.GetEntities(entityIds);
            }

            /// <summary>
            /// Creates relationName from the item's project entity to every linked target in one
            /// bulk call with Merge, adding the created count to RelationshipCreatedCount. A
            /// duplicate-relationship fault is only logged as a warning; other service faults, a
            /// relation name missing from the schema, and any other exception become import
            /// conflicts.
            /// </summary>
            private void AddEntityToEntityRelations(string relationName, List<Link<BELBEDORBaseClass>> entLinks, BELBEDORBaseClass entity, IProject project, List<BELBEDORBaseClass> entities)
            {
                IEntity newEntity = null;
                Tuple<IList<IRelationship>, IList<FaultMessage>> createdList = null;
                try
                {
                    var targetEnts = FindEntitiesByKey(entLinks.Select(l => l.Target));
                    newEntity = FindEntityByKey(entity);
                    var relationshipDef = project.Schema.GetRelationDefinition(relationName);
                    if (relationshipDef != null)
                    {
                        createdList = project.CreateRelationships(relationshipDef, newEntity, targetEnts, MultipleAllocationReplacementOption.Merge);
                        LogBulkRelationsDuplication(relationName, newEntity?.Name, createdList.Item2, targetEnts.Select(e => e.Name));
                        RelationshipCreatedCount += createdList.Item1.Count;
                    }
                    else
                    {
                           
                        throw new Exception(string.Format(
                            Syrerio.Addin.BELBEDOR.Resources.ConnectorPrireVexStrings.BelbedorImport_Error_RelationshipNotInSchema,
                            relationName, newEntity?.Name, createdList?.Item2.Select(m => m.Message)));
                    }
                }
                catch (System.ServiceModel.FaultException<RelationshipDuplicationFault> rdf)
                {

                    Logger.LogMessage(string.Format(Syrerio.Addin.BELBEDOR.Resources.ConnectorPrireVexStrings.BelbedorImport_Error_RelationshipAlreadyExists,
                        relationName,newEntity?.Name, createdList?.Item2.Select(m => m.Message),rdf.Message), 
                        "DigitalThread", LogLevel.Warn, LogCategory.Plugin);
                }
                catch (System.ServiceModel.FaultException ex)
                {
                    var msg = string.Format(Syrerio.Addin.BELBEDOR.Resources.ConnectorPrireVexStrings.BelbedorImport_Error_RelationshipCreation, relationName, newEntity?.Name, createdList?.Item2.Select(m => m.Message), ex.Message);
                    AddImportConflictMessage(msg);
                    Logger.LogMessage(msg, "DigitalThread", LogLevel.Warn, LogCategory.Plugin);
                }
                catch (Exception e)
                {
                    Logger.LogException(e, LogCategory.Plugin);
                    AddImportConflictMessage(e.Message);
                }
            }

            /// <summary>
            /// Counts only faults of type RelationshipDuplicationFault that carry a message, and
            /// writes one warning naming every target, not only the duplicated ones.
            /// </summary>
            private void LogBulkRelationsDuplication(string relationName, string entityName, IEnumerable<FaultMessage> responseCollection, IEnumerable<string> targetNames)
            {
                var duplicationErrs = responseCollection.Where(p => !string.IsNullOrEmpty(p.Message) && (p.FaultTypeName.Equals("RelationshipDuplicationFault"))).Select(p => p.Message);
                if (duplicationErrs.Any())
                {
                    Logger.LogMessage(string.Format(
                        Syrerio.Addin.BELBEDOR.Resources.ConnectorPrireVexStrings.BelbedorImport_Error_RelationshipAlreadyExists_Multiple,
                        relationName,
                        entityName,
                        duplicationErrs.Count(),
                        string.Join(", ", targetNames)
                    ), "DigitalThread", LogLevel.Warn, LogCategory.Plugin);
                }
            }

            /// <summary>
            /// Creates or updates the project entity for one item. The item's shape gives the
            /// folder through the viewpoint's reverse mapping; a missing or masked folder is an
            /// import conflict. An existing entity, found by its GenesysSBEid in the folder, first
            /// loses relationships to entities the current package already packages. Inside one
            /// edit the identifier, requirement stakeholders, attributes, properties and parameters
            /// are written, and any item property nothing consumed is reported.
            /// </summary>
            private void AddEntity(BELBEDORBaseClass entity, IProject project, List<BELBEDORBaseClass> entities)
            {
                if (string.IsNullOrEmpty(entity.ShapeId))
                {
                    AddImportConflictMessage(Syrerio.Addin.BELBEDOR.Resources.ConnectorPrireVexStrings.BelbedorImport_Error_NullOrEmptyShapeId); 
                    return; 
                }
                var folderName = _projectProvider.Get().ViewpointResults.GetReverseMappedFolderName(entity.ShapeId);
                var folder = _projectProvider.Get().GSProject.GetFolder(folderName);
                if (null == folder)
                {
                    AddImportConflictMessage(
                        string.Format(
                            Syrerio.Addin.BELBEDOR.Resources.ConnectorPrireVexStrings.BelbedorImport_Error_GenesysClassUnavailable,
                            folderName, entity.ShapeId, entity.Identity.Name));
                    return;
                }
                var folderViewpoint = _projectProvider.Get().ViewpointResults.GetFolder(folder.Id);
                if (null == folderViewpoint)
                {
                    AddImportConflictMessage(
                        string.Format(
                            Syrerio.Addin.BELBEDOR.Resources.ConnectorPrireVexStrings.BelbedorImport_Error_GenesysClassIsMasked,
                            folderName, entity.ShapeId, entity.Identity.Name));
                    return;
                }
				try
				{
                    var newEntity = GetExistingEntity(project, folder, entity);
                    
					if (null == newEntity)
                    {
                        newEntity = project.CreateEntity(folder, entity.Identity.Name);
                    }
                    else //tear down pervious 'packages' relationships
                    {
                        // Ids of entities already in the current package, read before any
                        // relationship is deleted.
                        var addedEnts = _projectProvider.Get().CurrentPackage?.GetRelationships(RelationDefinitionConstants.packages).Select(e => e.TargetEntityId).ToList();
                        if (_projectProvider.Get().CurrentPackage != null)
                        {
                            var existingRelationships = newEntity.GetRelationships().ToList();

                            foreach (var rel in existingRelationships)
                            {
                                // Takes whichever end of the relationship is not this entity.
                                var relEnt = _projectProvider.Get().GSProject.GetEntity((rel.TargetEntityId == newEntity.Id ? rel.SourceId : rel.TargetEntityId))?.Id;

                                // Relationships to entities outside the current package are kept.
                                if (relEnt.HasValue && addedEnts.Contains(relEnt.Value))
                                {
                                    rel.Delete();
                                }
                            }
                        }
                    }

                    // Recorded before editing, so the relation pass and the packaging step can
                    // find this entity even if a later step here fails.
                    entity.Identity.CurrentGENESYSId = newEntity.Id;
                    newEntity.BeginEdit();
                    try
                    {
                        // The item's key is written back, so the next import finds this entity
                        // through GetExistingEntity.
                        newEntity.GetAttribute(Constants.BELBEDORConstants.GenesysSBEid)?.SetValue(entity.Identity.Key);

                        if (entity.Properties.Any())
                        {
                            HashSet<string> usedBelbedorProperties = new HashSet<string>();
                            // Requirements take "stakeholder" and "belbedorDoorsID" first, so the attribute
                            // and property mapping below never sees them.
                            if (folder.Id.Equals(Syrerio.Genesys.Common.EntityDefinitionConstants.Requirement))
                            {
                                NonIsoTransform(newEntity, entity, usedBelbedorProperties);
                                if (entity.Properties.ContainsKey("belbedorDoorsID"))
                                {
                                    newEntity.GetAttribute(Constants.BELBEDORConstants.BelbedorDoorsGuid)?.SetValue(entity.Properties["belbedorDoorsID"].Plain);
                                    usedBelbedorProperties.Add("belbedorDoorsID");
                                }
                            }
                            // Attributes run before properties; a key already written as an
                            // attribute is not tried again as a property.
                            UpdateAttributes(newEntity, entity, usedBelbedorProperties);
                            UpdateProperties(newEntity, entity, usedBelbedorProperties);
                            foreach (var belbedorProp in entity.Properties)
                            {
                                if (!usedBelbedorProperties.Contains(belbedorProp.Key))
                                    AddImportConflictMessage(
                                        string.Format(
                                            Syrerio.Addin.BELBEDOR.Resources.ConnectorPrireVexStrings.BelbedorImport_Error_UnableToMapPropertyOrAttributeForEntity,
                                            belbedorProp.Key, entity.Identity.Name, newEntity.DisplayName
                                        ));
                            }
                        }
                        // Parameter shapes with no matching definition on the entity come back
                        // here and are reported one by one.
                        var errArr = UpdateParameters(newEntity, entity, entities);
                        foreach (var a in errArr)
                        {
                            AddImportConflictMessage(
                               string.Format(
                                   Syrerio.Addin.BELBEDOR.Resources.ConnectorPrireVexStrings.BelbedorImport_Error_UnableToMapParameterForEntity,
                                   a, entity.ShapeId, newEntity.DisplayName
                               ));
                        }
                    }
                    finally
                    {
                        // EndEdit runs even if a step above throws; the exception becomes an
                        // import conflict.
                        newEntity.EndEdit();
                    }
                }
                catch (Exception ecp)
                {
                    Logger.LogException(ecp, LogCategory.Exception);
                    AddImportConflictMessage(ecp.Message);
                }
            }

            /// <summary>
            /// Looks the item's key up in a per-folder map from GenesysSBEid values to entities,
            /// built on first use and reused until ImportEntities clears it. If two entities in a
            /// folder share a value, the one enumerated last wins. A blank key finds nothing, so
            /// AddEntity creates a new entity.
            /// </summary>
            private IEntity GetExistingEntity(IProject project, IFolder folder, BELBEDORBaseClass belbedorEnt)
            {
                var belbedorId = belbedorEnt.Identity.Key;

                if (!string.IsNullOrWhiteSpace(belbedorId))
                {
                    // Since we are dealing with parameters, the original BELBEDOR Ids are no longer unique in the digital thread.
                    // Still we need to somehow find the original entity that the parameter belongs to.
                    // The code to find the original entity sequences though the parameters, but the parameters may not
                    // be unique so correlation doesn't work. Regardless we only need the naming the be consistent with
                    // given above to do this.

                    Dictionary<string, IEntity> correlationMap;
                    if (!_correlationMappings.TryGetValue(folder, out correlationMap))
                    {
                        correlationMap = new Dictionary<string, IEntity>();
                        foreach (IEntity entity in folder.GetAllEntities())
                        {
                            string belbedorId1 = entity.GetAttributeValueString(Constants.BELBEDORConstants.GenesysSBEid);
                            if (!string.IsNullOrWhiteSpace(belbedorId1))
                            {
                                correlationMap[belbedorId1] = entity;
                            }
                        }
                        _correlationMappings[folder] = correlationMap;
                    }

                    IEntity result;
                    return correlationMap.TryGetValue(belbedorId, out result) ? result : null;
                }

                return null;
            }

            /// <summary>
            /// Applies the parameter items linked to extEnt to the local entity's parameters,
            /// matching each item's name to a viewpoint parameter definition of the entity's
            /// definition and adding the parameter when absent. It starts from every linked item's
            /// shape and removes one per applied item, so what remains names the shapes that found
            /// no definition; when the definition has no parameter definitions all of them are
            /// returned.
            /// </summary>
            private List<string> UpdateParameters(IEntity localEnt, BELBEDORBaseClass extEnt, List<BELBEDORBaseClass> entities)
            {
                var linkedParameters = entities.Where(e => e.GetParameterLinkIds().Contains(extEnt.Identity.Key)).ToList();
                if (null == linkedParameters || linkedParameters.Count == 0) { return new List<string>(); }
                var errorParams = linkedParameters.Select(e => e.ShapeId).ToList();

                var newEntityDef = localEnt.GetEntityDefinition();
                var entityParmDefs = _projectProvider.Get().ViewpointResults.EntityDefinitions.Where(e => e.Id == newEntityDef.Id)?.FirstOrDefault()?.GetParameterDefinitions();

                if(null == entityParmDefs || !entityParmDefs.Any())
                {
                    return errorParams;
                }

                foreach (var possibleParam in linkedParameters)
                {
                    
                    var actualParamDefinition = entityParmDefs.Where(pd => pd.Name.Equals(possibleParam.Identity.Name))?.FirstOrDefault();
                    if (null != actualParamDefinition)
                    {
                        var param = localEnt.GetParameter((actualParamDefinition as IEntityParameterDefinition).Id) ?? localEnt.AddParameter((actualParamDefinition as IEntityParameterDefinition).Id);

                        var modifiedProps = new List<string>();
                        var errStr = string.Empty;

                        // Existing source bindings: with the override on, the binding of that kind
                        // is deleted; with it off, a parameter that has a value and a binding gets
                        // a conflict message. The fields below are written in both cases.
                        switch (possibleParam.ShapeId)
                        {
                            case "genesysconstraintparameter":
                                if (param.HasSourceVerificationBinding && UseParameterBindingOverride) { param.SourceVerificationBinding.Delete(); }
                                else if (param.HasValue && !UseParameterBindingOverride && param.HasSourceVerificationBinding) { errStr = Syrerio.Addin.BELBEDOR.Resources.ConnectorPrireVexStrings.BelbedorImport_Error_ParameterBinding_VerificationParams + "  " + Syrerio.Addin.BELBEDOR.Resources.ConnectorPrireVexStrings.BelbedorImport_Error_ParameterBinding_Resolution; }
                                break;
                            case "genesysdesignparameter":
                                if (param.HasSourceDesignBinding && UseParameterBindingOverride) { param.SourceDesignBinding.Delete(); }
                                else if (param.HasValue && !UseParameterBindingOverride && param.HasSourceDesignBinding) { errStr = Syrerio.Addin.BELBEDOR.Resources.ConnectorPrireVexStrings.BelbedorImport_Error_ParameterBinding_DesignParams + "  " + Syrerio.Addin.BELBEDOR.Resources.ConnectorPrireVexStrings.BelbedorImport_Error_ParameterBinding_Resolution; }
                                break;
                            case "genesysrequirementparameter":
                                if (param.HasSourceRequirementBinding && UseParameterBindingOverride) { param.SourceRequirementBinding.Delete(); }
                                else if (param.HasValue && !UseParameterBindingOverride && param.HasSourceRequirementBinding) { errStr = Syrerio.Addin.BELBEDOR.Resources.ConnectorPrireVexStrings.BelbedorImport_Error_ParameterBinding_RequirementParams + " " + Syrerio.Addin.BELBEDOR.Resources.ConnectorPrireVexStrings.BelbedorImport_Error_ParameterBinding_Resolution; }
                                break;
                            default:
                                break;
                        }

                        if (!string.IsNullOrEmpty(errStr))
                            AddImportConflictMessage(
                                string.Format(
                                    errStr,
                                    localEnt.Name, possibleParam.Identity.Name
                                ));

                        foreach (var prop in possibleParam.Properties)
                        {
                            // Keys are parameter field names as written by AddPropertyToParameter;
                            // the viewpoint maps each one to a property name on the parameter
                            // object.
                            var isIncluded = _projectProvider.Get().ViewpointResults.IsEntityParameterFieldIncluded(prop.Key);
                            var name = _projectProvider.Get().ViewpointResults.GetEntityParameterFieldName(prop.Key);

                            if (isIncluded)
                            {
                                try
                                {
                                    var info = param.GetType().GetProperty(name);

                                    if (null == info) {
                                        continue;  //does property exist at all?
                                    }

                                    if (modifiedProps.Contains(name)) { continue; } //was the updating done by a previous attribute?
                                    modifiedProps.Add(name);
                                    
                                    // Every field travels as a string and is parsed by the
                                    // parameter attribute's data type, using the current culture;
                                    // a value that fails to parse leaves the property unchanged.
                                    // Example: "2.5" on a Float parameter sets 2.5f, while "abc"
                                    // sets nothing.
                                    var value = BELBEDOR.Core.Field.Fields.String.FromValue(prop.Value);
                                    if (string.IsNullOrEmpty(value))
                                    {
                                        // An empty value clears the property.
                                        info.SetValue(param, null);
                                    }
                                    else if (typeof(string) == info.PropertyType)
                                    {
                                        info.SetValue(param, value);
                                    }
                                    else
                                    {
                                        switch (param.AttributeDefinition.DataType.DataType)
                                        {
                                            case DataType.Float:
                                                {
                                                    if (Single.TryParse(value, out Single result)) { info.SetValue(param, result); }
                                                    break;
                                                }
                                            case DataType.Integer:
                                                {
                                                    if (Int32.TryParse(value, out Int32 result)) { info.SetValue(param, result); }
                                                    break;
                                                }
                                            case DataType.Date:
                                                {
                                                    Date dateVal = new Date();
                                                    if (Date.TryParse(value, ref dateVal)) { info.SetValue(param, dateVal); }
                                                    break;
                                                }
                                            case DataType.DateTime:
                                                {
                                                    if (DateTime.TryParse(value, out DateTime result)) { info.SetValue(param, result); }
                                                    break;
                                                }
                                            default: info.SetValue(param, value); break;
                                        }
                                    }
                                }
                                catch (Exception e) {
                                    Logger.LogException(e, LogCategory.Plugin);
                                }
                            }
                        }
                        // Removes one occurrence of the shape, so two applied items with the same
                        // shape remove two entries.
                        errorParams.Remove(possibleParam.ShapeId);
                    }
                }
                return errorParams;
            }
                
            /// <summary>
            /// Turns the item's "stakeholder" names into "has stakeholder" relationships from the
            /// requirement to Organization entities, creating and packaging any organization not
            /// found by name. Each organization gets the requirement's key as its GenesysSBEid. The
            /// key is marked used even when some names fail, so it is not reported as unmapped;
            /// without the property or the relation definition nothing happens and the key stays
            /// unused.
            /// </summary>
            private void NonIsoTransform(IEntity localEnt, BELBEDORBaseClass extEnt, HashSet<string> usedProperties)
            {
                var hasStakeholder = _projectProvider.Get().GSProject.Schema.GetRelationDefinition("has stakeholder");
                if (extEnt.Properties.ContainsKey("stakeholder") && null != hasStakeholder)
                {
                    var values = extEnt.Properties["stakeholder"];
                    IFolder orgFolder = null;
                    try
                    {
                        orgFolder = _projectProvider.Get().GSProject.GetFolder(Syrerio.Genesys.Common.EntityDefinitionConstants.Organization);
                    }
                    catch (System.ServiceModel.FaultException fe)
                    {
                        AddImportConflictMessage(
                            string.Format(
                                Syrerio.Addin.BELBEDOR.Resources.ConnectorPrireVexStrings.BelbedorImport_Error_StakeholderTransform_OrganizationUnresolved,
                                localEnt.Name, fe.Message));
                        return;
                    }
                    foreach (var stakeholderStr in BELBEDOR.Core.Field.Fields.StringList.FromValue(values))
                    {
                        var stakehoerEnt = orgFolder.GetEntity(stakeholderStr);
                        if (stakehoerEnt == null)
                        {
                            try
                            {
                                stakehoerEnt = _projectProvider.Get().GSProject.CreateEntity(orgFolder, stakeholderStr);
                                AddSubscription(stakehoerEnt);
                            }
                            catch (System.ServiceModel.FaultException fe)
                            {
                                AddImportConflictMessage(
                                    string.Format(
                                        Syrerio.Addin.BELBEDOR.Resources.ConnectorPrireVexStrings.BelbedorImport_Error_StakeholderTransform_OrganizationNotCreated,
                                        localEnt.Name, stakeholderStr, fe.Message));
                                continue;
                            }
                        }

                        // The relationship is created while the organization is in edit; a failure
                        // is reported and the identifier is still written.
                        stakehoerEnt.BeginEdit();
                        try
                        {
                            _projectProvider.Get().GSProject.CreateRelationship(hasStakeholder, localEnt, stakehoerEnt);
                        }
                        catch (System.ServiceModel.FaultException fe)
                        {
                            AddImportConflictMessage(
                                string.Format(Syrerio.Addin.BELBEDOR.Resources.ConnectorPrireVexStrings.BelbedorImport_Error_StakeholderTransform_RelationshipNotCreated,
                                localEnt.Name, stakehoerEnt.Name, fe.Message));
                        }
                        stakehoerEnt.GetAttribute(Constants.BELBEDORConstants.GenesysSBEid)?.SetValue(extEnt.Identity.Key);
                        stakehoerEnt.EndEdit();
                    }
                    usedProperties.Add("stakeholder");
                }
            }

            /// <summary>
            /// Writes each unconsumed item property to the entity's .NET property named by the
            /// viewpoint, converting by that property's type. A key counts as used as soon as the
            /// viewpoint names a property for it, even when that property is missing or read-only,
            /// in which case only a warning is logged.
            /// </summary>
            private void UpdateProperties(IEntity localEnt, BELBEDORBaseClass extEnt, HashSet<string> usedBelbedorProperties)
            {
                if (!extEnt.Properties.Any())
                {
                    return;
                }
                IEntityDefinition entityDefinition = localEnt.GetEntityDefinition();
                if (null == entityDefinition)
                {
                    AddImportConflictMessage(
                        string.Format(Syrerio.Addin.BELBEDOR.Resources.ConnectorPrireVexStrings.BelbedorImport_Error_UnableToGetEntityDefinition,
                        localEnt.DisplayName, extEnt.Identity.Name));
                    return;
                }
                foreach (var prop in extEnt.Properties)
                {
                    if (!usedBelbedorProperties.Contains(prop.Key))
                    {
                        var propName = _projectProvider.Get().ViewpointResults.GetEntityPropertyName(entityDefinition, prop.Key);

                        if (null != propName)
                        {
                            usedBelbedorProperties.Add(prop.Key);
                            PropertyInfo info = localEnt.GetType().GetProperty(propName);
                            if (null == info || !info.CanWrite)
                            {
                                Logger.LogMessage(string.Format(Syrerio.Addin.BELBEDOR.Resources.ConnectorPrireVexStrings.BelbedorImport_Error_CouldNotWriteGenesysPropertyValue,
                                    localEnt.Name, propName, extEnt.Identity.Name, prop.Key), "DigitalThread", LogLevel.Warn, LogCategory.Plugin);
                            }
                            else if (info.PropertyType == typeof(System.Array))
                            {
                                info.SetValue(localEnt, BELBEDOR.Core.Field.Fields.String.FromValue(prop.Value));
                            }
                            else if (info.PropertyType == typeof(float))
                            {
                                info.SetValue(localEnt, BELBEDOR.Core.Field.Fields.Float.FromValue(prop.Value));
                             }
                            else if (info.PropertyType == typeof(int))
                            {
                                info.SetValue(localEnt, BELBEDOR.Core.Field.Fields.Integer.FromValue(prop.Value));
                            }
                            else if (info.PropertyType == typeof(bool))
                            {
                                info.SetValue(localEnt, BELBEDOR.Core.Field.Fields.Bool.FromValue(prop.Value));
                            }
                            else if (info.PropertyType == typeof(DateTime))
                            {
                                info.SetValue(localEnt, BELBEDOR.Core.Field.Fields.DateTime.FromValue(prop.Value));
                            }
                            else
                            {
                                // Any other type receives the string form; if SetValue throws, the
                                // exception reaches AddEntity's catch and becomes an import
                                // conflict.
                                info.SetValue(localEnt, BELBEDOR.Core.Field.Fields.String.FromValue(prop.Value));
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Writes each unconsumed item property to the attribute the viewpoint maps it to,
            /// converting the BELBEDOR value by its format and then through the attribute's data
            /// type. A successful write marks the key used. A conversion or write failure is
            /// reported and leaves the key unused, so UpdateProperties may still take it and,
            /// failing that, AddEntity reports it as unmapped.
            /// </summary>
            private void UpdateAttributes(IEntity localEnt, BELBEDORBaseClass extEnt, HashSet<string> usedBelbedorProperties)
            {
                if (!extEnt.Properties.Any())
                {
                    return;
                }
                // Read once per entity so the String case can leave an empty converted name
                // untouched.
                var entNameAttDef = localEnt.GetAttribute(Syrerio.Genesys.Common.EntityAttributeDefinitionConstants.Element_name).AttributeDefinition;
                foreach (var prop in extEnt.Properties)
                {
                    if (!usedBelbedorProperties.Contains(prop.Key))
                    {
                        var attDefinition = _projectProvider.Get().ViewpointResults.GetEntityAttributeDefinition(localEnt.GetEntityDefinition(), prop.Key);
                        if (null != attDefinition)
                        {
                            var attr = localEnt.GetAttribute(attDefinition.Id);
                            if (null != attr)
                            {
                                object val = null;
                                bool wasConverted = false;
                                // Formats with no case here leave wasConverted false and are
                                // reported below as not convertible.
                                switch (prop.Value.Format)
                                {
                                    case BELBEDOR.Core.Dto.ValueFormat.Float:
                                        {
                                            wasConverted = attDefinition.DataType.TryConvertValue(BELBEDOR.Core.Field.Fields.Float.FromValue(prop.Value), ref val);
                                            break;
                                        }
                                    case BELBEDOR.Core.Dto.ValueFormat.Integer:
                                        {
                                            wasConverted = attDefinition.DataType.TryConvertValue(BELBEDOR.Core.Field.Fields.Integer.FromValue(prop.Value), ref val);
                                            break;
                                        }
                                    case BELBEDOR.Core.Dto.ValueFormat.Boolean:
                                        {
                                            wasConverted = attDefinition.DataType.TryConvertValue(BELBEDOR.Core.Field.Fields.Bool.FromValue(prop.Value), ref val);
                                            break;
                                        }
                                    case BELBEDOR.Core.Dto.ValueFormat.Timestamp:
                                        {
                                            wasConverted = attDefinition.DataType.TryConvertValue(BELBEDOR.Core.Field.Fields.DateTime.FromValue(prop.Value), ref val);
                                            break;
                                        }
                                    case BELBEDOR.Core.Dto.ValueFormat.String:
                                        {
                                            wasConverted = attDefinition.DataType.TryConvertValue(BELBEDOR.Core.Field.Fields.String.FromValue(prop.Value), ref val);
                                            if (wasConverted)
                                            {
                                                if (String.IsNullOrEmpty(val?.ToString()))
                                                {
                                                    if (entNameAttDef.Id.Equals(attDefinition.Id)) { continue; } // the name SHOULD have no value restrictions!
                                                }
                                            }
                                            break;
                                        }
                                    case BELBEDOR.Core.Dto.ValueFormat.Array:
                                        {
                                            // Array elements are typed by the value's Type tag; a
                                            // failed list read is logged and falls through to the
                                            // not-convertible report. Other tags are read as
                                            // strings, and a failure there propagates to
                                            // AddEntity.
                                            if ("BOOLEAN".Equals(prop.Value.Type))
                                            {
                                                try {
                                                    var boolList = BELBEDOR.Core.Field.Fields.BoolList.FromValue(prop.Value).Cast<object>().ToArray();
                                                    wasConverted = attDefinition.DataType.TryConvertValue(boolList, ref val);
                                                }
                                                catch (Exception fe) {
                                                    Logger.LogException(fe, LogCategory.Plugin);
                                                }
                                            }
                                            else if ("INTEGER".Equals(prop.Value.Type))
                                            {
                                                try
                                                {
                                                    var intList = BELBEDOR.Core.Field.Fields.IntegerList.FromValue(prop.Value).Cast<object>().ToArray();
                                                    wasConverted = attDefinition.DataType.TryConvertValue(intList, ref val);
                                                }
                                                catch (Exception fe)
                                                {
                                                    Logger.LogException(fe, LogCategory.Plugin);
                                                }
                                            }
                                            else if ("FLOAT".Equals(prop.Value.Type))
                                            {
                                                try
                                                {
                                                    var floatList = BELBEDOR.Core.Field.Fields.FloatList.FromValue(prop.Value).Cast<object>().ToArray();
                                                    wasConverted = attDefinition.DataType.TryConvertValue(floatList, ref val);
                                                }
                                                catch (Exception fe)
                                                {
                                                    Logger.LogException(fe, LogCategory.Plugin);
                                                }
                                            }
                                            else
                                            {
                                                var strList = BELBEDOR.Core.Field.Fields.StringList.FromValue(prop.Value).Cast<object>().ToArray();
                                                wasConverted = attDefinition.DataType.TryConvertValue(strList, ref val);
                                            }
                                            break;
                                        }
                                }
                                if (wasConverted)
                                {
                                    try
                                    {
                                        attr.SetValue(val);
                                        usedBelbedorProperties.Add(prop.Key);
                                        continue;
                                    }
                                    catch (Exception se)
                                    {
                                        AddImportConflictMessage(
                                            string.Format(
                                                Syrerio.Addin.BELBEDOR.Resources.ConnectorPrireVexStrings.BelbedorImport_Error_CouldNotUpdateGenesysAttr,
                                                localEnt.DisplayName, attr.DisplayName, extEnt.Identity.Name, prop.Key, se.Message)
                                        );
                                        continue;
                                    }
                                }
                                AddImportConflictMessage(
                                    string.Format(
                                        Syrerio.Addin.BELBEDOR.Resources.ConnectorPrireVexStrings.BelbedorImport_Error_CouldNotConvertBelbedorPropFormatToGenesysAttr,
                                        extEnt.Identity.Name, prop.Key, attDefinition.DataType.DataType, localEnt.DisplayName, attr.DisplayName)
                                );

                            }
                        }
                    }
                }
            }

            private static string GetDatastoreDirectory()
            {
                // The store directory is two levels above the data folder, under Add-Ins\BELBEDOR, and
                // is created if it does not exist.
                var parentDirectory = System.IO.Directory.GetParent(ProgramDataInfo.GetDataFolderPath());
                var documentsDirectory = System.IO.Directory.GetParent(parentDirectory.FullName);

                // Example: a documents directory D gives D\Add-Ins\BELBEDOR.
                var datastorePath = string.Format("{0}\\{1}", documentsDirectory, "Add-Ins\\BELBEDOR");

                if (!System.IO.Directory.Exists(datastorePath))
                         System.IO.Directory.CreateDirectory(datastorePath);

                return datastorePath;
            }
        }
    }
}
