/*
 * Holds a shape's identifier and type as two strings; being a record, two instances are equal when
 * their Id and Type values match.
 */
using System;
using JetBrains.Annotations;

namespace BELBEDOR.Core.Shape
{
    // ReSharper disable once InconsistentNaming
    public record ShapeId
    {
        public ShapeId([NotNull] string shapeId, string shapeType)
        {
            Id = Preconditions.CheckNotNull(shapeId, "Argument can't be null");
            Type = MoreObjects.FirstNonNull(shapeType, "");
        }

        public string Id { get; }

        public string Type { get; }
    }
}
