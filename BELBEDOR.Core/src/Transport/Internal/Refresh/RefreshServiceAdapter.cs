/*
 * Wraps the internal refresh in the handshake protocol. It connects the channel, picks a commit id
 * (the one stored under the channel name, or one the caller gives), handshakes, and routes on the
 * ticket status. Failed tickets go through upgrade, reset and retry handling; Unknown, Initiated
 * and Forwarded pass a readiness check and then run the refresh; any other status throws
 * UnexpectedStatusException. CallAndReport saves the resulting commit id and reports success or
 * failure to the readiness service. FetchRemoteItems and HandleCrud split a refresh into a fetch
 * step and an apply step, and only the apply step saves and reports.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using NLog;
using BELBEDOR.Core.Commit;
using BELBEDOR.Core.Exceptions;
using BELBEDOR.Core.Mapper;
using BELBEDOR.Core.Services;
using BELBEDOR.Core.Types;

namespace BELBEDOR.Core.Transport.Internal.Refresh
{
    using Logger = NLog.Logger;

    /// <summary>
    /// Carries the whole ticket whose status failed, alongside the status passed to the base
    /// exception.
    /// </summary>
    public class TicketFailedStatusException : FailedStatusException
    {
        public Ticket Ticket { get; }

        public TicketFailedStatusException(Ticket ticket) : base(101, ticket.Status)
        {
            Ticket = ticket;
        }
    }

    public class RefreshServiceAdapter
    {
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();

        private readonly InternalConnectService _connectService;
        private readonly IHandshakeService _handshakeService;
        private readonly InternalRefreshService _refreshService;
        private readonly ICommitStore _commitStore;
        private readonly InternalReadinessService _readinessService;

        /// <summary>
        /// Shared default strategy used when callers pass none.
        /// </summary>
        private static readonly IRefreshStrategy NOOP_REFRESH_STRATEGY = new NoopRefreshStrategy();

        internal RefreshServiceAdapter(
             InternalConnectService connectService,
             IHandshakeService handshakeService,
             InternalRefreshService internalRefresh,
             ICommitStore commitStore,
             InternalReadinessService readinessService)
        {
            _refreshService = Preconditions.CheckNotNull(internalRefresh);
            _connectService = Preconditions.CheckNotNull(connectService);
            _handshakeService = Preconditions.CheckNotNull(handshakeService);
            _commitStore = Preconditions.CheckNotNull(commitStore);
            _readinessService = Preconditions.CheckNotNull(readinessService);
        }

        /// <summary>
        /// Refreshes from the commit id stored for the channel. A channel with nothing stored
        /// refreshes from "", the same id the reset path uses.
        /// </summary>
        public async Task<RefreshResponse> Refresh(RefreshOptions opts = null, IRefreshStrategy strategy = null)
        {
            //build default
            opts ??= RefreshOptions.Default;

            //connect
            var channel = _connectService.MustConnect(opts.Channel);

            //fetch latest commit id
            var latestCommitId = await _commitStore.Get(channel.Name) ?? "";
            logger.Debug("refresh: using stored commitId={} for channel={}", latestCommitId, channel.Name);

            //delegate
            return await InternalRefresh(latestCommitId, opts.WithChannel(channel), strategy ?? NOOP_REFRESH_STRATEGY);
        }

        /// <summary>
        /// Uses the caller's commit id instead of the stored one; a null id becomes "".
        /// </summary>
        public Task<RefreshResponse> Refresh(string commitId, RefreshOptions opts, IRefreshStrategy strategy)
        {
            //build default
            opts ??= RefreshOptions.Default;

            var channel = _connectService.MustConnect(opts.Channel);

            //log
            logger.Debug("refresh: using provided commitId={} for channel={}", commitId, channel.Name);

            //delegate
            return InternalRefresh(commitId ?? "", opts.WithChannel(channel), strategy ?? NOOP_REFRESH_STRATEGY);
        }

        /// <summary>
        /// Fetch step of a two-step refresh. Nothing is saved or reported here; HandleCrud is the
        /// step that saves the commit id and reports the outcome.
        /// </summary>
        public async Task<RemoteItems> FetchRemoteItems(RefreshOptions opts)
        {
            //connect
            var channel = _connectService.MustConnect(opts.Channel);
            opts = opts.WithChannel(channel);

            //fetch latest commitId
            var commitId = await _commitStore.Get(channel.Name) ?? "";
            logger.Debug("FetchRemoteItems: using commitId={} for channel={}", commitId, channel.Name);

            var ticket = await DoHandshake(commitId, opts);
            var status = ticket.Status;

            //update with trackingId from ticket
            opts = opts.WithTrackingId(ticket.TrackingId);

            // Unlike InternalRefresh, a failed ticket is neither retried nor reset; it comes back
            // with a null store.
            if (status.IsFailed())
            {
                logger.Debug("handling failed ticket for channel={}", channel.Name);
                return new RemoteItems(ticket, null);
            }
            else if (status is Operation.Status.Unknown
                or Operation.Status.Initiated
                or Operation.Status.Forwarded)
            {
                await _readinessService.CheckReadinessForRefresh(opts);
                return await _refreshService.FetchRemoteItems(commitId, opts);
            }

            // Reached for every status not handled above.
            throw new UnexpectedStatusException(status);
        }

        /// <summary>
        /// Apply step: the items go straight to the internal HandleCrud, and CallAndReport saves
        /// the ticket's commit id and reports the outcome.
        /// </summary>
        public Task<RefreshResponse> HandleCrud(
            Ticket ticket,
            RefreshOptions opts,
            IEnumerable<ItemEnvelope> items)
        {
            //for updates
            return CallAndReport(opts, o => _refreshService.HandleCrud(ticket, o, items));
        }

        /// <summary>
        /// Each call does its own handshake, retries from HandleFailedTicket included. Each
        /// ticket's tracking id is copied into opts, so the next handshake carries it.
        /// </summary>
        private async Task<RefreshResponse> InternalRefresh(string commitId, RefreshOptions opts, IRefreshStrategy strategy)
        {
            //handshake only could be done multiple times 
            var handshakeTicket = await DoHandshake(commitId, opts);
            var status = handshakeTicket.Status;

            //update with trackingId from ticket
            opts = opts.WithTrackingId(handshakeTicket.TrackingId);

            if (status.IsFailed())
            {
                logger.Debug("handling failed ticket for channel={}", opts.MustGetChannel().Name);
                return await HandleFailedTicket(commitId, opts, strategy, handshakeTicket);
            }
            else if (status is Operation.Status.Unknown
                or Operation.Status.Initiated
                or Operation.Status.Forwarded)
            {
                // The readiness check comes first; the internal refresh then waits for and fetches
                // envelopes for the same commit id.
                await _readinessService.CheckReadinessForRefresh(opts);
                return await CallAndReport(opts, o => _refreshService.Refresh(commitId, o));
            }

            throw new UnexpectedStatusException(status);
        }

        /// <summary>
        /// An exception from the callback, from the commit id save or from the success report
        /// itself leads to a Failed report, and the exception is then rethrown to the caller.
        /// </summary>
        private async Task<RefreshResponse> CallAndReport(
            RefreshOptions opts,
            Func<RefreshOptions, Task<RefreshResponse>> callback)
        {
            try
            {
                //fetch changes
                var response = await callback(opts);

                //update commitId
                await SaveCommitId(opts, response);

                //report-refreshed
                await _readinessService.ReportRefreshDone(Operation.Status.Refreshed, opts, null);
                return response;
            }
            catch (Exception ex)
            {
                //report-failed
                await _readinessService.ReportRefreshDone(Operation.Status.Failed, opts, ex);
                throw;
            }
        }

        private async Task<Ticket> DoHandshake(string commitId, RefreshOptions opts)
        {
            var channel = opts.MustGetChannel();
            logger.Debug("calling handshake with channel={} commitId={}", channel.Name, commitId);

            // A missing tracking id is sent as an empty string. After the first handshake, opts
            // holds the ticket's tracking id.
            var handshakeOptions = new HandshakeOptions
            {
                Channel = channel,
                CommitId = commitId,
                Timeout = opts.Timeout,
                Headers = opts.Headers,
                TrackingId = opts.TrackingId ?? "",
                Subject = HandshakeOptions.SubjectType.Refresh
            };

            var handshake = await _handshakeService.Handshake(handshakeOptions);

            logger.Debug("handshake.status={}", handshake.Status);
            logger.Debug("handshake={}", handshake);

            return handshake;
        }

        /// <summary>
        /// Decides what a failed handshake yields. An upgrade rejection returns at once; reset
        /// hints force a full refresh first; the retry hint and the strategy then decide whether to
        /// wait and handshake again.
        /// </summary>
        private async Task<RefreshResponse> HandleFailedTicket(
            string commitId,
            RefreshOptions opts,
            IRefreshStrategy strategy,
            Ticket handshakeTicket)
        {
            // Returns before any hint is read, so an upgrade rejection is never reset or retried.
            if (handshakeTicket.StatusCodeIs(Operation.StatusCode.RejectDoUpgrade))
            {
                logger.Debug("refresh: rejected, need to do upgrade");
                return RefreshResponseFactory.Create(
                    opts.MustGetChannel(),
                    handshakeTicket);
            }

            //process hints (might be out of the scope for this clean architecture - special business case)
            if (handshakeTicket.GetHintValue<bool>(Hint.DO_RESET_REFRESH)
                || handshakeTicket.GetHintValue<bool>(Hint.DO_RESET_SYNC))
            {
                logger.Debug("refresh: need to do reset refresh");
                // Refreshes from "" directly rather than through CallAndReport, so the commit id
                // is saved but no readiness report is made. A non-empty new id replaces the one
                // used for the retry.
                var resetCommitId = await SaveCommitId(opts, await _refreshService.Refresh("", opts));
                if (!string.IsNullOrEmpty(resetCommitId))
                {
                    commitId = resetCommitId;
                }
            }

            //check retry
            var retryAfter = handshakeTicket.GetHintValue<RetryAfter>(Hint.DO_RETRY_AFTER);
            // NONE and NEVER end here, and the failed ticket is returned as the response rather
            // than thrown.
            if (retryAfter == RetryAfter.NONE || retryAfter == RetryAfter.NEVER)
            {
                logger.Debug("refresh: operation cannot be retried");
                return await AsRefreshResponse(opts.MustGetChannel(), handshakeTicket);
            }

            if (!strategy.ShouldRetry(handshakeTicket))
            {
                logger.Debug("refresh: max attempts exceeded");
                return await AsRefreshResponse(opts.MustGetChannel(), handshakeTicket);
            }

            // Even when ShouldRetry agrees, a strategy that allows one attempt or fewer stops
            // here.
            var maxAttempts = strategy.MaxAttempts();
            if (maxAttempts <= 1)
            {
                //no retry, exit
                return await AsRefreshResponse(opts.MustGetChannel(), handshakeTicket);
            }

            //calculate delay
            var delay = (retryAfter == RetryAfter.UNSURE ? strategy.GetDefaultRetryInMilliseconds() : retryAfter.GetValue());
            // The delay is the strategy's default when the hint is UNSURE and the hint's own value
            // otherwise; a strategy default of 500, for example, gives a 500 ms wait. The value is
            // cast to int for Task.Delay.
            logger.Debug("refresh: retrying in {} ms", delay);

            //async wait
            await Task.Delay((int)delay);
            // The retry recurses with opts, now holding the tracking id, the possibly reset commit
            // id, and a strategy derived through DecrementAttempts.
            logger.Debug("refresh: retrying");

            //retry
            return await InternalRefresh(commitId, opts, AttemptsDecoratorRefreshStrategy.DecrementAttempts(strategy));
        }

        /// <returns>the response's commit id, or "" when it has none</returns>
        private async Task<string> SaveCommitId(RefreshOptions opts, RefreshResponse response)
        {
            // An empty or missing commit id leaves the stored value untouched.
            var commitIdOrDefault = response.GetCommitIdOrDefault("");
            if (!string.IsNullOrEmpty(commitIdOrDefault))
            {
                //save commit id
                await _commitStore.Save(opts.MustGetChannel().Name, commitIdOrDefault);
            }

            return commitIdOrDefault;
        }

        /// <summary>
        /// Wraps the failed ticket as the response on the paths that stop without a retry.
        /// </summary>
        private static Task<RefreshResponse> AsRefreshResponse(Channel channel, Ticket handshakeTicket)
        {
            RefreshResponse response = new RefreshResponse(channel)
            {
                Ticket = handshakeTicket
            };
            return Task.FromResult(response);
        }
    }
}
