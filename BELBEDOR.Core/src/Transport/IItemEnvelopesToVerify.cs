/*
 * An enumerable set of item envelopes to verify that can be queried by type (as a Type or a
 * string), correlation id, shape id, shape type, or by relations to a correlation id, optionally
 * with a relation name; unlike ItemEnvelopes it declares no Put.
 */
using System;
using System.Collections.Generic;
using BELBEDOR.Core.Mapper;

namespace BELBEDOR.Core.Transport
{
	public interface IItemEnvelopesToVerify : IEnumerable<ItemEnvelope>
	{
		IEnumerable<ItemEnvelope> ByType(Type type);
		IEnumerable<ItemEnvelope> ByType(string type);

		ItemEnvelope ByCorrelationId(string correlationId);

		IList<ItemEnvelope> ByShapeId(string shapeId);

		IList<ItemEnvelope> ByShapeType(string shapeType);

		IList<ItemEnvelope> GetElementsWithRelationToCorrelationId(string correlationId);

		IList<ItemEnvelope> GetElementsWithRelationToCorrelationId(string correlationId, string relationName);

		long Size();

		bool IsEmpty();
	}
}
