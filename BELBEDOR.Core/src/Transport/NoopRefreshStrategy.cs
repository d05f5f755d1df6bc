/*
 * Turns retrying off: ShouldRetry is always false and only one attempt is allowed.
 */
namespace BELBEDOR.Core.Transport;

public class NoopRefreshStrategy : DefaultRefreshStrategy
{
    public override bool ShouldRetry(Ticket ticket)
    {
        return false;
    }

    public override int MaxAttempts()
    {
        return 1;
    }
}
