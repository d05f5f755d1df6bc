/*
 * A metrics output formatter that writes nothing: WriteAsync returns a completed task without
 * touching the stream. It still reports a media type and a field set to callers that read them.
 */
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using App.Metrics.Formatters;

namespace BELBEDOR.Core.Services
{
    internal class NoopFormatter : IMetricsOutputFormatter
    {
        public Task WriteAsync(Stream output, App.Metrics.MetricsDataValueSource metricsData,    
            CancellationToken cancellationToken = default(CancellationToken))
        {
            return Task.CompletedTask;
        }

        public MetricsMediaTypeValue MediaType { get; } = new MetricsMediaTypeValue("application", "vnd.appmetrics.metrics","v1","noop");

        /// <summary>
        /// Settable, and starts as a default MetricFields instance.
        /// </summary>
        public App.Metrics.MetricFields MetricFields { get; set; } = new App.Metrics.MetricFields();
    }
}
