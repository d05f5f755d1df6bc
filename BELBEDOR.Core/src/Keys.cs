/*
 * Defines shared string constants so each key is spelled in one place. Most are lowercase
 * hyphenated names such as "tracking-id" and "commit-handle"; Blank and NotAvailable begin with an
 * underscore, and Hostname is uppercase. Because these are const, their values are compiled into
 * every assembly that uses them, so changing one means rebuilding those callers. The nested
 * Metadata class holds the GeneralHeaders key. Keys has no instance members, so its fields are
 * only read through the type name.
 */
namespace BELBEDOR.Core
{
	public class Keys
	{
		public const string TrackingId = "tracking-id";

		public const string Status = "status";

        public const string StatusCode = "status-code";

		public const string Direction = "direction";

		public const string ContentType = "content-type";

		public const string ContentFormat = "content-format";

		public const string Subject = "subject";

		public const string Operation = "operation";

        public const string From = "from";

		public const string To = "to";

        public const string ReplyTo = "reply-to";

		public const string CommitId = "commit-id";

		public const string CommitHandle = "commit-handle";

		public const string Checksum = "checksum";

        public const string Token = "token";

        public const string Medium = "medium";

        public const string Channel = "channel";

        public const string StartPointer = "start-pointer";

        public const string SeekPointer = "seek-pointer";

        public const string EndPointer = "end-pointer";

        public const string PageSize = "page-size";

        public const string ContentFormatVersion = "content-format-version";

        public const string Blank = "_BLANK";

        public const string NotAvailable = "_NotAvailable";

        public const string Head = "head";

        public const string Partition = "partition";

        public const string Entity = "entity";

        public const string Hostname = "HOSTNAME";

        public const string Datasource = "datasource";

        public const string Origin = "origin";

        public const string Intent = "intent";

		public class Metadata
		{
			public const string GeneralHeaders = "general-bin";
		}
	}
}
