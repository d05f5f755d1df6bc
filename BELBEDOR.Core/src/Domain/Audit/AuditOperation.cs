/*
 * The two audit operations, which Newtonsoft.Json writes as the strings "publish" and "refresh"
 * instead of numbers.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Runtime.Serialization;

namespace BELBEDOR.Core.Domain.Audit
{
	[JsonConverter(typeof(StringEnumConverter))]
	public enum AuditOperation
	{
		[EnumMember(Value = "publish")]
		PUBLISH,
		[EnumMember(Value = "refresh")]
		REFRESH
	}
}
