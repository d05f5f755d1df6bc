/*
 * Lists an item's shapes, builds shapes from named definitions, and tests whether a list of shape
 * ids matches.
 */
using System.Collections.Generic;
using BELBEDOR.Core.Shape.Dto;

namespace BELBEDOR.Core.Shape.Dynamic
{
	public interface ShapeResolver<T>
	{
		IList<Shape<T>> GetShapes(T item);

		IList<Shape<T>> Resolve(IDictionary<string, ShapeDefinition> shapesByName);

		bool Matches(IList<string> shapeIds);
	}
}
