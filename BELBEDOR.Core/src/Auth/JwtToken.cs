/*
 * Deserialization target for the auth server's token response, mapping its snake_case fields. The
 * expiry values are lifetimes in seconds, and fields missing from the JSON keep 0 or an empty
 * string.
 */
using Newtonsoft.Json;

namespace BELBEDOR.Core.Auth
{
    public class JwtToken
    {
        [JsonProperty("expires_in")]
        public int ExpiresIn { get; set; }

        [JsonProperty("refresh_expires_in")]
        public int RefreshExpiresIn { get; set; }

        [JsonProperty("access_token")]
        public string AccessToken { get; set; } = "";

        [JsonProperty("refresh_token")]
        public string RefreshToken { get; set; } = "";
    }
}
