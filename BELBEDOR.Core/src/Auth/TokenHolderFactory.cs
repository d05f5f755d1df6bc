/*
 * Builds a TokenHolder from existing JWT access and refresh tokens by reading the iat and exp
 * claims of each.
 */
using System;
using Newtonsoft.Json.Linq;

namespace BELBEDOR.Core.Auth
{
    public class TokenHolderFactory
    {
        public TokenHolder BuildTokenHolder(string accessToken, string refreshToken)
        {
            JObject tokenClaims = TokenParser.Parse(accessToken);
            // A missing iat or exp claim counts as 0 epoch seconds.
            int tokenIssueTime = tokenClaims["iat"]?.Value<int>() ?? 0;
            DateTime accessIssuedAt = DateTimeOffset.FromUnixTimeSeconds(tokenIssueTime).UtcDateTime;
            // The lifetime is exp minus iat; for example, iat 1000 and exp 1300 give 300 seconds.
            int tokenExpires = (tokenClaims["exp"]?.Value<int>() ?? 0) - tokenIssueTime;

            JObject refreshClaims = TokenParser.Parse(refreshToken);
            int refreshIssueTime = refreshClaims["iat"]?.Value<int>() ?? 0;
            DateTime refreshIssuedAt = DateTimeOffset.FromUnixTimeSeconds(refreshIssueTime).UtcDateTime;
            int refreshExpiresIn = (refreshClaims["exp"]?.Value<int>() ?? 0) - refreshIssueTime;

            // Both lifetimes are measured from the earlier of the two issue times, so the computed
            // expiries are never later than the exp claims. With a refresh iat of 990, the access
            // token above counts as expiring at 1290.
            return new TokenHolder(accessToken,
                tokenExpires,
                refreshToken,
                refreshExpiresIn,
                accessIssuedAt < refreshIssuedAt ? accessIssuedAt : refreshIssuedAt);
        }
    }
}
