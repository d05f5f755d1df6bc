/*
 * Builds a new HttpClient on each Create call from the options' certificate chain and the
 * configured REST endpoint as base address, then returns whatever the options' decorator makes of
 * it.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;

namespace BELBEDOR.Core.Services
{
    public class HttpClientFactory
    {
        private readonly Configuration _configuration;
        private readonly SharedOptions _options;

        public HttpClientFactory(Configuration configuration, SharedOptions options)
        {
            _configuration = Preconditions.CheckNotNull(configuration, "Argument can't be null");
            _options = Preconditions.CheckNotNull(options, "Argument can't be null");
        }

        public HttpClient Create()
        {
            // Each call creates its own handler, so clients from separate calls share no handler.
            var httpMessageHandler = HttpClientHandlerFactory.Create(_options.CertChain);
            // The client times out after 60 seconds and lists the vendor JSON media type before
            // plain JSON, neither with a quality value.
            return _options.DecorateHttpClient(
                new HttpClient(httpMessageHandler)
                {
                    BaseAddress = new Uri(_configuration.RestEndpoint),
                    Timeout = TimeSpan.FromSeconds(60),
                    DefaultRequestHeaders =
                    {
                        Accept =
                        {
                            new MediaTypeWithQualityHeaderValue("application/vnd.belbedor+json"),
                            new MediaTypeWithQualityHeaderValue("application/json")
                        }
                    }
                }
            );
        }
    }
}
