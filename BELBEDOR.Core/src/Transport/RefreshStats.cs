/*
 * Keeps five 64-bit outcome counters that are updated and read through Interlocked, so threads can
 * count concurrently and reads stay atomic even where plain long reads are not. IncrementBy sends
 * an item action to the matching counter.
 */
using System.Threading;
using BELBEDOR.Core.Dto;

namespace BELBEDOR.Core.Transport;

public class RefreshStats
{
    private long deleted;
    private long created;
    private long updated;
    private long dropped;
    private long exception;

    public long IncrementDeleted() => Interlocked.Increment(ref deleted);
    public long IncrementCreated() => Interlocked.Increment(ref created);
    public long IncrementUpdated() => Interlocked.Increment(ref updated);
    public long IncrementDropped() => Interlocked.Increment(ref dropped);
    public long IncrementException() => Interlocked.Increment(ref exception);

    public long GetDeleted() => Interlocked.Read(ref deleted);
    public long GetCreated() => Interlocked.Read(ref created);
    public long GetUpdated() => Interlocked.Read(ref updated);
    public long GetDropped() => Interlocked.Read(ref dropped);
    public long GetException() => Interlocked.Read(ref exception);

    /// <summary>
    /// ADD, UPDATE and REMOVE increment created, updated and deleted. Any other action counts
    /// nothing and returns 0, while a fresh counter's first increment returns 1.
    /// </summary>
    public long IncrementBy(Action action)
    {
        switch (action)
        {
            case Action.ADD:
                return IncrementCreated();
            case Action.UPDATE:
                return IncrementUpdated();
            case Action.REMOVE:
                return IncrementDeleted();
        }

        return 0;
    }
}
