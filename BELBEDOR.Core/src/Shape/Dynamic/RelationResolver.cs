/*
 * Gets the relations an item has under a shape, or builds relations from named definitions using a
 * TargetResolver.
 */
using System.Collections.Generic;
using BELBEDOR.Core.Shape.Dto;

namespace BELBEDOR.Core.Shape.Dynamic
{
	public interface RelationResolver<S>
	{
		IList<IRelation<S>> GetRelations(ShapeId shape, S item);

		IList<IRelation<S>> Resolve(ShapeId shape, IDictionary<string, RelationDefinition> relationDefinitions, TargetResolver targetResolver);
	}
}
