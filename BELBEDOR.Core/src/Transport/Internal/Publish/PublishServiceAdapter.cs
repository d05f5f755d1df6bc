/*
 * Runs a publish for a connected channel. A handshake decides whether to send all items, hand off
 * to the strategy, retry after a delay, or return the handshake ticket as it is. Both Publish
 * overloads connect the channel and pick a commit id, either the stored one or the given one. They
 * then call InternalPublish, using a no-op strategy when none is given, and save any non-empty
 * commit id from the returned ticket. A full publish first runs the readiness check, then rebuilds
 * the channel's item cache and streams every item through PublishItemsService.
 */
using BELBEDOR.Core.Commit;
using BELBEDOR.Core.Domain.Audit;
using BELBEDOR.Core.Exceptions;
using BELBEDOR.Core.Services;
using BELBEDOR.Core.Transport.Internal.Items;
using BELBEDOR.Core.Types;
using System;
using System.Threading.Tasks;
using static BELBEDOR.Core.Types.Hint;

namespace BELBEDOR.Core.Transport.Internal.Publish
{
    public class PublishServiceAdapter : IPublishService
    {
        private static readonly NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();
        private static readonly IPublishStrategy NOOP_PUBLISH_STRATEGY = new NoopPublishStrategy();

        private readonly InternalConnectService _connectService;
        private readonly IHandshakeService _handshakeService;
        private readonly PublishItemsService _publishItemsService;
        private readonly ICommitStore _commitStore;
        private readonly AllItemsProvider _allItemsProvider;
        private readonly InternalReadinessService _readinessService;

        internal PublishServiceAdapter(
            InternalConnectService connectService,
            IHandshakeService handshakeService,
            PublishItemsService publishItemsService,
            ICommitStore commitStore,
            AllItemsProvider allItemsProvider,
            InternalReadinessService readinessService)
        {
            _connectService = Preconditions.CheckNotNull(connectService, "Argument can't be null");
            _handshakeService = Preconditions.CheckNotNull(handshakeService, "Argument can't be null");
            _publishItemsService = Preconditions.CheckNotNull(publishItemsService, "Argument can't be null");
            _commitStore = Preconditions.CheckNotNull(commitStore, "Argument can't be null");
            _allItemsProvider = Preconditions.CheckNotNull(allItemsProvider, "Argument can't be null");
            _readinessService = Preconditions.CheckNotNull(readinessService, "Argument can't be null");
        }

        public async Task<Ticket> Publish(PublishOptions opts = null, IPublishStrategy strategy = null)
        {
            if (opts == null) opts = PublishOptions.Default;

            Channel channel = _connectService.MustConnect(opts.Channel);
            var commitId = await _commitStore.Get(channel.Name);

            logger.Debug("publish: using stored commitId={} for channel={}", commitId, channel.Name);
            // When no commit id is stored, the handshake receives an empty string instead of null.
            Ticket ticket = await InternalPublish(commitId ?? "", opts.WithChannel(channel), strategy ?? NOOP_PUBLISH_STRATEGY);

            return await StoreCommitId(ticket);
        }

        public async Task<Ticket> Publish(string commitId, PublishOptions opts, IPublishStrategy strategy)
        {
            if (opts == null) opts = PublishOptions.Default;

            Channel channel = _connectService.MustConnect(opts.Channel);

            logger.Debug("publish: using provided commitId={} for channel={}", commitId, channel.Name);
            Ticket ticket = await InternalPublish(commitId ?? "", opts.WithChannel(channel), strategy ?? NOOP_PUBLISH_STRATEGY);

            return await StoreCommitId(ticket);
        }

        private async Task<Ticket> InternalPublish(string commitId, PublishOptions opts, IPublishStrategy strategy)
        {
            Channel channel = Preconditions.CheckNotNull(opts.Channel, "Argument can't be null");

            logger.Debug("calling handshake with channel={} commitId={}", channel.Name, commitId);
            // The handshake options carry the commit id, timeout, headers and tracking id taken
            // from the options.
            Ticket handshakeTicket = await _handshakeService.Handshake(CreateHandshakeOptions(commitId, opts, channel));
            Operation.Status status = handshakeTicket.Status;

            logger.Debug("handshake.status={}", status);
            logger.Debug("handshake={}", handshakeTicket);

            // The handshake's tracking id replaces the one in the options. The readiness check, a
            // retry's handshake and the publish headers all use it.
            opts = opts.WithTrackingId(handshakeTicket.TrackingId);

            if (status.IsFailed())
            {
                logger.Debug("handling failed ticket for channel={}", channel.Name);
                return await HandleFailedTicket(commitId, opts, strategy, handshakeTicket);
            }

            // Only these three statuses lead to a full publish. Any other status that is not
            // failed ends in UnexpectedStatusException.
            if (status == Operation.Status.Unknown || status == Operation.Status.Initiated || status == Operation.Status.Forwarded)
            {
                await CheckReadiness(handshakeTicket, opts);

                // Creating the cached items empties the channel's cache bucket before the publish
                // reads from it.
                Items.Items allItems = _allItemsProvider.CreateCached(channel);

                logger.Debug("will do full publish");

                return await DoFullPublish(commitId, opts, allItems);
            }

            logger.Error("unexpected status={}", status);
            throw new UnexpectedStatusException(status);
        }

        private Task CheckReadiness(Ticket ticket, PublishOptions opts)
        {
            // The readiness check is skipped, returning a completed task, when the handshake gave
            // no tracking id or the intent is sync.
            if (string.IsNullOrEmpty(ticket.TrackingId)) return Task.CompletedTask;
            if (opts.Intent.IsSync()) return Task.CompletedTask;

            var optsReadiness = new ReadinessOptions
            {
                Channel = Preconditions.CheckNotNull(opts.Channel, "Argument can't be null"),
                Intent = opts.Intent,
                Operation = AuditOperation.PUBLISH,
                TrackingId = opts.TrackingId ?? ""
            };

            return _readinessService.CheckAndReportReadiness(optsReadiness, AdapterLifecycle.BEFORE_PUBLISH);
        }

        private async Task<Ticket> DoFullPublish(string commitId, PublishOptions opts, Items.Items cachedItems)
        {
            // The publish is set to non-delta through AsDeltaPublish(false) and reads the cached
            // items' sized enumerable.
            return await _publishItemsService.Publish(commitId, opts.AsDeltaPublish(false), cachedItems.GetAllItems());
        }

        private static HandshakeOptions CreateHandshakeOptions(string commitId, PublishOptions opts, Channel channel)
        {
            return new HandshakeOptions
            {
                Channel = channel,
                CommitId = commitId,
                Timeout = opts.Timeout,
                Headers = opts.Headers,
                TrackingId = opts.TrackingId ?? "",
                Subject = HandshakeOptions.SubjectType.Publish
            };
        }

        private async Task<Ticket> HandleFailedTicket(string commitId, PublishOptions opts, IPublishStrategy strategy, Ticket handshakeTicket)
        {
            // The checks run in order and the first match wins: upgrade rejection, reset hints,
            // full sync hints, then the retry rules. A ticket with both reset and full hints takes
            // the reset path.
            if (handshakeTicket.StatusCodeIs(Operation.StatusCode.RejectDoUpgrade))
            {
                logger.Debug("publish: rejected, need to do upgrade");
                return handshakeTicket;
            }

            if (handshakeTicket.GetHintValue<bool>(DO_RESET_REFRESH) || handshakeTicket.GetHintValue<bool>(DO_RESET_SYNC))
            {
                logger.Debug("publish: need to do reset sync");
                return strategy.DoResetSync(handshakeTicket, opts);
            }

            if (handshakeTicket.GetHintValue<bool>(DO_FULL_REFRESH) || handshakeTicket.GetHintValue<bool>(DO_FULL_SYNC))
            {
                logger.Debug("publish: need to do full sync");
                return strategy.DoFullSync(handshakeTicket, opts, commitId);
            }

            var retryAfter = handshakeTicket.GetHintValue<RetryAfter>(DO_RETRY_AFTER);
            // NONE and NEVER are compared by reference, so only those shared instances stop the
            // retry here.
            if (ReferenceEquals(retryAfter, RetryAfter.NONE) || ReferenceEquals(retryAfter, RetryAfter.NEVER))
            {
                logger.Debug("publish: operation cannot be retried");
                return handshakeTicket;
            }

            if (!strategy.ShouldRetry(handshakeTicket))
            {
                return handshakeTicket;
            }

            // Example: a strategy whose MaxAttempts() is 1 or 0 returns the failed ticket without
            // waiting; only values above 1 lead to a retry.
            if (!(strategy.MaxAttempts() > 1))
            {
                logger.Debug("publish: max attempts exceeded");
                return handshakeTicket;
            }

            // UNSURE takes the strategy's default delay. Any other RetryAfter gives its own value,
            // which is cast to int for Task.Delay.
            long delayMillis = ReferenceEquals(retryAfter, RetryAfter.UNSURE) ? strategy.GetDefaultRetryInMilliseconds() : retryAfter.GetValue();
            logger.Debug("publish: retrying in {} ms", delayMillis);
            await Task.Delay((int)delayMillis);

            logger.Debug("publish: retrying");
            // The retry repeats the whole handshake with the same commit id and options. It passes
            // the strategy through DecrementAttempts, so the MaxAttempts check above runs again on
            // the returned strategy.
            return await InternalPublish(commitId, opts, AttemptsDecoratorPublishStrategy.DecrementAttempts(strategy));
        }

        private async Task<Ticket> StoreCommitId(Ticket ticket)
        {
            String commitId = ticket.CommitId;
            // A null or empty commit id on the ticket leaves the stored value as it was; the
            // ticket is returned either way.
            if (!String.IsNullOrEmpty(commitId))
            {
                logger.Debug("storing new superprint={} for channel={}", commitId, ticket.Channel);
                await _commitStore.Save(ticket.Channel, commitId);
            }

            return ticket;
        }
    }
}
