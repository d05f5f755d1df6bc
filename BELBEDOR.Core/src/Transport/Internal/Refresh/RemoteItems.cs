/*
 * Bundles a Ticket with an EnvelopeStore in one positional record.
 */
using System.Collections.Immutable;
using BELBEDOR.Core.Transport.Internal.Items.Store.Envelope;

namespace BELBEDOR.Core.Transport.Internal.Refresh;

/// <summary>
/// Equality compares both members through their own Equals implementations.
/// </summary>
public record RemoteItems(Ticket Ticket, EnvelopeStore Store);
