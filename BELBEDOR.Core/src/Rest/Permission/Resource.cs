/*
 * Names the resources that permissions apply to; each member's EnumMember value is its string
 * form, which is not always just the name in lowercase, for example DATA_SOURCE is "datasource"
 * but EXTERNAL_ITEM is "externalItem".
 */
using System.Runtime.Serialization;

namespace BELBEDOR.Core.Rest.Permission
{
    public enum Resource
	{
		[EnumMember(Value = "permission")]
		PERMISSION,
		[EnumMember(Value = "commit")]
		COMMIT,
		[EnumMember(Value = "audit")]
		AUDIT,
		[EnumMember(Value = "externalItem")]
		EXTERNAL_ITEM,
		[EnumMember(Value = "datasource")]
		DATA_SOURCE,
		[EnumMember(Value = "datasourcetype")]
		DATA_SOURCE_TYPE,
		[EnumMember(Value = "partition")]
		PARTITION,
		[EnumMember(Value = "model")]
		MODEL,
		[EnumMember(Value = "clazz")]
		CLAZZ,
		[EnumMember(Value = "mapping")]
		MAPPING,
		[EnumMember(Value = "channel")]
		CHANNEL
	}
}
