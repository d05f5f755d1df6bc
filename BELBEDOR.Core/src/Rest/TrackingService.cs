/*
 * Polls an operation's audit by tracking id until it reaches a final status, a failed status or a
 * time limit. GetCommitId and WaitForReadyRefresh differ only in which statuses count as final.
 * Both go through WaitForFinalStatus, which reads audits from AuditService, reports status changes
 * to the Options listener and sleeps between polls with a growing pause. Once the wait ends,
 * GetCommitId asks CommitService for the commit id.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using BELBEDOR.Core.Exceptions;
using NLog;

namespace BELBEDOR.Core.Rest
{
    public class TrackingService
    {
        public delegate void StatusChangeListener(Operation.Status oldStatus, Operation.Status newStatus);

        /// <summary>
        /// Polling settings: by default it waits up to 10 minutes, starts at 200 ms between checks,
        /// makes each pause 5% longer, and uses a listener that does nothing.
        /// </summary>
        public record Options
        {
            private readonly StatusChangeListener _statusChangeListener = new StatusChangeListener((_, _) => { });

            public TimeSpan MaxTime { get; init; } = TimeSpan.FromMinutes(10);

            public TimeSpan CheckInterval { get; init; } = TimeSpan.FromMilliseconds(200);
            public double BackoffMultiplier { get; init; } = 1.05;

            public StatusChangeListener Listener
            {
                get => _statusChangeListener;
                // A null listener is rejected here, so WaitForFinalStatus can call Listener
                // without checking for null.
                init => _statusChangeListener = Preconditions.CheckNotNull(value, "Argument can't be null");
            }
        }


        private static readonly Logger logger = LogManager.GetCurrentClassLogger();

        private readonly CommitService _commitService;
        private readonly AuditService _auditService;

        public TrackingService(CommitService commitService, AuditService auditService)
        {
            _commitService = Preconditions.CheckNotNull(commitService, "Argument can't be null");
            _auditService = Preconditions.CheckNotNull(auditService, "Argument can't be null");
        }

        
        public async Task<string> GetCommitId(string trackingId, Options options = null)
        {
            // Null options fall back to the defaults. Empty counts as final, so an operation with
            // nothing to commit ends the wait instead of polling until the deadline.
            var status = await WaitForFinalStatus(trackingId, options ?? new Options(),
                new HashSet<Operation.Status> { Operation.Status.Committed, Operation.Status.Empty });
            if (Operation.Status.Empty.Equals(status))
            {
                // Empty means there is no commit, so null is returned without querying
                // CommitService.
                return null;
            }

            return await _commitService.GetCommitIdByTrackingId(trackingId);
        }

        
        public async Task<Operation.Status> WaitForReadyRefresh(string trackingId)
        {
            logger.Debug("waitForReadyRefresh: trackingId={}", trackingId);
            return await WaitForReadyRefresh(trackingId, new Options());
        }


        public async Task<Operation.Status> WaitForReadyRefresh(string trackingId, Options options)
        {
            // Here Buffered and Current also end the wait, as well as Empty.
            return await WaitForFinalStatus(trackingId, options,
                new HashSet<Operation.Status> { Operation.Status.Buffered, Operation.Status.Empty, Operation.Status.Current });
        }

        public async Task<Operation.Status> GetStatusBy(string trackingId)
        {
            return await _auditService.GetStatusByTrackingId(trackingId);
        }

        private async Task<Operation.Status> WaitForFinalStatus(
            string trackingId, Options options,
            HashSet<Operation.Status> finalStatuses)
        {
            var deadline = DateTime.UtcNow + options.MaxTime;

            var backoffTime = options.CheckInterval;

            // Because this starts at Unknown, an audit that is missing or Unknown on the first
            // poll does not trigger the listener.
            var lastStatus = Operation.Status.Unknown;
            while (true)
            {
                var audit = await _auditService.GetByTrackingId(trackingId);

                // A missing audit is treated as Unknown, and polling continues.
                var status = audit?.Status ?? Operation.Status.Unknown;

                if (status != lastStatus)
                {
                    logger.Debug("status changed from {} to {}", lastStatus, status);
                    options.Listener(lastStatus, status);
                    // Each status change resets the pause to CheckInterval.
                    backoffTime = options.CheckInterval;
                }

                // Failure is checked before the final statuses, so a status found in both throws.
                if (status.IsFailed())
                {
                    logger.Debug("operation failed: {}", audit);
                    throw new AuditFailedStatusException(audit);
                }

                if (finalStatuses.Contains(status))
                {
                    logger.Debug("operation finished: {}", audit);
                    return status;
                }

                // The deadline is checked only after failure and final status, so an operation
                // that finishes late still returns.
                if (DateTime.UtcNow > deadline)
                {
                    throw new AuditTimeoutException($"Timeout while waiting for final status; Last known status = {status}", audit);
                }

                logger.Trace("will sleep: {}", backoffTime);
                System.Threading.Thread.Sleep(backoffTime);
                lastStatus = status;
                // The pause grows geometrically: with 200 ms and 1.05, the next waits are 210 ms
                // and then 220.5 ms, until the status changes.
                backoffTime = TimeSpan.FromTicks((long) (backoffTime.Ticks * options.BackoffMultiplier));
            }
        }
    }
}
