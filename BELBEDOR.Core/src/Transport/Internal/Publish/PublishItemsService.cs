/*
 * Streams a set of item protos to the publish transport and records them in a per-channel
 * write-only store. The three-argument Publish opens the store and adds a correlation-id fallback.
 * It then commits the store under the ticket's commit id, or rolls it back on error. The
 * four-argument Publish builds headers, starts a streamer and sends a numbered envelope for each
 * item while recording payload size metrics. It then awaits the response ticket and adds publish
 * info to it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using App.Metrics;
using App.Metrics.Counter;
using App.Metrics.Filters;
using App.Metrics.Filtering;
using App.Metrics.Histogram;
using BELBEDOR.Grpc.Service;
using BELBEDOR.Core.Dto;
using BELBEDOR.Core.Enumerator;
using BELBEDOR.Core.Extensions;
using BELBEDOR.Core.Internal;
using BELBEDOR.Core.Locator;
using BELBEDOR.Core.Transport.Internal.Format;
using BELBEDOR.Core.Transport.Internal.Items.Store.Item;
using BELBEDOR.Core.Transport.Internal.Refresh.Store;

namespace BELBEDOR.Core.Transport.Internal.Publish
{
    public class PublishItemsService
    {
        private static readonly NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();

        private readonly ConnectorInfo _connectorInfo;
        private readonly IMetricsRoot _metrics;
        private readonly IPublishTransport _transport;
        private readonly ContentFormat _contentFormat;
        private readonly HistogramOptions _histogramPayloadByteSize;
        private readonly CounterOptions _counterTotalByteSize;
        private readonly WriteOnlyItemStoreFactory _itemStoreFactory;
        private readonly ItemEnvelopesFactory _envelopesFactory;

        public PublishItemsService(
            ConnectorInfo connectorInfo,
            IMetricsRoot metrics,
            IPublishTransport transport,
            ContentFormat contentFormat,
            WriteOnlyItemStoreFactory itemStoreFactory,
            ItemEnvelopesFactory envelopesFactory)
        {
            _histogramPayloadByteSize = new HistogramOptions { Name = "publish.item.payload.byteSize", MeasurementUnit = Unit.Bytes };
            _counterTotalByteSize = new CounterOptions { Name = "publish.item.payload.totalByteSize", MeasurementUnit = Unit.Bytes };

            _connectorInfo = Preconditions.CheckNotNull(connectorInfo, "Argument can't be null");
            _metrics = Preconditions.CheckNotNull(metrics, "Argument can't be null");
            _transport = Preconditions.CheckNotNull(transport, "Argument can't be null");
            _contentFormat = Preconditions.CheckNotNull(contentFormat, "Argument can't be null");
            _itemStoreFactory = Preconditions.CheckNotNull(itemStoreFactory, "Argument can't be null");
            _envelopesFactory = Preconditions.CheckNotNull(envelopesFactory, "Argument can't be null");
        }

        public async Task<Ticket> Publish(string commitId, PublishOptions opts, SizedEnumerable<ItemProto> items)
        {
            // A store is opened per call. It is committed only after the publish returns and is
            // rolled back if anything escapes, including a failure in Commit itself.
            WriteOnlyItemStore itemsStore = _itemStoreFactory.Create(opts.Channel);
            try
            {
                Ticket ticket = await Publish(commitId, DecorateOptions(opts), items, itemsStore);
                itemsStore.Commit(ticket.CommitId);

                return ticket;
            }
            catch (Exception e)
            {
                logger.Error(e, "error during publish");
                itemsStore.Rollback();
                // Per-item failures inside the send loop go to opts.HandleException, so they reach
                // this handler only if that call throws.
                throw;
            }
        }

        private PublishOptions DecorateOptions(PublishOptions opts)
        {
            Func<ItemLocator, string> fallback = _envelopesFactory.CreateCorrelationIdFunc(opts.Channel);
            // The with expression leaves the caller's options untouched; only the copy gets the
            // wrapped function.
            return opts with
            {
                LocatorToCorrelationId = (locator) =>
                {
                    String correlationId = opts.LocatorToCorrelationId(locator);
                    // Example: if the caller's function returns null or an empty string for a
                    // locator, the channel's factory function supplies the id instead.
                    if (string.IsNullOrEmpty(correlationId)) return fallback(locator);

                    return correlationId;
                }
            };
        }

        public async Task<Ticket> Publish(string commitId, PublishOptions opts, SizedEnumerable<ItemProto> items, WriteOnlyItemStore itemsStore)
        {
            Channel channel = opts.Channel;
            logger.Debug("items count={Count}", items.Size);

            // An empty set returns an Empty ticket through AfterPublish without starting the
            // transport or touching the store.
            if (items.Size == 0)
            {
                logger.Debug("no publish for 0 items");
                return opts.AfterPublish(new Ticket
                {
                    TrackingId = "",
                    Status = Operation.Status.Empty,
                    Remarks = "Publishing 0 items is not supported"
                });
            }

            // The base headers, plus an optional tracking-id, get the commit id, transport type,
            // content format and intent added. None of these names is a base key, so the immutable
            // Add calls do not collide.
            opts = opts.MergeHeaders(CreateHeaders(opts, channel, items.Size)
                .Add("head", commitId)
                .Add("medium", _transport.Type)
                .Add("content-format", _contentFormat.Item)
                .Add("content-format-version", _contentFormat.Version)
                .Add("intent", opts.GetPublishIntent().ToEnumMemberAttrValue()));

            var streamer = _transport.Start(opts);
            try
            {
                var seq = 1;
                int totalBytes = 0;

                opts.BeforePublish();
                opts.BeforePublishWithItemCount(items.Size);

                IMeasureMetrics metricsMeasure = _metrics.Measure;
                var filter = new MetricsFilter().WhereNameStartsWith("publish.item.payload");

                // For anything but a full publish, the items stored under the given commit are
                // copied in first, so the store starts from that commit before this run's items
                // are saved.
                if (opts.FullPublish == false)
                {
                    itemsStore.CopyFrom(commitId);
                }

                var batchLogger = BatchLoggerFactory.CreateBatchLogger("publish", logger, 10000);
                // One buffer is reused for each metrics report and is only really closed after the
                // loop.
                var stream = new NonCloseableMemoryStream();

                foreach (ItemProto itemProto in items)
                {
                    batchLogger.Tick();
                    try
                    {
                        // Each payload size feeds the histogram and raises the total counter. The
                        // counter is lowered by the same sum after the loop, so it counts only the
                        // bytes of the publish in progress.
                        int size = itemProto.CalculateSize();
                        totalBytes += size;
                        metricsMeasure.Histogram.Update(_histogramPayloadByteSize, size);
                        metricsMeasure.Counter.Increment(_counterTotalByteSize, size);

                        var correlationId = opts.GetCorrelationId(itemProto.Locator);
                        var payload = itemProto.ToByteArray();

                        itemsStore.Save(itemProto);

                        // Example: the first sent item gets SequenceNo "1" and the next "2". seq
                        // only advances once an envelope is built, so an item that fails before
                        // that leaves no gap. The fingerprint digests the bare proto bytes,
                        // without the metadata header.
                        var envelope = new ExternalItemClientEnvelope
                        {
                            Fingerprint = Digester.Digest(payload),
                            SequenceNo = (seq++).ToString(),
                            CorrelationId = correlationId
                        };
                        itemProto.SetToEnvelope(envelope);

                        opts.BeforePublish(envelope);

                        // Before each send, the metrics named publish.item.payload are formatted
                        // and, when not blank, written to the console.
                        await runMetricsReporter(filter, stream);

                        await streamer.OnNext(envelope);
                        logger.Trace("published={Envelope}", envelope);
                    }
                    catch (Exception e)
                    {
                        logger.Error(e, "error during publish");
                        opts.HandleException(e);
                    }
                }

                // EnableForceClose must come first; without it, Close and Dispose on this stream
                // do nothing.
                stream.EnableForceClose();
                stream.Close();
                stream.Dispose();

                batchLogger.Done();
                metricsMeasure.Counter.Decrement(_counterTotalByteSize, totalBytes);

                logger.Debug("getting response");
                var stopwatch = new Stopwatch().Start("response");
                TicketMessage response = await streamer.GetResponse(opts.Timeout);
                if (logger.IsDebugEnabled)
                    logger.Debug("got response in {}", Stopwatch.FormatDuration(stopwatch.Stop("response")));

                var ticket = Ticket.Of(Decorate(response, opts, items.Size));
                logger.Debug("publish done: ticket={}", ticket);

                return opts.AfterPublish(ticket);
            }
            finally
            {
                // The streamer is disposed on every path, including when waiting for the response
                // throws.
                streamer?.Dispose();
            }
        }

        private static TicketMessage Decorate(TicketMessage ticket, PublishOptions opts, long itemsCount)
        {
            // Example: a delta publish of 3 items adds sdk__deltaPublish "true" and
            // sdk__publishItemsCount "3" to the ticket's Info, which is changed in place and
            // returned.
            ticket.Info["sdk__deltaPublish"] = opts.DeltaPublish.ToString().ToLower();
            ticket.Info["sdk__publishItemsCount"] = itemsCount.ToString();
            return ticket;
        }


        private async Task runMetricsReporter(IFilterMetrics filter, MemoryStream stream)
        {
            // Truncating first drops the previous report, so each call prints only the current
            // snapshot.
            stream.SetLength(0);
            MetricsDataValueSource dataValueSource = _metrics.Snapshot.Get(filter);
            await _metrics.DefaultOutputMetricsFormatter.WriteAsync(stream, dataValueSource);
            string value = Encoding.UTF8.GetString(stream.ToArray());
            if (value.Trim() != "")
            {
                Console.WriteLine(value);
            }
        }

        private IDictionary<string, object> CreateBaseHeaders(Channel channel, long size)
        {
            // The pointers span the whole range. For 3 items, start-pointer is 1 and seek-pointer
            // and end-pointer are both 3, matching sequence numbers 1 to 3.
            return new Dictionary<string, object>
            {
                {"subject", "publish"},
                {"content-type", "application/x-protobuf"},
                {"from", _connectorInfo.Name},
                {"to", "digitalThread"},
                {"direction", "inbound"},
                {"channel", channel.Name},
                {"start-pointer" , 1},
                {"seek-pointer" , size},
                {"end-pointer" , size},
                {"datasource" , channel.DataSource}
            };
        }

        private System.Collections.Immutable.ImmutableDictionary<string, object> CreateHeaders(PublishOptions opts, Channel channel, long size)
        {
            var originalHeaders = System.Collections.Immutable.ImmutableDictionary.CreateRange(CreateBaseHeaders(channel, size));

            // A tracking id is added only when the options carry a non-empty one.
            if (string.IsNullOrEmpty(opts.TrackingId)) return originalHeaders;

            return originalHeaders.SetItemIfNotPresent("tracking-id", opts.TrackingId);
        }
    }

    /// <summary>
    /// Close and Dispose are ignored until EnableForceClose sets the flag, so a close while writing
    /// a report does not end the stream's reuse.
    /// </summary>
    public class NonCloseableMemoryStream : MemoryStream
    {
        public bool _forceClose;
        public void EnableForceClose()
        {
            _forceClose = true;
        }
        public override void Close()
        {
            if (_forceClose)
            {
                base.Close();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (_forceClose)
            {
                base.Dispose(disposing);
            }
        }
    }
}
