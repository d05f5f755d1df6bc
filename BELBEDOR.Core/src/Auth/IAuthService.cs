using System;
using System.Linq;
using System.Net;
using System.Threading.Tasks;

namespace BELBEDOR.Core.Auth {
    /// <summary>
    /// Authorization with the external server and a provider of the authorization headers with a valid token.
    /// An instance of the IAuthService could be derived from the Configuration object.
    /// </summary>
    public interface IAuthService
    {
        /// <summary>
        /// Each blocking member below has an async counterpart; new code should call the async
        /// form.
        /// </summary>
        [Obsolete("GetFreshToken is deprecated, please use GetFreshTokenAsync instead.")]
        string GetFreshToken();

        /// <summary>
        /// Returns a token usable right away, refreshing it when needed.
        /// </summary>
        Task<string> GetFreshTokenAsync();

        /// <summary>
        /// Generated token holder.
        /// </summary>
        /// <value> TokenHolder with the token and its variables </value>
        TokenHolder Holder { get; }


        /// <summary>
        /// Generate new token by credentials.
        /// </summary>
        /// <param name="credentials"> Username and password </param>
        /// <returns> TokenHolder with the new token and its variables </returns>
        [Obsolete("Login is deprecated, please use LoginAsync instead.")]
        TokenHolder Login(Credentials credentials);

        /// <summary>
        /// Returns the holder with the new token; Holder then exposes the same state.
        /// </summary>
        Task<TokenHolder> LoginAsync(Credentials credentials);

        /// <summary>
        /// Logout
        /// </summary>
        [Obsolete("Logout is deprecated, please use LogoutAsync instead.")]
        void Logout();

        Task LogoutAsync();

        /// <summary>
        /// Login and refresh failures are reported separately so a listener can treat them
        /// differently.
        /// </summary>
        public interface IErrorListener
        {
            /// <summary>
            /// On login errors and authorization errors
            /// </summary>
            /// <param name="e"> Exception </param>
            void OnLoginError(Exception e);

            /// <summary>
            /// On authorization refresh errors
            /// </summary>
            /// <param name="e"> Exception </param>
            void OnRefreshError(Exception e);
        }
    }
}
