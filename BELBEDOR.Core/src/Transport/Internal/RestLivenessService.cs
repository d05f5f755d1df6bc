/*
 * Checks liveness by sending GET to the server's configuration endpoint and reading the status
 * code.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using BELBEDOR.Core.Services;

namespace BELBEDOR.Core.Transport.Internal
{
    public class RestLivenessService : LivenessService
    {
        private readonly HttpClient _httpClient;
        private readonly string _endpoint;
        
        public RestLivenessService(HttpClient httpClient, string endpoint)
        {
            _httpClient = Preconditions.CheckNotNull(httpClient, "Argument can't be null");
            Preconditions.CheckNotNull(endpoint, "Argument can't be null");
            // The suffix is appended as is, so an endpoint ending in a slash yields a double
            // slash.
            _endpoint = endpoint + "/sys/.well-known/configuration";
        }

        public async Task<bool> isLive()
        {
            var response = await _httpClient.GetAsync(_endpoint);
            var statusCode = (int)response.StatusCode;

            // Codes 200 through 300 inclusive count as live, so 204 is live and 404 is not. A
            // network failure throws rather than returning false.
            return statusCode >= 200 && statusCode <= 300;
        }
    }
}
