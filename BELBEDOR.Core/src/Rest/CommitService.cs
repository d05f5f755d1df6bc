using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using BELBEDOR.Core.Rest.Internal;

namespace BELBEDOR.Core.Rest
{
  /// <summary>
  /// Reads commit records from the commits endpoint.
  /// </summary>
  public class CommitService
  {
    private const string PATH = "/delta/commits";

    private readonly RestClient restClient;

    internal CommitService(RestClient restClient)
    {
      this.restClient = restClient ?? throw new ArgumentNullException(nameof(restClient));
    }

    public async Task<Commit> GetCommitById(string commitId)
    {
      // The id is escaped so reserved characters stay inside one path segment.
      return await restClient.Get<Commit>($"{PATH}/{Uri.EscapeDataString(commitId)}");
    }

    public async Task<Commit> GetCommitByTrackingId(string trackingId)
    {
      // Only the first match is returned; no match gives null.
      return AsOptional(await GetListBy(new HttpQuery().Add("trackingId", trackingId)));
    }

    public async Task<Commit> GetCommitByChannelAndSuperprint(string channel, string superprint)
    {
      return AsOptional(await GetListBy(new HttpQuery().Add("channel", channel).Add("superprint", superprint)));
    }

    public async Task<List<Commit>> GetCommitsByChannel(string channel)
    {
      return await GetListBy(new HttpQuery().Add("channel", channel));
    }

    public async Task<string> GetCommitIdByTrackingId(string trackingId)
    {
      return (await GetCommitByTrackingId(trackingId))?.Superprint ?? "";
    }

    public async Task<bool> IsCommitted(string channelId, string superprint)
    {
      // True only when a matching commit has a non-empty CommitId.
      return !string.IsNullOrEmpty((await GetCommitByChannelAndSuperprint(channelId, superprint))?.CommitId ?? "");
    }

    private async Task<List<Commit>> GetListBy(HttpQuery query)
    {
      // A null body becomes an empty list, so callers never see null.
      return await restClient.Get<List<Commit>>($"{PATH}?{query}") ?? new List<Commit>();
    }

    private static Commit AsOptional(List<Commit> commits)
    {
      // Returns the first record, or null for an empty list.
      return commits.Count == 0 ? null : commits[0];
    }
  }
}
