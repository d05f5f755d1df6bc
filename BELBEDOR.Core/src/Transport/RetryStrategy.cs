/*
 * Holds two publish strategies: one that does nothing and never retries, and a decorator that
 * forwards work to another strategy while reporting its own fixed attempt count. DecrementAttempts
 * builds a new decorator with one attempt fewer. It unwraps an existing decorator first, so
 * repeated calls never stack wrappers.
 */
namespace BELBEDOR.Core.Transport
{
    /// <summary>
    /// Returns the ticket unchanged from both sync calls, never asks for a retry and reports a
    /// single attempt.
    /// </summary>
    public class NoopPublishStrategy : IPublishStrategy
    {
        public Ticket DoResetSync(Ticket ticket, PublishOptions opts)
        {
            return ticket;
        }

        public Ticket DoFullSync(Ticket ticket, PublishOptions opts, string commitId)
        {
            return ticket;
        }

        public bool ShouldRetry(Ticket ticket)
        {
            return false;
        }

        public int MaxAttempts()
        {
            return 1;
        }

        public long GetDefaultRetryInMilliseconds()
        {
            return 1000;
        }
    }

    public class AttemptsDecoratorPublishStrategy : IPublishStrategy
    {
        private readonly IPublishStrategy _publishStrategy;
        private readonly int _attempts;

        public AttemptsDecoratorPublishStrategy(IPublishStrategy publishStrategy, int attempts)
        {
            _publishStrategy = Preconditions.CheckNotNull(publishStrategy, "Argument can't be null");
            _attempts = attempts;
        }

        /// <summary>
        /// Example: a decorator at 3 attempts becomes one around the same inner strategy at 2. A
        /// NoopPublishStrategy, which reports 1 attempt, becomes a decorator at 0.
        /// </summary>
        public static IPublishStrategy DecrementAttempts(IPublishStrategy strategy)
        {
            if (strategy is AttemptsDecoratorPublishStrategy attemptsDecoratorPublishStrategy)
            {
                return new AttemptsDecoratorPublishStrategy(attemptsDecoratorPublishStrategy._publishStrategy,
                    strategy.MaxAttempts() - 1);
            }

            return new AttemptsDecoratorPublishStrategy(strategy, strategy.MaxAttempts() - 1);
        }

        public Ticket DoResetSync(Ticket ticket, PublishOptions opts)
        {
            return _publishStrategy.DoResetSync(ticket, opts);
        }

        public Ticket DoFullSync(Ticket ticket, PublishOptions opts, string commitId)
        {
            return _publishStrategy.DoFullSync(ticket, opts, commitId);
        }

        public bool ShouldRetry(Ticket ticket)
        {
            return _publishStrategy.ShouldRetry(ticket);
        }

        public int MaxAttempts()
        {
            return _attempts;
        }

        /// <summary>
        /// Returns 1000 itself rather than asking the wrapped strategy.
        /// </summary>
        public long GetDefaultRetryInMilliseconds()
        {
            return 1000;
        }
    }
}
