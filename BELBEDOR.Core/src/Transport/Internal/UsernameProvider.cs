/*
 * Reads the user name from the token's preferred_username claim and returns an empty string when
 * that claim yields null.
 */
using System.Threading.Tasks;
using BELBEDOR.Core.Auth;

namespace BELBEDOR.Core.Transport.Internal
{
    public class UsernameProvider
    {
        private readonly TokenProvider _tokenProvider;

        public UsernameProvider(TokenProvider tokenProvider)
        {
            _tokenProvider = Preconditions.CheckNotNull(tokenProvider, "Argument can't be null");
        }
        
        public async Task<string> GetUserName()
        {
            // A null token throws before parsing.
            return TokenParser.Parse(Preconditions.CheckNotNull(await _tokenProvider(), "token must not be null"))["preferred_username"]?.ToString() ?? "";
        }
    }
}
