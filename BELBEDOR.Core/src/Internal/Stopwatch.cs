/*
 * Times named intervals. Start records the current time under a name. Stop returns the time
 * elapsed since then and also stores it for Report to print.
 */
using System;
using System.Collections.Generic;

namespace BELBEDOR.Core.Internal
{
    public class Stopwatch
    {

        private readonly Dictionary<String, DateTime> starts = new Dictionary<String, DateTime>();
        private readonly Dictionary<String, TimeSpan> durations = new Dictionary<String, TimeSpan>();

        public const String DEFAULT = "__default__";

        public Stopwatch Start(string name=DEFAULT)
        {
            // Calling Start again with the same name overwrites the earlier start time.
            starts[name] = DateTime.Now;
            return this;
        }

        /// <summary>
        /// Throws KeyNotFoundException if Start was never called for this name; stopping twice
        /// measures from the same start both times.
        /// </summary>
        public TimeSpan Stop(string name=DEFAULT)
        {
            var ret  = DateTime.Now - starts[name];
          
            durations[name]  = ret;

            return ret;

        }

        public void Report()
        {
            foreach (var s in durations)
                Console.WriteLine(s.Key + " " + FormatDuration(s.Value));

        }

        public static string FormatDuration(TimeSpan d)
        {
            return $"{d.Minutes:D2}:{d.Seconds%60:D2}.{d.Ticks/10000:D5}";
        }
    }
}
