/*
 * Holds the settings shared across the client in a record whose defaults do nothing: an empty HTTP
 * client hook, an identity configuration hook, a no-op readiness service and metrics written
 * through a no-op formatter. A with-expression copies members by reference, so copies share
 * CertChain.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Net.Http;
using App.Metrics;
using BELBEDOR.Core.Transport;
using BELBEDOR.Core.Types;
using BELBEDOR.Persistence.KV;

namespace BELBEDOR.Core.Services
{
    /// <summary>
    /// Options for configuring the BELBEDOR.
    /// </summary>
    public record SharedOptions
    {
        public DataSourceType DataSourceType { get; set; }

        public ConnectorInfo ConnectorInfo { get; set; }

        public string ClientId { get; set; } = "";

        public string ClientSecret { get; set; } = "";

        public TimeZoneInfo ZoneId { get; set; } = TimeZoneInfo.Local;

        /// <summary>
        /// Called by DecorateHttpClient; the default leaves the client unchanged.
        /// </summary>
        public Action<HttpClient> HttpClientDecorator { get; set; } = httpClient => { };

        [Obsolete("Use property NativeItemsProviderV2")]
        public INativeItemsProvider? NativeItemsProvider { get; set; }

        public INativeItemsProviderV2? NativeItemsProviderV2 { get; set; }

        /// <summary>
        /// The default returns its input unchanged.
        /// </summary>
        public Func<Configuration, Configuration> ConfigurationDecorator { get; set; } = c => c;

        public INativeItemsUpdater? NativeItemsUpdater { get; set; }

        public INativeItemsUpdaterV2? NativeItemsUpdaterV2 { get; set; }

        public IReadinessService ReadinessService { get; set; } = new NoopReadinessService();

        public IMetricsRoot MetricsRoot { get; set; } = CreateDefaultMetricsRoot();

        public Store? Store { get; set; }

        public Store? CacheStore { get; set; }

        // Specify an alternative trust chain when making SSL connections
        public IList<string> CertChain { get; set; } = new List<string>();

        public SharedTransportFactory? Transport { get; set; }

        /// <summary>
        /// Changes the given client in place and hands back that same instance.
        /// </summary>
        internal HttpClient DecorateHttpClient(HttpClient httpClient)
        {
            HttpClientDecorator(httpClient);

            return httpClient;
        }

        [ExcludeFromCodeCoverage]
        private static IMetricsRoot CreateDefaultMetricsRoot()
        {
            var builder = new MetricsBuilder();

            builder.OutputMetrics.Using(new NoopFormatter());

            return builder.Build();
        }
    }
}
