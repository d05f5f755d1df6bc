/*
 * Logs timing at debug level each time the tick count reaches a multiple of the batch size, plus a
 * final line from Done. Durations come from a Stopwatch whose "overall" and "batch" timers start
 * at construction.
 */
using NLog;
using System;

namespace BELBEDOR.Core.Internal
{
    internal class RealBatchLogger : BatchLogger
    {
        private readonly int _batchSize;
        private readonly Logger _logger;
        private readonly string _name;
        private readonly Stopwatch _stopwatch;
        private int _seq;

        public RealBatchLogger(Logger logger, string name, int batchSize = 100)
        {
            _logger = logger;
            _name = name;
            // Start returns the same Stopwatch, so both named timers begin here, one right after
            // the other.
            _stopwatch = new Stopwatch().Start("overall").Start("batch");
            _batchSize = batchSize;
        }

        public void Tick()
        {
            _seq++;

            // With batchSize 100, ticks 1 to 99 log nothing and tick 300 logs batch 3 of 300. A
            // batchSize of 0 makes this modulo throw DivideByZeroException.
            if (_seq % _batchSize == 0)
            {
                // Stop leaves the stored start time in place, so both spans here are measured from
                // the construction time.
                TimeSpan batchSpan = _stopwatch.Stop("batch");
                TimeSpan overallSpan = _stopwatch.Stop("overall");

                _logger.Debug(
                        "{Name}: batch {Num}, total of {Seq}: duration {Batch} ; overall {Overall}",
                        _name,
                        _seq / _batchSize,
                        _seq,
                        Stopwatch.FormatDuration(batchSpan),
                        Stopwatch.FormatDuration(overallSpan));
            }
        }

        public void Done()
        {
            _logger.Debug("{Name}: finished in  {Overall}", _name, Stopwatch.FormatDuration(_stopwatch.Stop("overall")));
        }
    }
}
