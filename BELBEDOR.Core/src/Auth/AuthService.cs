/*
 * Login-based auth service that hands out a valid access token on demand and gets its credentials
 * lazily from a provider. GetFreshTokenAsync chooses between a password login and a refresh from
 * the state of Holder. It stores whatever comes back, including null after a failure, and the
 * synchronous methods block on the async ones.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace BELBEDOR.Core.Auth
{
    class AuthService : AbstractAuthService, IAuthService
    {
        private static readonly NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Called only when a password login is needed, not at construction, so it can supply
        /// credentials that change over time or return null.
        /// </summary>
        private readonly Func<Credentials> _credentialsProvider;

        public AuthService(HttpClient httpClient, string authServerUrl,
            string clientId, string clientSecret,
            IAuthService.IErrorListener errorListener,
            Func<Credentials> credentialsProvider)
            : base(httpClient, authServerUrl, clientId, clientSecret, errorListener)
        {
            _credentialsProvider = NotNull(credentialsProvider, nameof(credentialsProvider));
        }

        public string GetFreshToken()
        {
            return GetFreshTokenAsync().Result;
        }

        /// <summary>
        /// No holder means a login. An expired access token with a still-valid refresh token means
        /// a refresh, and if both have expired it logs in again. A null from a failed attempt
        /// leaves Holder null, so the next call starts with a login.
        /// </summary>
        public async Task<string> GetFreshTokenAsync()
        {
            if (Holder == null)
            {
                Holder = await CreateTokenHolder(_credentialsProvider());
            }
            else if (Holder.HasTokenExpired())
            {
                Holder = Holder.HasRefreshTokenExpired()
                    ? await CreateTokenHolder(_credentialsProvider())
                    : await RefreshToken(Holder.RefreshToken);
            }

            return Holder?.Token;
        }
        public TokenHolder Login(Credentials credentials)
        {
            return LoginAsync(credentials).Result;
        }


        public async Task<TokenHolder> LoginAsync(Credentials credentials)
        {
            // A failed login replaces any existing holder with null.
            Holder = await CreateTokenHolder(credentials);
            return Holder;
        }

        private async Task<TokenHolder> CreateTokenHolder(Credentials credentials)
        {
            logger.Info("Attempt to autenticate");
            // Null credentials return null without contacting the server or calling the error
            // listener.
            if (credentials == null)
            {
                logger.Info("Attempt to autenticate with null credentials");
                return null;
            }
            try
            {
                // Password grant with the profile scope; the client id and secret travel in the
                // form body.
                return await PostToAuthServer(new Dictionary<string, string>
                {
                    {"client_id", _clientId},
                    {"client_secret", _clientSecret},
                    {"username", credentials.Username}, {"password", credentials.Password},
                    {"grant_type", "password"},
                    {"scope", "profile"},
                });
            }
            catch (System.Exception e)
            {
                logger.Error(e, "Login failed");
                _errorListener.OnLoginError(e);
                return null;
            }
        }
    }
}
