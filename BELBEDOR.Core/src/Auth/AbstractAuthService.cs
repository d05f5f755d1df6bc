/*
 * Shared token plumbing for the auth services. It holds the connection settings, the current
 * TokenHolder and the error listener, and turns a set of OAuth form fields into a TokenHolder by
 * posting them to the auth server. Subclasses build the grant fields and call PostToAuthServer,
 * either directly or through RefreshToken. Failures in RefreshToken go to the listener, which
 * either lets the null result stand or throws.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace BELBEDOR.Core.Auth
{
    abstract class AbstractAuthService
    {
        private static readonly NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();

        private readonly HttpClient _httpClient;
        private readonly string _authServerUrl;

        protected readonly string _clientId;
        protected readonly string _clientSecret;
        /// <summary>
        /// Receives each exception caught by RefreshToken; a listener that throws turns the
        /// null-returning failure path into one that propagates to the caller.
        /// </summary>
        protected readonly IAuthService.IErrorListener _errorListener;

        protected AbstractAuthService(HttpClient httpClient, string authServerUrl, string clientId, string clientSecret,
            IAuthService.IErrorListener errorListener)
        {
            _httpClient = NotNull(httpClient, nameof(httpClient));
            _authServerUrl = NotNull(authServerUrl, nameof(authServerUrl));
            _clientId = NotNull(clientId, nameof(clientId));
            _clientSecret = NotNull(clientSecret, nameof(clientSecret));
            _errorListener = NotNull(errorListener, nameof(errorListener));
        }


        /// <summary>
        /// Null means there are no usable tokens; subclasses replace it after each login or
        /// refresh, including with null when that attempt failed.
        /// </summary>
        public TokenHolder Holder { get; protected set; }

        /// <summary>
        /// Only clears the local holder; nothing is sent to the auth server.
        /// </summary>
        public void Logout()
        {
            Holder = null;
        }

        public Task LogoutAsync()
        {
            Holder = null;
            return Task.CompletedTask;
        }

        /// <summary>
        /// Uses the refresh_token grant. Any failure (network, non-success status, unreadable JSON)
        /// is logged and passed to the error listener, then null is returned, so callers that
        /// assign the result to Holder drop the old tokens.
        /// </summary>
        internal async Task<TokenHolder> RefreshToken(string refreshToken)
        {
            logger.Info("Refreshing token");
            try
            {
                return await PostToAuthServer(new Dictionary<string, string>
                {
                    {"client_id", _clientId},
                    {"client_secret", _clientSecret},
                    {"refresh_token", refreshToken},
                    {"grant_type", "refresh_token"},
                });
            }
            catch (System.Exception e)
            {
                logger.Error(e, "Failed to refresh token");
                _errorListener.OnRefreshError(e);
                return null;
            }
        }


        internal async Task<TokenHolder> PostToAuthServer(IDictionary<string, string> requestBody)
        {
            // The fields are sent form-url-encoded, and a null body is rejected before any request
            // is made.
            HttpRequestMessage reqMsg = new HttpRequestMessage(HttpMethod.Post, _authServerUrl)
            {
                Content = new FormUrlEncodedContent(Preconditions.CheckNotNull(requestBody,
                    "Argument can't be null"))
            };
            HttpResponseMessage response = await _httpClient.SendAsync(reqMsg);

            // Must run before the body is read, so an error response is reported by the check
            // rather than parsed as a token.
            await Preconditions.CheckResponseIsSuccess(response);

            JwtToken tokenResponse =
                Preconditions.CheckNotNull(
                    Newtonsoft.Json.JsonConvert.DeserializeObject<JwtToken>(await response.Content.ReadAsStringAsync())
                    , "Argument can't be null");
            // The issue time is the current UTC time rather than a value from the token, so expiry
            // is measured from when the response arrived.
            return new TokenHolder(tokenResponse.AccessToken, tokenResponse.ExpiresIn,
                tokenResponse.RefreshToken,
                tokenResponse.RefreshExpiresIn);
        }

        /// <summary>
        /// Returns the argument itself, so constructors can check and assign in one expression.
        /// </summary>
        protected static T NotNull<T>(T arg, string name)
        {
            return Preconditions.CheckNotNull(arg, name + " can't be null");
        }
    }
}
