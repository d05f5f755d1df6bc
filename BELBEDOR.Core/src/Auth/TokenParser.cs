/*
 * Extracts the claims of a JWT without checking its signature. The token must have exactly three
 * dot-separated segments, and the middle one is decoded and parsed as a JSON object.
 */
using System;
using Newtonsoft.Json.Linq;

namespace BELBEDOR.Core.Auth
{
    public class TokenParser
    {
        public static JObject Parse(string token)
        {
            string[] tokenParts = token.Split('.');

            Preconditions.CheckState(tokenParts.Length == 3, () => new Exception("not a valid JWT token: " + token));

            string tokenClaimsBase64 = tokenParts[1];

            string tokenClaimsDecoded = Base64.DecodeAsString(tokenClaimsBase64);

            return JObject.Parse(tokenClaimsDecoded);
        }
    }
}
