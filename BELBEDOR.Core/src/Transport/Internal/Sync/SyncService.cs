/*
 * Runs a refresh or rebase step through a callback and then publishes, using the commit id and
 * locator mapping that step produced, unless its response reports failure. SyncOptions first
 * normalizes both option sets, so that refresh and publish share one channel, one tracking id and
 * one intent.
 */
using System.Threading.Tasks;
using BELBEDOR.Core.Commit;
using BELBEDOR.Core.Extensions;
using BELBEDOR.Core.Transport.Internal.Publish;
using BELBEDOR.Core.Types;

namespace BELBEDOR.Core.Transport.Internal.Sync
{
    public class SyncService
    {
        private readonly CurrentChannel _currentChannel;
        private readonly IPublishService _publishService;
        private readonly ICommitStore _commitStore;

        public SyncService(CurrentChannel currentChannel, IPublishService publishService, ICommitStore commitStore)
        {
            _currentChannel = Preconditions.CheckNotNull(currentChannel);
            _publishService = Preconditions.CheckNotNull(publishService);
            _commitStore = Preconditions.CheckNotNull(commitStore);
        }

        public async Task<Ticket> Synchronize(RefreshOptions refreshOptions, PublishOptions publishOptions,
            System.Func<RefreshOptions, Task<RefreshResponse>> callback)
        {
            var syncOptions = new SyncOptions(_currentChannel, refreshOptions, publishOptions);
            var response = await callback(syncOptions.RefreshOptions);
            // On failure nothing is published, and the refresh ticket is returned as the result.
            if (response.IsFailed())
                return response.Ticket;
            // The stored commit id for the responding channel, or an empty string, is used only as
            // the fallback when the response carries no commit id.
            var commitId = await _commitStore.Get(response.Channel.Name) ?? "";
            return await _publishService.Publish(response.GetCommitIdOrDefault(commitId), syncOptions.GetPublishOptions(response));
        }

        public async Task<Ticket> Synchronize(string commitId, RefreshOptions refreshOptions,
            PublishOptions publishOptions,
            System.Func<string, RefreshOptions, Task<RefreshResponse>> callback)
        {
            var syncOptions = new SyncOptions(_currentChannel, refreshOptions, publishOptions);
            var response = await callback(commitId, syncOptions.RefreshOptions);
            if (response.IsFailed())
                return response.Ticket;
            // In this overload the caller's commit id, not the commit store, is the fallback.
            return await _publishService.Publish(response.GetCommitIdOrDefault(commitId),
                syncOptions.GetPublishOptions(response));
        }
    }

    internal class SyncOptions
    {
        private readonly PublishOptions _publishOptions;
        public RefreshOptions RefreshOptions { get; }

        public SyncOptions(CurrentChannel currentChannel, RefreshOptions refreshOptions,
            PublishOptions publishOptions)
        {
            refreshOptions ??= RefreshOptions.Default;
            publishOptions ??= PublishOptions.Default;
            // The refresh tracking id takes precedence; the publish tracking id is used only when
            // the refresh one is empty.
            var trackingId = MoreObjects.FirstNonEmptyOrDefault(refreshOptions.TrackingId, publishOptions.TrackingId);
            // Both option sets get the FULL_SYNC intent, unless WithIntentIfNotUpgrade leaves an
            // upgrade intent in place.
            refreshOptions = refreshOptions.WithTrackingId(trackingId).WithIntentIfNotUpgrade(Intent.FULL_SYNC);
            publishOptions = publishOptions.WithTrackingId(trackingId).WithIntentIfNotUpgrade(Intent.FULL_SYNC);
            // The channel is taken from the refresh options first, then the publish options, then
            // the currently attached channel. If none of these has one, CheckNotNull fails with
            // this message.
            var channel = Preconditions.CheckNotNull(
                refreshOptions.Channel ?? publishOptions.Channel ?? currentChannel.Get(),
                "Need to attach first or provide channel via publish/refresh options");

            RefreshOptions = refreshOptions.WithChannel(channel);
            _publishOptions = publishOptions.WithChannel(channel);
        }

        public PublishOptions GetPublishOptions(RefreshResponse refreshResponse)
        {
            // The tracking id from the response's ticket replaces the one agreed earlier, and the
            // response's locator-to-correlation map goes along with the publish.
            return _publishOptions with
            {
                LocatorToCorrelationId = refreshResponse.LocatorToCorrelationId,
                TrackingId = refreshResponse.Ticket.TrackingId
            };
        }
    }
}
