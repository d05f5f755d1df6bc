/*
 * Runs the adapter's refresh and then saves the current local items as a new base committed under
 * the returned commit id. It also runs rebases for a connected channel and applies the reconcile
 * side effects afterwards. Whether a real key-value store exists is decided once, from the store's
 * type, and that flag gates both the rebases and the snapshot.
 */
using System;
using System.Threading.Tasks;
using NLog;
using BELBEDOR.Core.Dto;
using BELBEDOR.Core.Dto.Hashing;
using BELBEDOR.Core.Dto.Serializer;
using BELBEDOR.Core.Exceptions;
using BELBEDOR.Core.Locator;
using BELBEDOR.Core.Rebase.Strategy;
using BELBEDOR.Core.Services;
using BELBEDOR.Core.Transport.Internal.Items;
using BELBEDOR.Core.Transport.Internal.Items.Store.Envelope;
using BELBEDOR.Core.Transport.Internal.Items.Store.Item;
using BELBEDOR.Core.Transport.Internal.Sync;
using BELBEDOR.Persistence;
using BELBEDOR.Persistence.KV;
using RebaseStrategyType = BELBEDOR.Core.Rebase.RebaseStrategyType;

namespace BELBEDOR.Core.Transport.Internal.Refresh
{
    using Logger = NLog.Logger;

    public class RefreshServiceImpl : IRefreshService
    {
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();

        private readonly RefreshServiceAdapter _refreshServiceAdapter;
        private readonly InternalRebaseService _rebaseService;
        private readonly InternalConnectService _connectService;
        private readonly RemoteBucketReconcileService _reconcileService;
        private readonly WriteOnlyItemStoreFactory _itemStoreFactory;
        private readonly AllItemsProvider _allItemsProvider;
        /// <summary>
        /// False when the given store is a NoopStore; set once in the constructor.
        /// </summary>
        private readonly bool _hasStore;

        public RefreshServiceImpl(
            RefreshServiceAdapter refreshServiceAdapter,
            InternalRebaseService rebaseService,
            InternalConnectService connectService,
            RemoteBucketReconcileService reconcileService,
            WriteOnlyItemStoreFactory itemStoreFactory,
            AllItemsProvider allItemsProvider,
            BELBEDOR.Persistence.KV.Store store)
        {
            _hasStore = store is not NoopStore;
            _refreshServiceAdapter = refreshServiceAdapter;
            _rebaseService = rebaseService;
            _connectService = connectService;
            _reconcileService = reconcileService;
            _itemStoreFactory = itemStoreFactory;
            _allItemsProvider = allItemsProvider;
        }

        /// <summary>
        /// A null commit id reaches the adapter, which refreshes from ""; unlike the other
        /// overload, this one never reads the stored commit id.
        /// </summary>
        public async Task<RefreshResponse> Refresh(
            string? commitId = null,
            RefreshOptions? opts = null,
            IRefreshStrategy? strategy = null)
        {
            var response = await _refreshServiceAdapter.Refresh(commitId, opts, strategy);
            PopulateNewBase(response);
            return response;
        }

        /// <summary>
        /// Refreshes from the commit id stored for the connected channel.
        /// </summary>
        public async Task<RefreshResponse> Refresh(
            RefreshOptions? opts = null,
            IRefreshStrategy? strategy = null)
        {
            var response = await _refreshServiceAdapter.Refresh(opts, strategy);
            PopulateNewBase(response);
            return response;
        }

        /// <summary>
        /// Builds the strategy from its type and delegates; the store check runs before the
        /// strategy is created.
        /// </summary>
        public Task<RefreshResponse> Rebase(RebaseStrategyType strategy, RefreshOptions? opts = null)
        {
            if (!_hasStore)
            {
                throw new NoStoreProvidedException("RefreshService - cant rebase");
            }
            return Rebase(strategy.Create(), opts);
        }

        public async Task<RefreshResponse> Rebase(RebaseStrategy strategy, RefreshOptions? opts = null)
        {
            if (!_hasStore)
            {
                throw new NoStoreProvidedException("RefreshService - cant rebase");
            }
            opts ??= RefreshOptions.Default;
            var channel = _connectService.MustConnect(opts.Channel);
            logger.Debug("rebase: for channel={}", channel.Name);

            // Side effects are applied only after the rebase completes, and not when it throws.
            var response = await _rebaseService.Rebase(strategy, opts.WithChannel(channel));
            await _reconcileService.ApplySideEffects(channel);
            return response;
        }

        /// <summary>
        /// Saves every cached local item into a fresh write-only store and commits them under the
        /// response's commit id. This is skipped when there is no store, when the response failed,
        /// or when the commit id is empty, as with an Empty ticket, whose commit id the refresh
        /// blanks.
        /// </summary>
        private void PopulateNewBase(RefreshResponse response)
        {
            if (!_hasStore)
            {
                return;
            }
            if (response.IsFailed())
            {
                return;
            }
            var commitId = response.GetCommitIdOrDefault("");
            if (string.IsNullOrEmpty(commitId))
            {
                return;
            }

            var store = _itemStoreFactory.Create(response.Channel);
            foreach (var item in _allItemsProvider.CreateCached(response.Channel).GetAllItems())
            {
                store.Save(item);
            }
            // Commit runs only after all items are saved, so one commit id covers the full set.
            store.Commit(commitId);
        }
    }
}
