/*
 * Empty BatchLogger used when debug logging is disabled.
 */
namespace BELBEDOR.Core.Internal
{
    class NoopBatchLogger : BatchLogger
    {
        public void Done()
        {}

        public void Tick()
        {}
    }
}
