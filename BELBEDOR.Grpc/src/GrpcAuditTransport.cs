/*
 * Sends audit records to the audit gRPC service over its duplex streaming audit call and turns the
 * replies back into domain Audit objects. The single-request path writes one message, closes the
 * request stream, then reads one reply on a background task raced against a 120-second delay. The
 * batch path writes every request before closing the stream and then collects replies as they
 * arrive. CreateAuditMessageFromRequest and MessageToDomain are the two mapping directions that
 * both paths share. When the server answers Unimplemented, the single-request path echoes the
 * request back as an Audit instead of failing.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Grpc.Core;
using BELBEDOR.Core;
using BELBEDOR.Core.Domain.Audit;
using BELBEDOR.Core.Transport;
using AuditMessage = BELBEDOR.Grpc.Lake.Audit.AuditMessage;
using AuditService = BELBEDOR.Grpc.Lake.Audit.AuditService;

namespace BELBEDOR.Grpc
{
    public class GrpcAuditTransport : IAuditTransport
    {
        /// <summary>
        /// Generated client shared by both paths; each call opens its own stream on it.
        /// </summary>
        private readonly AuditService.AuditServiceClient _auditService;

        public GrpcAuditTransport(AuditService.AuditServiceClient auditService)
        {
            _auditService = Preconditions.CheckNotNull(auditService, "Argument can't be null");
        }

        public async Task<Audit> CreateAudit(string trackingId, InternalAuditRequest request)
        {
            try
            {
                // Arguments are checked before any stream is opened.
                Preconditions.CheckNotNull(trackingId, "Argument can't be null");
                Preconditions.CheckNotNull(request, "Argument can't be null");

                return await InternalCreateAudit(trackingId, request);
            }
            catch (RpcException re)
            {
                // We treat an UNIMPLEMENTED exception as a "fake" audit as an easy way to support legacy systems.
                if (re.Status.StatusCode == StatusCode.Unimplemented)
                {
                    // The reply is built locally by mapping the request to a wire message and
                    // straight back. Fields only the server fills, such as Ordinal, Code and
                    // Cause, therefore keep their message defaults.
                    return MessageToDomain(CreateAuditMessageFromRequest(trackingId, request));
                }

                // Any other status is rethrown with its original stack.
                throw;
            }
        }

        public async Task<IList<Audit>> CreateAudit(string trackingId, ICollection<InternalAuditRequest> requests)
        {
            // The deadline scales with the batch at 120 seconds per request, so 3 requests give
            // 360 seconds for the whole stream and an empty batch gives a zero timeout.
            var timeout = TimeSpan.FromSeconds(120 * requests.Count);
            var deadline = DateTime.UtcNow.Add(timeout);
            var streamingCall = _auditService.audit(deadline: deadline);

            // All requests are written and the request stream is completed before any reply is
            // read.
            foreach (var req in requests)
            {
                await streamingCall.RequestStream.WriteAsync(CreateAuditMessageFromRequest(trackingId, req));
            }

            await streamingCall.RequestStream.CompleteAsync();

            var results = new List<Audit>();

            // Replies are read until the server ends the stream, so the result count depends on
            // what the server sends, not on requests.Count.
            while (await streamingCall.ResponseStream.MoveNext())
            {
                results.Add(MessageToDomain(streamingCall.ResponseStream.Current));
            }

            return results;
        }

        private async Task<Audit> InternalCreateAudit(string trackingId, InternalAuditRequest request)
        {
            // The same 120 seconds serves as the gRPC deadline and as the local wait below.
            var timeout = TimeSpan.FromSeconds(120);
            var deadline = DateTime.UtcNow.Add(timeout);

            var streamingCall = _auditService.audit(deadline: deadline);


            await streamingCall.RequestStream.WriteAsync(CreateAuditMessageFromRequest(trackingId, request));
            await streamingCall.RequestStream.CompleteAsync();

            // Reading runs on a separate task so it can be raced against a timer. The finally
            // disposes the call whether the read succeeds, throws or finds an empty stream.
            var aux = Task.Run(async () =>
            {
                try
                {
                    // An empty response stream is an error here, since exactly one reply is
                    // expected.
                    if (!await streamingCall.ResponseStream.MoveNext())
                    {
                        throw new Exception("grpc call did not return anything");
                    }
                    return streamingCall.ResponseStream.Current;
                }
                finally
                {
                    streamingCall.Dispose();
                }
            });

            // If the delay finishes first, a TimeoutException is thrown. The read task keeps
            // running and still disposes the call when it ends.
            if (await Task.WhenAny(aux, Task.Delay(timeout)) != aux)
            {
                throw new TimeoutException("Timeout waiting for result");
            }

            // Awaiting the finished task rethrows its failure, so an RpcException from the read
            // reaches CreateAudit's catch.
            var message = await aux;
            return MessageToDomain(message);
        }

        /// <summary>
        /// Ordinal, Code and Cause are not set here. MessageToDomain reads them, so only server
        /// replies carry real values for them.
        /// </summary>
        private static AuditMessage CreateAuditMessageFromRequest(string trackingId, InternalAuditRequest request)
        {
            return new AuditMessage
            {
                TrackingId = trackingId,
                AuditId = request.Id,
                AuditLevel = request.Level,
                Status = request.Status,
                TimeStamp = request.TimeStamp,
                Operation = request.Operation,
                Channel = request.Channel,
                FullyQualifiedName = request.FullyQualifiedName,
                Locator = request.Locator,
                CorrelationId = request.CorrelationId,
                Remarks = request.Remarks,
                Intent = request.Intent,
                Username = request.Username,
                Waypoint = request.Waypoint,
                Origin = request.Origin,
                Destination = request.Destination
            };
        }

        private static Audit MessageToDomain(AuditMessage msg)
        {
            // Status is the only field converted rather than copied: Operation.ParseStatus turns
            // the wire value into its domain form.
            return new Audit
            {
                AuditId = msg.AuditId,
                AuditLevel = msg.AuditLevel,
                Status = Operation.ParseStatus(msg.Status),
                Waypoint = msg.Waypoint,
                TimeStamp = msg.TimeStamp,
                TrackingId = msg.TrackingId,
                Operation = msg.Operation,
                Ordinal = msg.Ordinal,
                Origin = msg.Origin,
                Destination = msg.Destination,
                FullyQualifiedName = msg.FullyQualifiedName,
                Channel = msg.Channel,
                Locator = msg.Locator,
                CorrelationId = msg.CorrelationId,
                Username = msg.Username,
                Remarks = msg.Remarks,
                Intent = msg.Intent,
                Code = msg.Code,
                Cause = msg.Cause
            };
        }
    }
}
