/*
 * Entry points for synchronizing a channel. Each call runs either a refresh or a rebase through
 * SyncService, which publishes afterwards unless that step reports failure. Whether rebasing is
 * allowed depends on the store and is decided once, at construction.
 */
using System.Threading.Tasks;
using BELBEDOR.Core.Rebase;
using BELBEDOR.Core.Rebase.Strategy;
using BELBEDOR.Core.Transport.Internal.Refresh;
using BELBEDOR.Core.Transport.Internal.Refresh.Store;
using BELBEDOR.Core.Exceptions;
using BELBEDOR.Persistence.KV;

namespace BELBEDOR.Core.Transport.Internal.Sync
{
    public class InternalSynchronizeService : ISynchronizeService
    {
        private readonly SyncService _syncService;
        private readonly InternalRebaseService _rebaseService;
        private readonly IRefreshService _refreshService;
        private readonly bool _hasStore;
        
        public InternalSynchronizeService(SyncService syncService,
            IRefreshService refreshService,
            InternalRebaseService rebaseService,
            Store store)
        {
            // Only the store's type is kept, not the store itself; a NoopStore disables both
            // Rebase overloads.
            _hasStore = !(store is NoopStore);
            
            _syncService = Preconditions.CheckNotNull(syncService);
            _rebaseService = Preconditions.CheckNotNull(rebaseService);
            _refreshService = Preconditions.CheckNotNull(refreshService);
        }

        public Task<Ticket> Rebase(RebaseStrategyType strategy, RefreshOptions opts = null,
            PublishOptions pubOpts = null)
        {
            // Checked here as well as in the overload this calls, so that strategy.Create() never
            // runs when there is no store.
            if (!_hasStore)
            {
                throw new NoStoreProvidedException("SynchronizeService - cant rebase");
            }
            return Rebase(strategy.Create(), opts, pubOpts);
        }

        public Task<Ticket> Rebase(RebaseStrategy strategy, RefreshOptions opts = null, PublishOptions pubOpts = null)
        {
            if (!_hasStore)
            {
                throw new NoStoreProvidedException("SynchronizeService - cant rebase");
            }
            // Null options fall back to the shared defaults before they are handed on.
            var options = opts ?? RefreshOptions.Default;
            var publishOptions = pubOpts ?? PublishOptions.Default;
            // The callback receives the options as SyncService adjusts them (channel, tracking id
            // and intent), not the ones passed into this method.
            return _syncService.Synchronize(options, publishOptions,
                o => _rebaseService.Rebase(strategy, o));
        }

        public Task<Ticket> Synchronize(RefreshOptions opts = null, PublishOptions pubOpts = null,
            IRefreshStrategy strategy = null)
        {
            var options = opts ?? RefreshOptions.Default;
            var publishOptions = pubOpts ?? PublishOptions.Default;
            return _syncService.Synchronize(options, publishOptions,
                o => _refreshService.Refresh(o, strategy));
        }

        public Task<Ticket> Synchronize(string commitId = null, RefreshOptions opts = null,
            PublishOptions pubOpts = null,
            IRefreshStrategy strategy = null)
        {
            var options = opts ?? RefreshOptions.Default;
            var publishOptions = pubOpts ?? PublishOptions.Default;
            // A null commit id is passed on as an empty string. The refresh strategy, which may be
            // null, is captured inside the callback.
            return _syncService.Synchronize(commitId ?? "", options, publishOptions,
                (c, o) => _refreshService.Refresh(c, o, strategy));
        }
    }
}
