/*
 * Lists the request intents and has Newtonsoft.Json read and write each one as the hyphenated
 * lowercase string given in its EnumMember attribute instead of a number.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Runtime.Serialization;

namespace BELBEDOR.Core.Types
{
	/// <summary>
	/// StringEnumConverter honours EnumMember values, so FULL_PUBLISH becomes "full-publish";
	/// without it, members would be written as integers that shift when members are reordered.
	/// </summary>
	[JsonConverter(typeof(StringEnumConverter))]
	public enum Intent
	{
		/// <summary>
		/// Values go on the wire as these strings, so changing one changes the protocol.
		/// </summary>
		[EnumMember(Value = "full-publish")]
		FULL_PUBLISH,
		[EnumMember(Value = "full-refresh")]
		FULL_REFRESH,
		[EnumMember(Value = "full-sync")]
		FULL_SYNC,
		[EnumMember(Value = "partial-publish")]
		PARTIAL_PUBLISH,
		[EnumMember(Value = "partial-refresh")]
		PARTIAL_REFRESH,
		[EnumMember(Value = "partial-sync")]
		PARTIAL_SYNC,
		/// <summary>
		/// Unlike its partial counterpart, this wire name carries no "full-" prefix.
		/// </summary>
		[EnumMember(Value = "upgrade")]
		UPGRADE,
		[EnumMember(Value = "partial-upgrade")]
		PARTIAL_UPGRADE,
		[EnumMember(Value = "verify")]
		VERIFY,
		[EnumMember(Value = "rebase")]
		REBASE,
		[EnumMember(Value = "handshake")]
		HANDSHAKE,
		[EnumMember(Value = "subscribe")]
		SUBSCRIBE,
		[EnumMember(Value = "unsubscribe")]
		UNSUBSCRIBE,
		[EnumMember(Value = "edit")]
		EDIT,
		[EnumMember(Value = "diff")]
		DIFF,
		[EnumMember(Value = "merge")]
		MERGE,
		[EnumMember(Value = "compare")]
		COMPARE,
		[EnumMember(Value = "meld")]
		MELD,
		[EnumMember(Value = "rewind")]
		REWIND,
		[EnumMember(Value = "reconcile")]
		RECONCILE,
		[EnumMember(Value = "replay")]
		REPLAY,
		[EnumMember(Value = "frame")]
		FRAME,
		/// <summary>
		/// The C# name uses an underscore where the wire string uses a hyphen.
		/// </summary>
		[EnumMember(Value = "com-check")]
		COM_CHECK,
		/// <summary>
		/// Fallback intent.
		/// </summary>
		[EnumMember(Value = "unknown")]
		UNKNOWN
	}
}
