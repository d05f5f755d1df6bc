using System;

namespace BELBEDOR.Core.Auth
{
    /// <summary>
    /// Access and refresh tokens with their lifetimes in seconds, counted from IssuedTime.
    /// </summary>
    public class TokenHolder
    {
        public string Token { get; }
        public int ExpiresIn { get; }
        public long IssueTime => (long) EpochConverter.ToEpoch(IssuedTime);
        public DateTime IssuedTime { get; }
        public string RefreshToken { get; }
        public int RefreshExpiresIn { get; }

        public TokenHolder(string accessToken, int expires, string refreshToken, int refreshExpiresIn)
            : this(
                accessToken, expires, refreshToken, refreshExpiresIn, DateTime.UtcNow)
        {
        }

        public TokenHolder(string accessToken, int expires, string refreshToken, int refreshExpiresIn,
            DateTime issuedTime)
        {
            Token = accessToken;
            ExpiresIn = expires;
            RefreshToken = refreshToken;
            RefreshExpiresIn = refreshExpiresIn;
            IssuedTime = issuedTime;
        }

        /// <summary>
        /// Has the token expired using the <a href="https://tools.ietf.org/html/rfc6749#section-4.2.2">expires_in</a> value of the token.
        /// <p>
        /// This will include a 1 minute grace period to allow for clock drift.
        /// </summary>
        /// <returns> {@code true} if the token has expired based on the {@code expires_in} value.
        /// </returns>
        public bool HasTokenExpired() => IsExpired(this.ExpiresIn);

        /// <summary>
        /// Same one-minute grace as HasTokenExpired, applied to the refresh token lifetime.
        /// </summary>
        public bool HasRefreshTokenExpired() => IsExpired(this.RefreshExpiresIn);


        private bool IsExpired(long expiresIn)
        {
            // Moving "now" one minute ahead makes a token count as expired a minute early.
            DateTimeOffset nowWithGrace = DateTimeOffset.UtcNow.AddMinutes(1);
            DateTime tokenExpiresAfter = IssuedTime.AddSeconds(expiresIn);
            // Example: issued 10:00:00 with expiresIn 300 expires after 10:05:00; at 10:04:01
            // now+1min is 10:05:01, so this returns true.
            return nowWithGrace > (DateTimeOffset) tokenExpiresAfter;
        }

        /// <summary>
        /// Calculates the number of seconds until the access token will expire. This calculation
        /// includes 1 minute grace period to account for clock drift. If the receiving system's clock
        /// is ahead of the sender then it may appear that the token has expired and may be cause for
        /// the code using the token value to prematurely refresh the token. For that reason the
        /// calculation includes a 1 minute clock drift grace period.
        /// </summary>
        /// <returns> Seconds until the access token will expire.</returns>
        public int UntilAccessTokenExpires()
        {
            DateTimeOffset nowWithGrace = DateTimeOffset.UtcNow.AddMinutes(1);
            TimeSpan diff = (DateTimeOffset) IssuedTime.AddSeconds(ExpiresIn) - nowWithGrace;
            // Can be negative once inside the grace minute or past expiry; fractions are
            // truncated.
            return (int) diff.TotalSeconds;
        }
    }
}
