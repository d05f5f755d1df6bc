/*
 * Turns a commit id into applied local changes. It waits for and fetches remote item envelopes,
 * and stops early with a ticket-only response when the ticket reports nothing new. Otherwise it
 * selects the changes, stores them as envelopes and hands them to the native items updater.
 * Selection either takes every fetched envelope or diffs them against local items through a
 * rebaser that accepts remote values. After the updater runs, the options' AfterRefreshHook
 * receives the ticket, and the response carries the updater's locator-to-correlation-id function.
 */
using NLog;
using BELBEDOR.Core.Locator;
using BELBEDOR.Core.Mapper;
using BELBEDOR.Core.Rebase.Strategy;
using BELBEDOR.Core.Transport.Internal.Items;
using BELBEDOR.Core.Transport.Internal.Items.Store.Envelope;
using BELBEDOR.Core.Transport.Internal.Refresh.Store;
using BELBEDOR.Core.Transport.Internal.Sync;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace BELBEDOR.Core.Transport.Internal.Refresh
{
    using Logger = NLog.Logger;

    public class RefreshResponseFactory
    {
        /// <summary>
        /// Builds the response for the no-changes branch. An Empty status blanks the ticket's
        /// commit id; any other status, for example Current, gets the commit id the caller
        /// refreshed from, so the response reports the id the caller already had.
        /// </summary>
        public static RefreshResponse CreateForEmptyOrCurrentTicket(
            Channel channel,
            Ticket ticket,
            string commitId)
        {
            bool applyCommitId = ticket.Status != Operation.Status.Empty;
            return new RefreshResponse(channel)
            {
                Ticket = ticket with
                {
                    CommitId = applyCommitId ? commitId : "",
                }
            };
        }

        /// <summary>
        /// Wraps a ticket unchanged; HandleFailedTicket uses it for an upgrade rejection, which
        /// ends without applying changes.
        /// </summary>
        public static RefreshResponse Create(Channel channel, Ticket ticket)
        {
            return new RefreshResponse(channel)
            {
                Ticket = ticket
            };
        }

    }

    public class InternalRefreshService
    {
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();

        private readonly NativeItemsUpdaterWrapper _nativeItemsUpdater;
        private readonly AllItemsProvider _allItemsProvider;
        private readonly GatewayRefreshService _gatewayRefreshService;
        /// <summary>
        /// Builds and fills the envelope store that the native updater reads from.
        /// </summary>
        private readonly ItemEnvelopesFactory _envelopeStoreFactory;
        private readonly RemoteBucketReconcileService _reconcileService;

        internal InternalRefreshService(
            NativeItemsUpdaterWrapper nativeItemsUpdater,
            GatewayRefreshService gatewayRefreshService,
            ItemEnvelopesFactory envelopeStoreFactory,
            AllItemsProvider allItemsProvider,
            RemoteBucketReconcileService reconcileService)
        {
            _nativeItemsUpdater = Preconditions.CheckNotNull(nativeItemsUpdater);
            _gatewayRefreshService = Preconditions.CheckNotNull(gatewayRefreshService);
            _envelopeStoreFactory = Preconditions.CheckNotNull(envelopeStoreFactory);
            _allItemsProvider = Preconditions.CheckNotNull(allItemsProvider);
            _reconcileService = Preconditions.CheckNotNull(reconcileService);
        }

        /// <summary>
        /// Neither saves the commit id nor reports readiness; RefreshServiceAdapter wraps this call
        /// in CallAndReport to do both.
        /// </summary>
        public Task<RefreshResponse> Refresh(string commitId, RefreshOptions? opts)
        {
            return InternalRefresh(commitId, opts ?? RefreshOptions.Default);
        }

        /// <summary>
        /// Only waits and fetches: nothing is stored or applied, so chosen envelopes can later go
        /// through the public HandleCrud.
        /// </summary>
        public Task<RemoteItems> FetchRemoteItems(string commitId, RefreshOptions opts)
        {
            return _gatewayRefreshService.WaitAndFetchItemEnvelopes(commitId, opts);
        }

        /// <summary>
        /// Applies envelopes the caller already holds and skips GetAllChanges, so no local diff is
        /// made even when DoDiffWithLocalItems is set; SkipUpdates still makes it apply nothing.
        /// </summary>
        public Task<RefreshResponse> HandleCrud(
            Ticket ticket,
            RefreshOptions opts,
            IEnumerable<ItemEnvelope> envelopes)
        {
            //handle crud
            var correlator = HandleCrud(opts, envelopes);
            // The hook runs only after the native updater has returned, and it also runs when
            // updates were skipped.
            opts.AfterRefreshHook(ticket);
            var response = new RefreshResponse(opts.MustGetChannel())
            {
                Ticket = ticket,
                LocatorToCorrelationId = correlator
            };
            return Task.FromResult(response);
        }

        private async Task<RefreshResponse> InternalRefresh(string commitId, RefreshOptions opts)
        {
            var remoteItems = await _gatewayRefreshService.WaitAndFetchItemEnvelopes(commitId, opts);

            //special case, no updates
            if (remoteItems.Ticket.Status.IsEmptyOrCurrent())
            {
                // On this path no envelopes are stored, the updater is not called and the hook
                // does not run.
                return RefreshResponseFactory.CreateForEmptyOrCurrentTicket(opts.MustGetChannel(), remoteItems.Ticket, commitId);
            }

            return await HandleCrud(remoteItems, opts);
        }

        private async Task<RefreshResponse> HandleCrud(
            RemoteItems remoteItems,
            RefreshOptions opts)
        {
            // The fetched store may come back whole, as a rebased diff, or be replaced by an empty
            // list.
            var items = await GetAllChanges(opts, remoteItems.Store);

            //handle crud
            var correlator = HandleCrud(opts, items);
            opts.AfterRefreshHook(remoteItems.Ticket);
            return new RefreshResponse(opts.MustGetChannel())
            {
                Ticket = remoteItems.Ticket,
                LocatorToCorrelationId = correlator
            };
        }

        private async Task<IEnumerable<ItemEnvelope>> GetAllChanges(
            RefreshOptions opts,
            EnvelopeStore store)
        {
            // SkipUpdates is checked here and again in the private HandleCrud, so skipping gives
            // both no changes and a correlator that returns null.
            if (opts.SkipUpdates)
            {
                logger.Debug("skipping updates as requested");
                return new List<ItemEnvelope>();
            }

            if (!opts.DoDiffWithLocalItems)
            {
                logger.Debug("refresh: doDiffWithLocalItems=false, fetching all items");
                return store.FetchAll();
            }

            logger.Debug("refresh: doDiffWithLocalItems=true, comparing items");
            var channel = opts.MustGetChannel();
            var localItemsBucket = _allItemsProvider.CreateBucket(channel);

            // The rebaser compares the local bucket built for the channel against the fetched
            // store, so only the differing items become envelopes.
            var rebaser =
                await _reconcileService.CreateRebaserForLocalDiff(
                    channel,
                    localItemsBucket,
                    store);

            //rebase to get changes
            //use accept theirs strategy for rebase so that values from remote override possible local values but Rebase state is not dirty
            return rebaser.AllChangesAsEnvelopes(channel, new AcceptTheirsStrategy());
        }

        /// <summary>
        /// Stores the envelopes and runs the native updater over that store, returning the
        /// updater's locator-to-correlation-id function.
        /// </summary>
        private Func<ItemLocator, string> HandleCrud(
            RefreshOptions opts,
            IEnumerable<ItemEnvelope> items)
        {
            if (opts.SkipUpdates)
            {
                // Nothing was stored, so every locator maps to null.
                return _ => null;
            }
            var envelopeStore = _envelopeStoreFactory.CreateAndInsert(opts, items);
            logger.Debug("handling CRUD");
            // The finally block only logs completion, so an updater exception still propagates
            // after the done line is written.
            try
            {
                return _nativeItemsUpdater.Handle(opts, envelopeStore);
            }
            finally
            {
                logger.Debug("handling CRUD done");
            }
        }

    }
}
