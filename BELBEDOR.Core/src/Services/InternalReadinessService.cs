/*
 * Runs a readiness check before a refresh and records audits for readiness results and for the end
 * of refresh and verify runs. CheckReadinessForRefresh builds ReadinessOptions and hands them to
 * CheckAndReportReadiness. That method asks IReadinessService for a response, turns it into an
 * AuditRequest, sends it to IAuditService, and throws NotReadyException for an unready status. The
 * two Report methods build their own AuditRequest and enrich it from any exception through
 * ApplyFromException. Every public step except CheckReadinessForRefresh returns without doing
 * anything when the configured version is below 7.0.0.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using NLog;
using BELBEDOR.Core.Domain.Audit;
using BELBEDOR.Core.Exceptions;
using BELBEDOR.Core.Transport;
using BELBEDOR.Core.Types;
using static BELBEDOR.Core.Preconditions;
using static BELBEDOR.Core.MoreObjects;

namespace BELBEDOR.Core.Services
{
    internal class InternalReadinessService
    {
        private static readonly ILogger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Lowest configuration version that takes part in readiness checks and audits. Older
        /// versions log at debug level and skip.
        /// </summary>
        private static readonly Version SupportedFrom = new Version(7, 0, 0);

        private readonly Version _version;
        private readonly IAuditService _auditService;
        private readonly IReadinessService _readinessService;

        public InternalReadinessService(Configuration cfg, IAuditService auditService, IReadinessService readinessService)
        {
            _version = CheckNotNull(cfg, "Argument can't be null").Version;
            _auditService = CheckNotNull(auditService, "Argument can't be null");
            _readinessService = CheckNotNull(readinessService, "Argument can't be null");
        }

        /// <summary>
        /// A refresh without a tracking id gets no readiness check. Sync intents are checked for
        /// the STAGING lifecycle and all other intents for NONE.
        /// </summary>
        public Task CheckReadinessForRefresh(RefreshOptions opts)
        {
            if (string.IsNullOrEmpty(opts.TrackingId))
            {
                return Task.CompletedTask;
            }

            return CheckAndReportReadiness(new ReadinessOptions
            {
                Channel = opts.MustGetChannel(),
                Intent = opts.Intent,
                Operation = AuditOperation.REFRESH,
                TrackingId = opts.TrackingId ?? ""
            }, opts.Intent.IsSync()
                ? AdapterLifecycle.STAGING
                : AdapterLifecycle.NONE);
        }
        /// <summary>
        /// Gives up quietly on an old version, an empty tracking id or a null response, as
        /// NoopReadinessService returns. Otherwise it audits before throwing, so an unready result
        /// is recorded even though the caller sees an exception.
        /// </summary>
        public async Task CheckAndReportReadiness(ReadinessOptions opts, AdapterLifecycle lifecycle)
        {
            if (_version < SupportedFrom)
            {
                logger.Debug("readiness check skipped for version: {Version}", _version);
                return;
            }

            if (string.IsNullOrEmpty(opts.TrackingId))
            {
                return;
            }

            // Never throws for a failing readiness service. CheckReadiness turns the exception
            // into a response, and that response is audited as unready.
            var response = await CheckReadiness(lifecycle, opts.Channel);
            logger.Debug("readiness response: {}", response);

            if (response == null)
            {
                return;
            }

            await _auditService.CreateAudit(opts.TrackingId, ConvertToAuditRequest(opts, response));

            if (ReadyStatus.UNREADY.Equals(response.Status))
            {
                throw new NotReadyException(response);
            }
        }

        /// <summary>
        /// Puts the refresh counters into the audit twice: as multi-line remarks text and as
        /// metadata keys. For example, with 3 created and 1 dropped, the remarks contain "created:
        /// 3" and the metadata has "created" set to "3". Unlike the readiness path, it has no
        /// tracking-id guard.
        /// </summary>
        public async Task ReportRefreshDone(Operation.Status status, RefreshOptions opts, Exception ex)
        {
            if (_version < SupportedFrom)
            {
                logger.Debug("reporting end of refresh skipped for version: {Version}", _version);
                return;
            }


            var remarks =
                $"dropped: {opts.Stats.GetDropped()}\n" +
                $"created: {opts.Stats.GetCreated()}\n" +
                $"updated: {opts.Stats.GetUpdated()}\n" +
                $"deleted: {opts.Stats.GetDeleted()}\n" +
                $"exception: {opts.Stats.GetException()}";
            var metadata = new Dictionary<string, string>
            {
                {"dropped", opts.Stats.GetDropped().ToString()},
                {"deleted", opts.Stats.GetDeleted().ToString()},
                {"created", opts.Stats.GetCreated().ToString()},
                {"updated", opts.Stats.GetUpdated().ToString()},
                {"exception", opts.Stats.GetException().ToString()}
            };
            var auditRequest = new AuditRequest
            {
                Status = status,
                Channel = CheckNotNull(opts.Channel.Name, "Argument can't be null"),
                Operation = AuditOperation.REFRESH,
                Intent = opts.Intent,
                Remarks = remarks,
                Metadata = metadata
            };

            await ApplyExceptionAndReport(opts, ex, auditRequest);
        }

        /// <summary>
        /// Builds the same audit shape as ReportRefreshDone, without stats, remarks or metadata.
        /// </summary>
        public async Task ReportVerifyDone(Operation.Status status, RefreshOptions opts, Exception ex)
        {
            if (_version < SupportedFrom)
            {
                logger.Debug("reporting end of verify skipped for version: {Version}", _version);
                return;
            }

            var auditRequest = new AuditRequest
            {
                Status = status,
                Channel = CheckNotNull(opts.Channel.Name, "Argument can't be null"),
                Operation = AuditOperation.REFRESH,
                Intent = opts.Intent
            };

            await ApplyExceptionAndReport(opts, ex, auditRequest);
        }

        /// <summary>
        /// Exception details are merged only when an exception was passed. The audit is then sent
        /// under the options' tracking id.
        /// </summary>
        private async Task ApplyExceptionAndReport(RefreshOptions opts, Exception ex, AuditRequest auditRequest)
        {
            if (ex != null)
            {
                auditRequest = ApplyFromException(ex, auditRequest);
            }

            await _auditService.CreateAudit(opts.TrackingId, auditRequest);
        }

        /// <summary>
        /// Turns any exception from the readiness service into a ReadyResponse that carries the
        /// exception. The exception's own code is used when it has one, otherwise the fixed
        /// fallback in GetCode.
        /// </summary>
        private async Task<ReadyResponse> CheckReadiness(AdapterLifecycle lifecycle, Channel channel)
        {
            try
            {
                return await _readinessService.CheckReadiness(lifecycle, channel);
            }
            catch (Exception e)
            {
                return new ReadyResponse
                {
                    Remarks = e.Message,
                    Code = GetCode(e),
                    Cause = GetCauseMsg(e),
                    Exception = e
                };
            }
        }

        /// <summary>
        /// A response that holds an exception is audited as Unready whatever its Status. Missing
        /// remarks, code and cause become empty strings, so ApplyFromException sees them as empty
        /// and may fill them.
        /// </summary>
        private static AuditRequest ConvertToAuditRequest(ReadinessOptions opts, ReadyResponse response)
        {
            return ApplyFromException(response.Exception, new AuditRequest
            {
                Status = response.Exception != null
                    ? Operation.Status.Unready
                    : AsOperationStatus(response.Status),
                Channel = opts.Channel.Name,
                Operation = opts.Operation,
                Intent = opts.Intent,
                Remarks = FirstNonNull(response.Remarks, ""),
                Code = FirstNonNull(response.Code, ""),
                Cause = FirstNonNull(response.Cause, ""),
                Metadata = response.Metadata
            });
        }

        /// <summary>
        /// Returns an enriched copy through with-expressions and copies the metadata into a new
        /// dictionary, so the passed request and its dictionary stay unchanged. Fields that are
        /// already set are kept.
        /// </summary>
        private static AuditRequest ApplyFromException(Exception exception, AuditRequest request)
        {
            if (exception == null)
            {
                return request;
            }

            var metadata = new Dictionary<string, string>(request.Metadata);

            var msg = FirstNonNull(exception.Message, exception.GetType().FullName);
            // Captured before Cause is filled, so the inner-exception branch below can still
            // replace it. For example, an exception "timeout" with inner "socket closed" and no
            // prior cause ends with Cause "socket closed" and Remarks "timeout".
            var emptyCause = string.IsNullOrEmpty(request.Cause);
            if (emptyCause)
            {
                request = request with {Cause = msg};
            }

            if (string.IsNullOrEmpty(request.Code))
            {
                request = request with {Code = exception.GetCode() ?? string.Empty};
            }

            if (string.IsNullOrEmpty(request.Remarks))
            {
                request = request with {Remarks = msg};
            }

            metadata["exception_message"] = msg;
            metadata["exception_stacktrace"] = exception.StackTrace ?? "";

            var innerException = exception.InnerException;

            if (innerException != null)
            {
                metadata["cause_message"] = innerException.Message;
                metadata["cause_stacktrace"] = innerException.StackTrace ?? "";

                if (emptyCause)
                {
                    request = request with {Cause = GetMsg(innerException)};
                }
            }

            return request with {Metadata = metadata};
        }

        /// <summary>
        /// Any status other than ready or unready throws. A response built from an exception is
        /// audited as unready without coming here.
        /// </summary>
        private static Operation.Status AsOperationStatus(ReadyStatus responseStatus) =>
            responseStatus switch
            {
                ReadyStatus.READY => Operation.Status.Ready,
                ReadyStatus.UNREADY => Operation.Status.Unready,
                _ => throw new ArgumentOutOfRangeException(nameof(responseStatus), responseStatus, null)
            };

        /// <summary>
        /// For an ICodeAware exception that wraps another, the inner exception's message is used as
        /// the cause. Any other exception uses its own message.
        /// </summary>
        private static string GetCauseMsg(Exception e)
        {
            switch (e)
            {
                case ICodeAware _ when e.InnerException != null:
                    return GetMsg(e.InnerException);
                default:
                    return GetMsg(e);
            }
        }

        private static string GetMsg(Exception e) => FirstNonNull(e.Message, e.GetType().FullName);

        private static string GetCode(Exception exception) => exception.GetCode() ?? "72109";
    }
}
