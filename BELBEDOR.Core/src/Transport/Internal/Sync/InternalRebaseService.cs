/*
 * Rebases a channel's local items against the server. Remote items are fetched first, so the merge
 * itself runs on local data. If nothing is fetched, only a response for the ticket is returned.
 * Otherwise a rebaser is built from all local items and the fetched envelope store. The changes it
 * yields for the chosen strategy are applied through the same CRUD path as a refresh.
 */
using BELBEDOR.Core.Mapper;
using BELBEDOR.Core.Rebase;
using BELBEDOR.Core.Rebase.Strategy;
using BELBEDOR.Core.Services;
using BELBEDOR.Core.Transport.Internal.Items;
using BELBEDOR.Core.Transport.Internal.Items.Store.Envelope;
using BELBEDOR.Core.Transport.Internal.Refresh;
using BELBEDOR.Core.Transport.Internal.Refresh.Store;
using System.Linq;
using System.Threading.Tasks;

namespace BELBEDOR.Core.Transport.Internal.Sync
{
    public class InternalRebaseService
    {
        private readonly RefreshServiceAdapter _refreshService;
        private readonly AllItemsProvider _allItemsProvider;
        private readonly RemoteBucketReconcileService _reconcileService;

        public InternalRebaseService(
            RefreshServiceAdapter refreshService,
            AllItemsProvider allItemsProvider,
            RemoteBucketReconcileService reconcileService
        )
        {
            _refreshService = Preconditions.CheckNotNull(refreshService, "Argument can't be null");
            _allItemsProvider = Preconditions.CheckNotNull(allItemsProvider, "Argument can't be null");
            _reconcileService = Preconditions.CheckNotNull(reconcileService, "Argument can't be null");
        }

        public Task<RefreshResponse> Rebase(RebaseStrategyType strategy, RefreshOptions opts)
        {
            // Turns the strategy type into a strategy object with Create, then runs the overload
            // below.
            return Rebase(strategy.Create(), opts);
        }

        public async Task<RefreshResponse> Rebase(RebaseStrategy strategy, RefreshOptions opts)
        {
            var channel = opts.MustGetChannel();
            var (ticket, envelopeStore) = await _refreshService.FetchRemoteItems(opts);
            // A null store means there are no remote items to merge, so the response is built from
            // the channel and ticket alone and local items are never read.
            if (envelopeStore == null)
            {
                return RefreshResponseFactory.Create(opts.MustGetChannel(), ticket);
            }

            // The ticket's tracking id replaces any caller value, so the options given to
            // HandleCrud match the ticket they are sent with.
            opts = opts.WithTrackingId(ticket.TrackingId);

            //
            // In a general sense:
            // After the call to fetchRemoteItems above all remote items are locally available.
            // That makes the next step a local algorithm.
            //
            var allLocal = _allItemsProvider.CreateBucket(channel);
            var rebaser = await _reconcileService.CreateRebaser(channel, allLocal, envelopeStore);

            // Each change from the strategy is wrapped in an envelope on this channel, and the
            // item's correlation id is copied onto it. Select is lazy, so the changes are only
            // computed as HandleCrud enumerates them.
            return await _refreshService.HandleCrud(
                ticket,
                opts,
                rebaser.AllChanges(strategy).Select(item => new ItemEnvelope
                {
                    Channel = channel,
                    Item = item,
                    CorrelationId = item.CorrelationId,
                })
            );
        }
    }
}
