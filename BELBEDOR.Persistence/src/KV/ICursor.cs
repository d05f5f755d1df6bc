/*
 * Yields stored key-value entries one at a time and must be disposed.
 */
using System;

namespace BELBEDOR.Persistence.KV
{
    public interface ICursor : IDisposable
    {
        KeyValue Next();
    }
}
