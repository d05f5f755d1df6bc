/*
 * Performs a handshake. It builds a ticket from the options, sends it with protocol headers
 * through the handshake transport, and returns the ticket the server sends back. If that ticket
 * carries a tracking id, the call does not return until an audit with that id can be read, polling
 * through Retryer. Callers can therefore rely on the audit existing afterwards. Subject is
 * lower-cased the same way in the ticket, its hints and the headers.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Threading.Tasks;
using Google.Protobuf;
using NLog;
using BELBEDOR.Core.Auth;
using BELBEDOR.Core.Rest;
using BELBEDOR.Core.Transport.Internal.Format;
using BELBEDOR.Grpc.Service;

namespace BELBEDOR.Core.Transport.Internal
{
    public class InternalHandshakeService : IHandshakeService
    {
        internal static readonly Logger logger = LogManager.GetCurrentClassLogger();
        
        private readonly ConnectorInfo _connectorInfo;
        private readonly IHandshakeTransport _transport;
        private readonly ContentFormat _contentFormat;
        private readonly AuditService _auditService;

        public InternalHandshakeService(ConnectorInfo connectorInfo, IHandshakeTransport transport,
            ContentFormat contentFormat, AuditService auditService)
        {
            _connectorInfo = Preconditions.CheckNotNull(connectorInfo, "Argument can't be null");
            _transport = Preconditions.CheckNotNull(transport, "Argument can't be null");
            _contentFormat = Preconditions.CheckNotNull(contentFormat, "Argument can't be null");
            _auditService = Preconditions.CheckNotNull(auditService, "Argument can't be null");
        }

        public async Task<Ticket> Handshake(HandshakeOptions options)
        {
            var ticket = new Ticket
            {
                TrackingId = options.TrackingId ?? "",
                Hints = CreateHints(options),
                Channel = options.Channel.Name,
                Subject = options.Subject.ToString().ToLower(),
                CommitId = options.CommitId
            };
             
            var headers = CreateHeaders(options);
            
            var ticketMessage = await _transport.Handshake(ticket.AsProto(), options.MergeHeaders(headers));

            // The returned ticket, not the one sent, decides which tracking id to wait for, so an
            // id set by the server is awaited too.
            var finalTicket = Ticket.Of(ticketMessage);
            var trackingId = finalTicket.TrackingId;
            
            if (!string.IsNullOrEmpty(trackingId))
            {
                logger.Debug("waiting for trackingId={}", trackingId);
                await WaitForTrackingId(trackingId);
            }

            return finalTicket;
        }

        private async Task WaitForTrackingId(string trackingId)
        {
            // Each attempt throws AuditNotFoundException when nothing is found, and Retryer
            // retries that, as well as socket errors. Any other failure, or the TimeoutException
            // raised at the deadline, propagates out of Handshake.
            await new Retryer().ExecuteAsync(async () =>
            {
                var auditFound = await _auditService.GetByTrackingId(trackingId);
                if (auditFound == null)
                {
                    logger.Debug("Audit for trackingId={} not found, retrying..", trackingId);
                    throw new AuditNotFoundException($"audit for trackingId={trackingId} was not found");
                }
                
                logger.Debug("Audit for trackingId={} was found", trackingId);
            });
        }

        private ImmutableDictionary<string, object> CreateHeaders(HandshakeOptions options)
        {
            var headers = new Dictionary<string, Object>
            {
                { "content-type", "application/x-protobuf" },
                { "content-format", _contentFormat.Item },
                { "content-format-version", _contentFormat.Version },
                { "from", _connectorInfo.Name },
                { "subject", options.Subject.ToString().ToLower() },
                { "channel", options.Channel.Name }
            };
            if (!string.IsNullOrEmpty(options.TrackingId)) headers["tracking-id"] = options.TrackingId;

            return ImmutableDictionary.CreateRange(headers);
        }

        private static ImmutableDictionary<string, string> CreateHints(HandshakeOptions options)
        {
            var hints = new Dictionary<string, string>
            {
                { "head", options.CommitId },
                { "subject", options.Subject.ToString().ToLower()}
            };
            return ImmutableDictionary.CreateRange(hints);
        }
    }
}
