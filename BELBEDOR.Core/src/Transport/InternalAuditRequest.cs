/*
 * Wraps an audit request with a client id and user name, and turns them into the flat JSON shape
 * that Newtonsoft.Json writes. Each serialized field is either a constant or read on every access
 * from those three inputs.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using BELBEDOR.Core.Domain.Audit;
using BELBEDOR.Core.Extensions;

namespace BELBEDOR.Core.Transport;

public record InternalAuditRequest(AuditRequest request, string clientId, string userName)
{
	/// <summary>
	/// The three inputs are hidden from JSON, so only the named properties below appear in the
	/// output.
	/// </summary>
	[JsonIgnore]
	public AuditRequest request { get; init; } = request;

	[JsonIgnore]
	public string clientId { get; init; } = clientId;

	[JsonIgnore]
	public string userName { get; init; } = userName;

	#region Internal properties

	/// <summary>
	/// Waypoint and Destination are fixed, so every serialized request carries the same two values.
	/// </summary>
	[JsonProperty("waypoint")]
	public string Waypoint => "connector";

	[JsonProperty("destination")]
	public string Destination => "platform";

	/// <summary>
	/// The origin comes from the client id, not from the wrapped request.
	/// </summary>
	[JsonProperty("origin")]
	public string Origin => clientId;

	[JsonProperty("username")]
	public string Username => userName;

	[JsonProperty("auditId")]
	public string Id => request.Id;

	[JsonProperty("timeStamp")]
	public long TimeStamp => request.TimeStamp;

	/// <summary>
	/// The enum values are written as strings produced by ToEnumMemberAttrValue.
	/// </summary>
	[JsonProperty("auditLevel")]
	public string Level => request.Level.ToEnumMemberAttrValue();

	[JsonProperty("status")]
	public string Status => request.Status.ToEnumMemberAttrValue();

	[JsonProperty("operation")]
	public string Operation => request.Operation.ToEnumMemberAttrValue();

	[JsonProperty("intent")]
	public string Intent => request.Intent.ToEnumMemberAttrValue();

	[JsonProperty("channel")]
	public string Channel => request.Channel;

	[JsonProperty("fullyQualifiedName")]
	public string FullyQualifiedName => request.FullyQualifiedName;

	[JsonProperty("locator")]
	public string Locator => request.Locator;

	[JsonProperty("correlationId")]
	public string CorrelationId => request.CorrelationId;

	[JsonProperty("remarks")]
	public string Remarks => request.Remarks;

	[JsonProperty("cause")]
	public string Cause => request.Cause;

	[JsonProperty("code")]
	public string Code => request.Code;

	[JsonProperty("metadata")]
	public IDictionary<string, string> Metadata => request.Metadata;

	#endregion
}
