/*
 * Converts shape and relation DTOs into shape and relation definitions for a single channel. Each
 * shape becomes a ShapeDefinition, and AsShapesByName keys these by shape id. Relations are
 * indexed by name, and each relation DTO becomes a target. A target's correlation combines the
 * relation's target address with this mapper's channel, and its link locator carries the relation
 * name.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using BELBEDOR.Core.Collections;
using BELBEDOR.Core.Dto;
using BELBEDOR.Core.Locator;
using BELBEDOR.Core.Shape;
using BELBEDOR.Core.Shape.Dto;


namespace BELBEDOR.Core.Mapper
{
    public class ShapesMapper
    {
        private readonly Channel _channel;

        public ShapesMapper(Channel channel)
        {
            _channel = Preconditions.CheckNotNull(channel);
        }

        public ShapesByName AsShapesByName(ImmutableList<Dto.Shape> shapes)
        {
            var shapesDefinition = shapes.Select(MapToShapeDefinition);
            // ToDictionary throws ArgumentException when two shapes share an id.
            return new ShapesByName{Value = shapesDefinition.ToDictionary(x => x.ShapeId.Id, x => x)};
        }

        public ShapeDefinition MapToShapeDefinition(Dto.Shape shape)
        {
            return new ShapeDefinition
            {
                ShapeId = new ShapeId(shape.Id, shape.Type),
                Order = shape.Order,
                Attributes = shape.Attributes,
                Relations = MapToListRelationDefinition(shape.Relations).ToDictionary(x => x.Name, x => x)
            };
        }

        public static LinkLocator CreateLinkLocator(Relation relationData)
        {
            // Starts from the relation's link locator dictionary and adds the relation name, so
            // the locator identifies which relation the link belongs to.
            return LinkLocator.Builder(relationData.LinkLocator.Dictionary)
                .WithRelationName(relationData.Name)
                .Build();
        }

        public IEnumerable<RelationDefinition> MapToListRelationDefinition(ImmutableList<Relation> relations)
        {
            // Each entry produced by IndexBy becomes one RelationDefinition, and the relations
            // under that entry become its targets.
            return MultiDictionary<string, Relation>
                .IndexBy(relations, r => r.Name)
                .Select(entry => new { entry, targets = entry.Value.Select(CreateTarget).ToList() })
                .Select(a => new RelationDefinition
                {
                    Name = a.entry.Key,
                    Targets = a.targets
                }).ToList();
        }

        private Shape.Dto.Target CreateTarget(Dto.Relation r)
        {
            return new Shape.Dto.Target
            {
                Correlation = Correlation.From(r.TargetAddress, _channel),
                LinkLocator = CreateLinkLocator(r)
            };
        }
    }
}
