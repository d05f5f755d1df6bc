using System;

namespace BELBEDOR.Core
{
    /// <summary>
    /// Converts between DateTime and milliseconds since 1970-01-01 UTC. Local times are converted
    /// to UTC first; FromEpoch gives a UTC DateTime.
    /// </summary>
    public static class EpochConverter
    {
        private static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        public static double ToEpoch(DateTime dateTime)
        {
            return (dateTime.ToUniversalTime() - Epoch).TotalMilliseconds;
        }

        public static DateTime FromEpoch(long epochMillis)
        {
            return Epoch.AddMilliseconds(epochMillis);
        }
    }
}
