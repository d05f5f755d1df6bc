using System;
using System.Collections.Generic;

namespace BELBEDOR.Core.Transport
{
	/// <summary>
	/// Outcome of a readiness check, audited as it is; Metadata starts empty, never null.
	/// </summary>
	public class ReadyResponse
	{
		public ReadyStatus Status { get; set; }

		public string Remarks { get; set; }

		public string Code { get; set; }

		public string Cause { get; set; }

		public Exception Exception { get; set; }

		public IDictionary<string, string> Metadata { get; set; } = new Dictionary<string, string>();

		public override string ToString()
		{
			return $"ReadyResponse {{ Status = {Status}, Remarks = {Remarks}, Code = {Code}, Cause = {Cause} }}";
		}
	}
}
