using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using BELBEDOR.Core.Auth;

namespace BELBEDOR.Core.Rest.Internal
{
    /// <summary>
    /// JSON calls against the REST endpoint the HttpClient is based on, each signed with a fresh
    /// bearer token. A status outside 2xx throws; an empty body gives default(T).
    /// </summary>
    public class RestClient
    {
        private const string JsonMediaType = "application/json";

        private readonly HttpClient _httpClient;
        private readonly TokenProvider _tokenProvider;

        public RestClient(HttpClient httpClient, TokenProvider tokenProvider)
        {
            _httpClient = Preconditions.CheckNotNull(httpClient, "Argument can't be null");
            _tokenProvider = Preconditions.CheckNotNull(tokenProvider, "Argument can't be null");
        }

        public Task<T> Get<T>(string uri)
        {
            return Send<T>(new HttpRequestMessage(HttpMethod.Get, uri));
        }

        public Task<T> Put<T>(string uri, object body)
        {
            return Send<T>(new HttpRequestMessage(HttpMethod.Put, uri)
            {
                Content = new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, JsonMediaType)
            });
        }

        private async Task<T> Send<T>(HttpRequestMessage request)
        {
            using (request)
            {
                request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", await _tokenProvider());
                using (var response = await _httpClient.SendAsync(request))
                {
                    await Preconditions.CheckResponseIsSuccess(response);
                    return JsonConvert.DeserializeObject<T>(await response.Content.ReadAsStringAsync());
                }
            }
        }
    }
}
