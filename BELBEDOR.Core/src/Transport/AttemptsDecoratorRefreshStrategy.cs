/*
 * Wraps another refresh strategy, keeping its retry decision but replacing its attempt count; the
 * retry delay comes from the DefaultRefreshStrategy base. DecrementAttempts unwraps an existing
 * wrapper first, so repeated calls don't stack wrappers.
 */
namespace BELBEDOR.Core.Transport;

public class AttemptsDecoratorRefreshStrategy : DefaultRefreshStrategy
{
    private readonly IRefreshStrategy _delegate;
    private readonly int _attempts;

    public AttemptsDecoratorRefreshStrategy(IRefreshStrategy strategy, int attempts)
    {
        _delegate = Preconditions.CheckNotNull(strategy);
        _attempts = attempts;
    }

    public static IRefreshStrategy DecrementAttempts(IRefreshStrategy strategy)
    {
        if (strategy is AttemptsDecoratorRefreshStrategy decorator)
        {
            // Example: a wrapper allowing 3 attempts yields a new wrapper allowing 2 around the
            // same inner strategy.
            return new AttemptsDecoratorRefreshStrategy(decorator._delegate, strategy.MaxAttempts() - 1);
        }
        
        return new AttemptsDecoratorRefreshStrategy(strategy, strategy.MaxAttempts() - 1);
    }
    
    public override bool ShouldRetry(Ticket ticket)
    {
        return _delegate.ShouldRetry(ticket);
    }

    public override int MaxAttempts()
    {
        return _attempts;
    }
}
