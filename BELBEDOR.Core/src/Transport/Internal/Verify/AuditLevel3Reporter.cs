/*
 * Records verification results as level-3 audit entries under one tracking id and channel. Each
 * item becomes a refresh/verify AuditRequest. Its status comes from the method called, or from the
 * item's checks in Report, and its remarks are a JSON summary of those checks. Requests are queued
 * in a batch inserter and sent through the audit service; Flush pushes out whatever is still
 * queued.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using BELBEDOR.Core.Domain.Audit;
using BELBEDOR.Persistence;

namespace BELBEDOR.Core.Transport.Internal.Verify
{
    public class AuditLevel3Reporter : IVerificationReporter
    {
        private readonly string _trackingId;
        private readonly Channel _channel;
        private readonly IAuditService _auditService;
        private readonly AsyncBatchInserter<AuditRequest> _batcher;

        public AuditLevel3Reporter(string trackingId, Channel channel, IAuditService auditService)
        {
            _trackingId = Preconditions.CheckNotNull(trackingId, "Argument can't be null");
            _channel = Preconditions.CheckNotNull(channel, "Argument can't be null");
            _auditService = Preconditions.CheckNotNull(auditService, "Argument can't be null");
            // The batch size of 100 is handed to the inserter together with the flush callback.
            _batcher = new AsyncBatchInserter<AuditRequest>(100, Flush);
        }

        public Task Report(string correlationId, VerifiedItem item)
        {
            // Report derives the status: any failed check gives Failed, otherwise Success. The
            // other methods force their status regardless of the item.
            var status = ConvertToStatus(item);
            return report(correlationId, item, status);
        }

        public Task Success(string correlationId, VerifiedItem item)
        {
            return report(correlationId, item, Operation.Status.Success);
        }

        public Task Warning(string correlationId, VerifiedItem item)
        {
            return report(correlationId, item, Operation.Status.Warning);
        }

        public Task Info(string correlationId, VerifiedItem item)
        {
            return report(correlationId, item, Operation.Status.Info);
        }

        public Task Fail(string correlationId, VerifiedItem item)
        {
            return report(correlationId, item, Operation.Status.Failed);
        }

        public Task Flush()
        {
            return _batcher.Flush();
        }

        /// <summary>
        /// Sends one batch in a single CreateAudit call under the reporter's tracking id, so the
        /// user name is fetched once per batch.
        /// </summary>
        public async Task Flush(List<AuditRequest> audits)
        {
            await _auditService.CreateAudit(_trackingId, audits);
        }

        private Task report(string correlationId, VerifiedItem item, Operation.Status status)
        {
            // Every entry is tagged REFRESH with intent VERIFY and the reporter's channel name, so
            // the current-channel fallback applies only if that name is empty.
            var request = new AuditRequest
            {
                Level = AuditLevel.LEVEL_3,
                CorrelationId = correlationId,
                Channel = _channel.Name,
                Remarks = ConvertToRemarks(item),
                Status = status,
                Operation = AuditOperation.REFRESH,
                Intent = Types.Intent.VERIFY
            };
            return _batcher.Add(request);
        }

        private static Operation.Status ConvertToStatus(VerifiedItem item)
        {
            if (!item.IsAllOk())
            {
                return Operation.Status.Failed;
            }

            return Operation.Status.Success;
        }

        private static string ConvertToRemarks(VerifiedItem item)
        {
            // Example: metadata and fields ok but relations not gives
            // "metadata":"success","fields":"success","relations":"failed" plus the memo, as
            // indented JSON text.
            var json = new JObject
            {
                ["metadata"] = ConvertToString(item.MetadataOk),
                ["fields"] = ConvertToString(item.FieldsOk),
                ["relations"] = ConvertToString(item.RelationsOk),
                ["memo"] = item.Memo
            };
            return json.ToString();
        }

        private static string ConvertToString(bool value)
        {
            if (!value) return "failed";
            return "success";
        }
    }
}
