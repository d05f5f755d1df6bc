/*
 * An enumerable set of item envelopes that Put adds to and that can be queried by type (as a Type
 * or a string), action, both together, correlation id, shape id, shape type, or relations to a
 * correlation id, optionally with a relation name; Size and IsEmpty report how much it holds.
 * Action here means the Dto.Action enum through a using alias, not System.Action.
 */
using System;
using System.Collections.Generic;
using BELBEDOR.Core.Dto;
using BELBEDOR.Core.Locator;
using BELBEDOR.Core.Mapper;
using Action = BELBEDOR.Core.Dto.Action;

namespace BELBEDOR.Core.Transport
{
	public interface ItemEnvelopes : IEnumerable<ItemEnvelope>
	{
		IEnumerable<ItemEnvelope> ByType(Type type);

		IEnumerable<ItemEnvelope> ByType(string type);

		IEnumerable<ItemEnvelope> ByActionAndType(Type type, Action action);

		IEnumerable<ItemEnvelope> ByActionAndType(string type, Action action);
		
		IEnumerable<ItemEnvelope> ByAction(Action action);
		
		ItemEnvelope ByCorrelationId(string correlationId);

		/// <summary>
		/// Looks up the correlation id for a locator, the reverse of finding an envelope by
		/// correlation id.
		/// </summary>
		string GetCorrelationId(ItemLocator locator);

		IList<ItemEnvelope> ByShapeId(string shapeId);

		IList<ItemEnvelope> ByShapeType(string shapeType);

		IList<ItemEnvelope> GetElementsWithRelationToCorrelationId(string correlationId);

		IList<ItemEnvelope> GetElementsWithRelationToCorrelationId(string correlationId, string relationName);

		void Put(ItemEnvelope envelope);

		long Size();

		bool IsEmpty();
	}
}
