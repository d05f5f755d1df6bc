/*
 * Baseline refresh strategy: always retries, allows 10 attempts and gives a 10000 ms default retry
 * delay; subclasses override the virtual members.
 */
namespace BELBEDOR.Core.Transport;

public class DefaultRefreshStrategy : IRefreshStrategy
{
    public virtual bool ShouldRetry(Ticket ticket)
    {
        return true;
    }

    public virtual int MaxAttempts()
    {
        return 10;
    }

    public virtual long GetDefaultRetryInMilliseconds()
    {
        return 10000;
    }
}
