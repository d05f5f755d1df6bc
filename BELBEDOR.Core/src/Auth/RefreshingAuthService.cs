using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace BELBEDOR.Core.Auth
{
    /// <summary>
    /// Keeps a holder built from given tokens fresh by checking it every 5 seconds on a timer.
    /// </summary>
    class RefreshingAuthService : AbstractAuthService, System.IDisposable
    {
        private static readonly NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();
        private readonly int _accessExpiresWithin;
        private readonly Timer _timer;

        public RefreshingAuthService(HttpClient httpClient, string authServerUrl,
            string clientId, string clientSecret,
            IAuthService.IErrorListener errorListener,
            int accessExpiresWithin,
            string accessToken,
            string refreshToken,
            TokenHolderFactory tokenHolderFactory)
            : base(httpClient, authServerUrl, clientId, clientSecret, errorListener)
        {
            // accessExpiresWithin is the refresh window in seconds.
            _accessExpiresWithin = NotNull(accessExpiresWithin, nameof(accessExpiresWithin));
            NotNull(accessToken, nameof(accessToken));
            NotNull(refreshToken, nameof(refreshToken));
            NotNull(tokenHolderFactory, nameof(tokenHolderFactory));
            Holder = tokenHolderFactory.BuildTokenHolder(accessToken, refreshToken);
            // Due time 0 runs the first check right away, then every 5000 ms.
            _timer = new Timer(RefreshTokenTask, null, 0, 5000);
        }

        /// <summary>
        /// Determine if a refresh is required and then refresh the token if required.
        /// <p>
        /// Refresh will be required after the access_Token has been issued based on the <a
        /// href="https://tools.ietf.org/html/rfc6749#section-5.1">expires_in</a>, which is typically
        /// 5-10 minutes (dependent on environment)
        ///
        /// @return A valid token that can be used to verify a users identity. It may be a refresh token
        ///         or an access token.
        /// </summary>
        public async Task<string> GetFreshTokenAsync()
        {
            if (Holder != null && Holder.HasTokenExpired())
            {
                // A failed refresh can leave Holder null, which the null-conditional below allows.
                Holder = await RefreshToken(Holder.RefreshToken);
            }

            return Holder?.Token;
        }

        /// <summary>
        /// Task to check for a pending refresh token expiry and perform a refresh of the access token
        /// if required.
        /// </summary>
        /// <param name="state">Timer callback argument (unused)</param>
        private async void RefreshTokenTask(object state)
        {
            try
            {
                int untilExpires = Holder.UntilAccessTokenExpires();
                logger.Info("Testing access token expiry. Access token expires in {0} seconds", untilExpires);
                // if _accessExpiresWithin is zero it will only refresh when the token expires
                if (Holder.UntilAccessTokenExpires() <= _accessExpiresWithin)
                {
                    logger.Info("Access token within expiry window of {0} seconds. Refreshing access token",
                        _accessExpiresWithin);
                    Holder = await RefreshToken(Holder.RefreshToken);
                }
            }
            catch (System.Exception e)
            {
                logger.Error(e, "Access token refresh check failed");
            }
        }

        /**
         * Stops the currently running refresh thread.
         */
        public void Dispose()
        {
            // Stops further timer callbacks.
            _timer.Dispose();
        }
    }
}
