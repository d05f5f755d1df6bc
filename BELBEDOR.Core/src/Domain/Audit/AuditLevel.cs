/*
 * Three audit levels that Newtonsoft.Json writes as their EnumMember strings, for example LEVEL_1
 * as "level1".
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Runtime.Serialization;

namespace BELBEDOR.Core.Domain.Audit
{
	[JsonConverter(typeof(StringEnumConverter))]
	public enum AuditLevel
	{
		[EnumMember(Value = "level1")]
		LEVEL_1,
		[EnumMember(Value = "level2")]
		LEVEL_2,
		[EnumMember(Value = "level3")]
		LEVEL_3
	}
}
