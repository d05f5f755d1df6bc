/*
 * Runs an upgrade for a commit on a channel. A handshake with upgrade intent comes first, and a
 * failed ticket is returned at once. Both the refresh and publish options are then stamped with
 * the channel, the ticket's tracking id and the UPGRADE intent. A partial upgrade does one
 * refresh. A full upgrade runs SyncService, which combines publishing with refreshing. In both
 * cases the refresh goes through an UpgradeAsRefreshService, which passes changed subscriptions to
 * the caller's handler.
 */
using BELBEDOR.Core.Commit;
using BELBEDOR.Core.Extensions;
using BELBEDOR.Core.Services;
using BELBEDOR.Core.Transport.Internal.Refresh;
using BELBEDOR.Core.Transport.Internal.Sync;
using BELBEDOR.Core.Transport.Upgrade;
using BELBEDOR.Core.Types;
using System.Threading.Tasks;

namespace BELBEDOR.Core.Transport.Internal.Upgrade
{
    public class InternalWoburnUpgradeService : IWoburnUpgradeService
    {
        private readonly IHandshakeService _handshakeService;
        private readonly InternalRefreshService _refreshService;
        private readonly GatewayRefreshService _gatewayRefreshService;
        private readonly IPublishService _publishService;
        private readonly ICommitStore _commitStore;
        private readonly InternalReadinessService _readinessService;


        internal InternalWoburnUpgradeService(
            InternalRefreshService refreshService,
            IPublishService publishService,
            IHandshakeService handshakeService,
            ICommitStore commitStore,
            GatewayRefreshService gatewayRefreshService,
            InternalReadinessService readinessService)
        {
            _refreshService = Preconditions.CheckNotNull(refreshService, "Argument can't be null");
            _publishService = Preconditions.CheckNotNull(publishService, "Argument can't be null");
            _handshakeService = Preconditions.CheckNotNull(handshakeService, "Argument can't be null");
            _commitStore = Preconditions.CheckNotNull(commitStore, "Argument can't be null");
            _gatewayRefreshService = Preconditions.CheckNotNull(gatewayRefreshService, "Argument can't be null");
            _readinessService = Preconditions.CheckNotNull(readinessService, "Argument can't be null");
        }

        public async Task<Ticket> Upgrade(
            string commitId,
            Channel channel,
            UpgradeSubscriptions handler,
            RefreshOptions? opts = null,
            PublishOptions? pubOpts = null)
        {
            opts ??= RefreshOptions.Default;
            pubOpts ??= PublishOptions.Default;
            // The tracking id comes from the refresh options if set, else from the publish
            // options, else the empty string. For example, null and "t1" give "t1".
            var ticket = await doHandshake(commitId, opts.TrackingId ?? pubOpts.TrackingId ?? "", channel, opts);
            if (ticket.Status.IsFailed())
            {
                return ticket;
            }

            // This must be read before decorateOpts, because decorateOpts overwrites Intent with
            // UPGRADE on both option sets and would erase the partial marker.
            var isPartial =
                Intent.PARTIAL_UPGRADE.Equals(opts.Intent) || Intent.PARTIAL_UPGRADE.Equals(pubOpts.Intent);

            opts = decorateOpts(channel, ticket.TrackingId, opts);
            pubOpts = decorateOpts(channel, ticket.TrackingId, pubOpts);

            // A new refresh service is built for each call so that it carries this call's handler.
            var refreshService = new UpgradeAsRefreshService(
                handler,
                _refreshService,
                _commitStore,
                _gatewayRefreshService,
                _readinessService);

            if (isPartial)
            {
                // The partial path does a single refresh and then stops. If the response has no
                // commit id, the input commitId is kept. For example, if "c1" is passed and
                // nothing new comes back, the returned ticket copy still has CommitId "c1".
                var response = await refreshService.Refresh(commitId, opts);
                var newCommit = response.GetCommitIdOrDefault(commitId);
                return ticket with { CommitId = newCommit };
            }

            // On the full path, SyncService is given a callback, so every refresh it performs goes
            // through the upgrade refresh service instead of the plain one.
            var syncService = new SyncService(new CurrentChannel(), _publishService, _commitStore);

            return await syncService.Synchronize(
                commitId,
                opts,
                pubOpts,
                (c, o) => refreshService.Refresh(c, o)
            );
        }

        private Task<Ticket> doHandshake(string commitId, string trackingId, Channel channel, RefreshOptions opts)
        {
            // The intent header is set to upgrade only when the caller has not already supplied
            // one. The handshake subject is always Refresh, even for an upgrade.
            return _handshakeService.Handshake(new HandshakeOptions
            {
                Channel = channel,
                CommitId = commitId,
                Timeout = opts.Timeout,
                Headers = opts.Headers.SetItemIfNotPresent("intent", Intent.UPGRADE.ToEnumMemberAttrValue()),
                TrackingId = trackingId,
                Subject = HandshakeOptions.SubjectType.Refresh
            });
        }

        private static PublishOptions decorateOpts(Channel channel, string trackingId, PublishOptions pubOpts)
        {
            // A null channel throws here, which is after the handshake has already been done.
            return pubOpts with { Intent = Intent.UPGRADE, Channel = Preconditions.CheckNotNull(channel, "Argument can't be null"), TrackingId = trackingId };
        }

        private static RefreshOptions decorateOpts(Channel channel, string trackingId, RefreshOptions opts)
        {
            // This is the same stamping as the publish overload. The with-expression copies the
            // record, so the caller's options object is left unchanged.
            return opts with { Intent = Intent.UPGRADE, Channel = Preconditions.CheckNotNull(channel, "Argument can't be null"), TrackingId = trackingId };
        }
    }
}
