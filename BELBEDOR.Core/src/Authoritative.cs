using System;
namespace BELBEDOR.Core
{
    /// <summary>
    ///     Authoritative subscription type, stands for real data subscription, remote changes distribution 
    ///     mechanism.
    /// </summary>
    public class Authoritative
    {
        /// <summary>
        ///     'authoritative' name reserved for authoritative subscription and channel
        /// </summary>
        public const string Name = "authoritative";

        /// <summary>
        ///     Validates if given subscription name is an authoritative subscription.
        /// </summary>
        /// <param name="subscriptionName">
        ///     Name of subscription to be validated. Can be null or empty string, so the default 'authoritative' 
        ///     subscription is assumed.
        /// </param>
        /// <returns>
        ///     True if given name is for authoritative subscription, false for proxied subscription.
        /// </returns>
        public static bool Is(string subscriptionName)
        {
            // Null or empty counts as authoritative, and the comparison ignores case, so
            // "Authoritative" and "AUTHORITATIVE" both match Name.
            return string.IsNullOrEmpty(subscriptionName) || subscriptionName.Equals(Name, StringComparison.InvariantCultureIgnoreCase);
        }
    }
}
