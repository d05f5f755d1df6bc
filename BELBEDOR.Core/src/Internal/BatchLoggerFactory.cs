/*
 * Picks a batch logger based on whether debug logging is enabled, so callers can Tick
 * unconditionally.
 */
using NLog;


namespace BELBEDOR.Core.Internal
{
    static class BatchLoggerFactory
    {
        public static BatchLogger CreateBatchLogger(string name, Logger logger, int batchSize = 100)
        {   
            // The name is logged once here, before any ticks, and only when debug output is on.
            if (logger.IsDebugEnabled)
            {
                logger.Debug(name);
                return new RealBatchLogger(logger, name, batchSize);
            }            

            return new NoopBatchLogger();
        }
    }
}
