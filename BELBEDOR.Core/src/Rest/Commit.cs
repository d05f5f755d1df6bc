/*
 * Holds one commit's metadata as an immutable record whose properties are each bound to a
 * camelCase JSON key through Newtonsoft's JsonProperty; being a record, two instances compare
 * equal when every field matches.
 */
using Newtonsoft.Json;

namespace BELBEDOR.Core.Rest;

public record Commit
{
    [JsonProperty("handle")]
    public string Handle { get; init; } = "";


    [JsonProperty("commitId")]
    public string CommitId { get; init; } = "";


    [JsonProperty("checksum")]
    public string Checksum { get; init; } = "";


    [JsonProperty("superprint")]
    public string Superprint { get; init; } = "";


    [JsonProperty("parentId")]
    public string ParentId { get; init; } = "";


    /// <summary>
    /// The only non-string field has no initializer, so a missing JSON key leaves it at 0, while a
    /// missing string key stays empty rather than null.
    /// </summary>
    [JsonProperty("timestamp")]
    public long Timestamp { get; init; } 


    [JsonProperty("trackingId")]
    public string TrackingId { get; init; } = "";


    [JsonProperty("channel")]
    public string Channel { get; init; } = "";


    [JsonProperty("commitDevice")]
    public string CommitDevice { get; init; } = "";


    [JsonProperty("commitIntent")]
    public string CommitIntent { get; init; } = "";


    [JsonProperty("committer")]
    public string Committer { get; init; } = "";


    [JsonProperty("transformFunction")]
    public string TransformFunction { get; init; } = "";


    [JsonProperty("tag")]
    public string Tag { get; init; } = "";
};
