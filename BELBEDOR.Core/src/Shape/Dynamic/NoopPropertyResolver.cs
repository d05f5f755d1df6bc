/*
 * A PropertyResolver that does nothing: Apply discards the properties it is given, and
 * CreateValuesByName always yields an empty map, so it adds no values.
 */
using BELBEDOR.Core.Dto;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;

namespace BELBEDOR.Core.Shape.Dynamic {

    internal class NoopPropertyResolver<T>: PropertyResolver<T> {
        public void Apply(T item, ShapeId shape, IDictionary<string, Value> properties) {
            return;
        }

        public IDictionary<string, Value> CreateValuesByName(ShapeId shape, T item) {
            return ImmutableDictionary<String, Value>.Empty;
        }
    }
}
