/*
 * Public index name constants; the type, action, shape and relation names mirror the ItemEnvelopes
 * query methods, and each relation index has a WithName variant, just as
 * GetElementsWithRelationToCorrelationId has an overload that takes a relation name.
 */
namespace BELBEDOR.Core.Transport.Internal.Refresh.Store
{
	public static class ItemEnvelopeIndexes
	{
		public const string Type = "type";
		public const string Action = "action";
		public const string ActionType = "actionType";
		/// <summary>
		/// Same string as the internal EnvelopeIndexes.Locator.
		/// </summary>
		public const string Locator = "locator";
		public const string RelationToCorrelationId = "relationToCorrelationId";
		public const string RelationToItemLocator = "relationToItemLocator";
		public const string RelationToCorrelationIdWithName = "relationToCorrelationIdWithName";
		public const string RelationToItemLocatorWithName = "relationToItemLocatorWithName";
		public const string ShapeId = "shapeId";
		public const string ShapeType = "shapeType";
	}
}
