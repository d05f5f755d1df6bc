/*
 * Turns a native object into an Item DTO by asking an IItemDefinition for the item's locator, base
 * DTO, shapes, attributes and relations. Each relation target's address comes from the builder
 * registered in the repository for that target's runtime type. DtoItemBuilder checks the object's
 * type and then hands the work to a per-call Instance. That Instance holds one TypedLinkLocator
 * builder that all shapes and links of the item share. The builder is filled in stages: the source
 * locator at construction, the shape id per shape, the relation name per relation, and the link
 * and target locators per link just before each Build.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using BELBEDOR.Core.Dto;
using BELBEDOR.Core.Dto.Builders;
using BELBEDOR.Core.Locator;
using BELBEDOR.Core.Shape;

namespace BELBEDOR.Core.Mapper
{
    public class DtoItemBuilder
    {
        public string Type { get; }
        public IItemDefinition Definition { get; }

        public IItemBuilderRepository DefinitionRepo { get; }

        public DtoItemBuilder(string type, IItemDefinition definition, IItemBuilderRepository repo) {
            Type = Preconditions.CheckNotNull(type);
            Definition = Preconditions.CheckNotNull(definition);
            DefinitionRepo = Preconditions.CheckNotNull(repo);
        }

        public Item Build(object nativeItem)
        {
            // A new Instance per call keeps the shared link-locator builder state confined to a
            // single item.
            return new Instance(TypeCheck(nativeItem), Type, Definition, DefinitionRepo).Build();
        }

        public Address CreateAddress(object nativeItem)
        {
            TypeCheck(nativeItem);
            // Instance.CreateAddress reaches this method through the repository when it addresses
            // relation targets, so each target is checked against its own definition.
            return Definition.CreateAddress(nativeItem, CreateItemLocator(nativeItem));
        }

        public TypedItemLocator CreateItemLocator(object nativeItem)
        {
            // Unlike Build and CreateAddress, this method does no type check.
            return Definition.CreateLocator(nativeItem, Type);
        }

        private object TypeCheck(object nativeItem)
        {
            // Equality is exact, so an instance of a subclass of Clazz fails. A null nativeItem
            // throws from GetType before the check runs.
            Preconditions.CheckArgument(Definition.Clazz == nativeItem.GetType(),
                $"Type of nativeItem {nativeItem.GetType()} must match ItemDefinition Type {Definition.Clazz}");
            return nativeItem;
        }

        internal class Instance
        {
            readonly object nativeItem;
            readonly IItemDefinition definition;
            readonly IItemBuilderRepository definitionRepo;
            readonly Item dto;
            /// <summary>
            /// Mutable state shared by every shape and relation of this item; each step overwrites
            /// only the parts it sets.
            /// </summary>
            readonly TypedLinkLocator.Builder linkLocatorBuilder;

            internal Instance(object item, string type, IItemDefinition definition, IItemBuilderRepository definitionRepo) {
                nativeItem = Preconditions.CheckNotNull(item);
                this.definition = Preconditions.CheckNotNull(definition);
                this.definitionRepo = Preconditions.CheckNotNull(definitionRepo);
                // The locator is created once and used both for the DTO and as the source locator
                // of every link.
                var itemLocator = definition.CreateLocator(item, type);
                dto = definition.CreateExternalItem(nativeItem, itemLocator);
                linkLocatorBuilder = TypedLinkLocator.NewBuilder().WithSourceLocator(itemLocator);

            }

            public Item Build() {
                // The `with` expression keeps the DTO made in the constructor and sets only its
                // Shapes.
                return dto with {Shapes = CreateShapes()};
            }

            private ImmutableList<Dto.Shape> CreateShapes()
            {
                var shapes = new List<Dto.Shape>();
                // Order starts at 1 and follows the definition's shape order, so three shapes get
                // 1, 2 and 3.
                int order = 1;
                // Select is lazy, so each shape is mapped, relations included, inside this loop
                // before the next shape sets its id on the shared builder.
                foreach (var shape in definition.GetShapes(nativeItem).Select(MapItemToShape)) {
                    shape.Order = order++;
                    shapes.Add(shape.Build());
                }
                return ImmutableList.ToImmutableList(shapes);
            }


            private ShapeBuilder MapItemToShape(IShape shape)
            {
                ShapeId shapeId = shape.ShapeId;
                // The shape id must be set before CreateRelations runs, because every link locator
                // built below reads it.
                linkLocatorBuilder.WithShapeId(shapeId.Id);
                // The attributes are sorted by key, and the immutable relations are turned back
                // into builders so the shape stays editable.
                return new ShapeBuilder {
                    Id = shapeId.Id,
                    Type = shapeId.Type,
                    Attributes = ImmutableSortedDictionary.ToImmutableSortedDictionary(shape.CreateAttributes(nativeItem)),
                    Relations = CreateRelations(shape).Select(x=>x.AsBuilder()).ToList()
                };
            }

            private ImmutableList<Relation> CreateRelations(IShape shape)
            {
                var relations = new List<Relation>();
                foreach (var relation in shape.GetRelations(nativeItem)) {
                    // Links from all of the shape's relations are flattened into one list, in
                    // relation order.
                    relations.AddRange(MapLinksToRelations(relation.Name, relation.GetLinks(nativeItem)));
                }
                return ImmutableList.ToImmutableList(relations);
            }

            private IEnumerable<Relation> MapLinksToRelations(string relationName, IEnumerable<Link<object>> links)
            {
                // ToList runs the mapping right away, while this relation name is still on the
                // shared builder; a deferred query would run later under whatever name was set
                // last.
                linkLocatorBuilder.WithRelationName(relationName);
                return links
                    .Select(link => MapLinkToRelation(relationName, link))
                    .Where(x => x != null)
                    .ToList();
            }

            private Relation MapLinkToRelation(string relationName, Link<object> link)
            {
                var target = link.Target;
                // The target's address comes from the builder for the target's own runtime type,
                // which also type-checks the target.
                var address = CreateAddress(target);
                // The link and target locators are set last, and Build is called right after, so
                // each relation gets a locator for its own shape, name, link and target.
                linkLocatorBuilder
                    .WithLinkLocator(link.LinkLocator)
                    .WithTargetLocator(TypedItemLocator.Of(address.Locator.Dictionary));
                return new Relation
                {
                    Name = relationName,
                    TargetAddress = address,
                    LinkLocator = linkLocatorBuilder.Build().GetInternalLinkLocator()
                };
            }

            private Address CreateAddress(object target)
            {
                return definitionRepo.FindItemBuilder(target.GetType()).CreateAddress(target);
            }
        }
    }
}
