/*
 * Runs an async action until it succeeds. It retries only on audit-not-found and socket errors,
 * waits between attempts, and gives up with a TimeoutException once three minutes have passed.
 */
using System;
using System.Net.Sockets;
using System.Threading.Tasks;

namespace BELBEDOR.Core.Transport.Internal
{
    internal class Retryer
    {
        private TimeSpan _waitTime;

        private readonly TimeSpan _maxWaitTime;

        internal Retryer()
        {
            _waitTime = TimeSpan.FromSeconds(5);
            _maxWaitTime = TimeSpan.FromMinutes(3);
        }

        public async Task ExecuteAsync(Func<Task> action)
        {
            var deadline = DateTime.Now.Add(_maxWaitTime);
            
            while (DateTime.Now < deadline)
            {
                try
                {
                    await action();
                    return;
                }
                catch (Exception ex)
                {
                    if (!RetryIfException(ex))
                    {
                        throw;
                    }
                    await Task.Delay(_waitTime);
                    // The wait doubles each time: 5 s, then 10, 20, 40, 80, 160. The deadline is
                    // checked only before each attempt, so an attempt at 155 s followed by a 160 s
                    // sleep ends near 315 s.
                    _waitTime = TimeSpan.FromMinutes(_waitTime.TotalMinutes * 2);
                }
            }
            
            throw new TimeoutException($"waiting for audit: deadline exceeded");
        }

        private static bool RetryIfException(Exception exception)
        {
            return exception is AuditNotFoundException || exception is SocketException;
        }
    }
}
