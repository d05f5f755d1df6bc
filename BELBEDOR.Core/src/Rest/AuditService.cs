using System.Collections.Generic;
using System.Threading.Tasks;
using BELBEDOR.Core.Rest.Internal;
using BELBEDOR.Core.Domain.Audit;
using BELBEDOR.Core.Transport;
using System.Linq;

namespace BELBEDOR.Core.Rest
{
  /// <summary>
  /// REST-backed audit source, also used as the fallback audit transport.
  /// </summary>
  public class AuditService : IAuditTransport
  {
    private readonly RestClient _restClient;

    internal AuditService(RestClient restClient)
    {
      _restClient = Preconditions.CheckNotNull(restClient, "Argument can't be null");
    }

    public async Task<Operation.Status> GetStatusByTrackingId(string trackingId)
    {
      // A missing tracking id or no matching record gives Unknown instead of null.
      return (await GetByTrackingId(trackingId))?.Status ?? Operation.Status.Unknown;
    }

    public async Task<Domain.Audit.Audit> GetByTrackingId(string trackingId)
    {
      // Null or empty ids return null without a server call.
      if (string.IsNullOrEmpty(trackingId))
      {
        return null;
      }

      // Level1 records only, highest ordinal first, which PickLastAudit relies on.
      IList<Domain.Audit.Audit> audits = await FindAuditRecords(
        new Params()
          .AddFilter("auditLevel", "level1")
          .AddFilter("trackingId", trackingId)
          .SortBy("ordinal", Params.Sort.DESC)
      );

      return PickLastAudit(audits);
    }

    public async Task<IList<Domain.Audit.Audit>> FindAuditRecords(Params p)
    {
      string uri = $"/lake/tracking?{p.AsQueryString()}";
      // A null body from the server becomes an empty list.
      return await _restClient.Get<List<Domain.Audit.Audit>>(uri) ?? new List<Domain.Audit.Audit>();
    }

    public async Task<Domain.Audit.Audit> CreateAudit(string trackingId, InternalAuditRequest request)
    {
      Domain.Audit.Audit result = await _restClient.Put<Domain.Audit.Audit>($"/lake/tracking/{trackingId}", request);
      return Preconditions.CheckNotNull(result, "Argument can't be null");
    }

    public async Task<IList<Domain.Audit.Audit>> CreateAudit(string trackingId, ICollection<InternalAuditRequest> requests)
    {
      // Requests are sent concurrently; results keep the order of the requests.
      return
        (await Task.WhenAll(from request in requests select CreateAudit(trackingId, request)))
        .ToList();
    }

    /// <summary>
    /// Expects the list sorted by ordinal descending; among records sharing the first record's
    /// ordinal, the newest timestamp wins. Empty input returns null.
    /// </summary>
    protected static Domain.Audit.Audit PickLastAudit(IList<Domain.Audit.Audit> audits)
    {
      if (!audits.Any())
      {
        return null;
      }

      Domain.Audit.Audit latest = audits[0];

      return audits
        .Where(x => x.Ordinal == latest.Ordinal)
        .OrderByDescending(x => x.TimeStamp)
        .FirstOrDefault() ?? latest;
    }
  }
}
