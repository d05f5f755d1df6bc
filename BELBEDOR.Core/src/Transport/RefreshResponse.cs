using System;
using BELBEDOR.Core.Locator;

namespace BELBEDOR.Core.Transport
{
	/// <summary>
	/// Result of a refresh on a channel: the final ticket and the map from native locators to the
	/// correlation ids of the refreshed items.
	/// </summary>
	public class RefreshResponse
	{
		public RefreshResponse(Channel channel)
		{
			Channel = Preconditions.CheckNotNull(channel, "Argument can't be null");
		}

		public Channel Channel { get; }

		public Ticket Ticket { get; init; }

		/// <summary>
		/// Maps nothing by default, so it can be handed to publish options as it is.
		/// </summary>
		public Func<ItemLocator, string> LocatorToCorrelationId { get; init; } = _ => null;

		public bool IsFailed() => Ticket.Status.IsFailed();

		/// <summary>
		/// The ticket's commit id, or the given default when the ticket carries none.
		/// </summary>
		public string GetCommitIdOrDefault(string defaultCommitId)
		{
			return MoreObjects.FirstNonEmptyOrDefault(Ticket?.CommitId, defaultCommitId);
		}

		public override string ToString() => $"RefreshResponse {{ Channel = {Channel?.Name}, Ticket = {Ticket} }}";
	}
}
