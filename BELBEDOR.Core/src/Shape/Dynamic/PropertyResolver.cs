/*
 * Moves property values for one shape between an item of type T and a dictionary of Values keyed
 * by name.
 */
using System.Collections.Generic;
using BELBEDOR.Core.Dto;

namespace BELBEDOR.Core.Shape.Dynamic
{
	public interface PropertyResolver<in T>
	{
		void Apply(T item, ShapeId shape, IDictionary<string, Value> properties);

		IDictionary<string, Value> CreateValuesByName(ShapeId shape, T item);
	}
}
