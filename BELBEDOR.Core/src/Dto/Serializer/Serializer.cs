using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.IO;
using MsgPack;
using BELBEDOR.Core.Dto.Builders;
using BELBEDOR.Core.Internal;
using BELBEDOR.Core.Locator;

namespace BELBEDOR.Core.Dto.Serializer
{
    /// <summary>
    /// Stores a whole item as MessagePack, including what the hashes leave out (actions, order,
    /// correlation id, subscription name), and reads it back unchanged: shapes, relations and
    /// values keep their own actions and order, nothing is cascaded again.
    /// </summary>
    public static class Serializer
    {
        private static readonly PackerPool _packerPool = new PackerPool();

        public static byte[] Serialize(Item item)
        {
            return _packerPool.Use(packer => Pack(packer, item));
        }

        public static Item Deserialize(byte[] bytes)
        {
            using (var stream = new MemoryStream(bytes))
            {
                return Unpack(stream);
            }
        }

        internal static void Pack(Packer packer, Item item)
        {
            var locators = new LocatorSerializer(packer);
            packer.PackString(item.Type.ToString());
            packer.PackString(item.Name);
            locators.Serialize(item.Locator);
            packer.PackString(item.Subscription.Id ?? "");
            packer.PackString(item.Subscription.Name ?? "");
            packer.Pack((int)item.Action);
            packer.PackString(item.CorrelationId ?? "");
            packer.PackArrayHeader(item.Shapes.Count);
            foreach (var shape in item.Shapes)
            {
                PackShape(packer, locators, shape);
            }
        }

        private static void PackShape(Packer packer, LocatorSerializer locators, Shape shape)
        {
            packer.PackString(shape.Id);
            packer.PackString(shape.Type);
            packer.Pack(shape.Order);
            packer.Pack((int)shape.Action);
            packer.PackArrayHeader(shape.Attributes.Count);
            foreach (var attribute in shape.Attributes)
            {
                packer.PackString(attribute.Key);
                packer.Pack((int)attribute.Value.Format);
                packer.PackString(attribute.Value.Type);
                packer.PackString(attribute.Value.Plain);
                packer.Pack((int)attribute.Value.Action);
            }

            packer.PackArrayHeader(shape.Relations.Count);
            foreach (var relation in shape.Relations)
            {
                packer.PackString(relation.Name);
                packer.Pack((int)relation.Action);
                packer.PackString(relation.TargetAddress.Type.ToString());
                packer.PackString(relation.TargetAddress.Name);
                locators.Serialize(relation.TargetAddress.Locator);
                locators.Serialize(relation.LinkLocator);
            }
        }

        internal static Item Unpack(Stream stream)
        {
            var builder = new ItemBuilder
            {
                Type = ParseType(Unpacking.UnpackString(stream)),
                Name = Unpacking.UnpackString(stream),
                Locator = ItemLocator.Builder(LocatorSerializer.Deserialize(stream)).Build(),
            };
            builder.Subscription = new Reference(Unpacking.UnpackString(stream), Unpacking.UnpackString(stream));
            // The field is set rather than the property, so the action is not pushed down to the
            // shapes again.
            builder._action = (Action)Unpacking.UnpackInt32(stream);
            builder.CorrelationId = Unpacking.UnpackString(stream);

            var count = Unpacking.UnpackArrayLength(stream);
            var shapes = new List<Shape>();
            for (long i = 0; i < count; i++)
            {
                shapes.Add(UnpackShape(stream));
            }

            // Item.From takes the shapes as they are, keeping their order numbers and actions.
            return Item.From(builder, shapes.ToImmutableList());
        }

        private static Shape UnpackShape(Stream stream)
        {
            var builder = new ShapeBuilder
            {
                Id = Unpacking.UnpackString(stream),
                Type = Unpacking.UnpackString(stream),
                Order = Unpacking.UnpackInt32(stream)
            };
            builder._action = (Action)Unpacking.UnpackInt32(stream);

            var attributes = Unpacking.UnpackArrayLength(stream);
            for (long i = 0; i < attributes; i++)
            {
                var key = Unpacking.UnpackString(stream);
                builder.Attributes[key] = new Value
                {
                    Format = (ValueFormat)Unpacking.UnpackInt32(stream),
                    Type = Unpacking.UnpackString(stream),
                    Plain = Unpacking.UnpackString(stream),
                    Action = (Action)Unpacking.UnpackInt32(stream)
                };
            }

            var relations = Unpacking.UnpackArrayLength(stream);
            for (long i = 0; i < relations; i++)
            {
                var relation = new RelationBuilder
                {
                    Name = Unpacking.UnpackString(stream),
                    Action = (Action)Unpacking.UnpackInt32(stream)
                };
                relation.Address = new Address
                {
                    Type = ParseType(Unpacking.UnpackString(stream)),
                    Name = Unpacking.UnpackString(stream),
                    Locator = ItemLocator.Builder(LocatorSerializer.Deserialize(stream)).Build()
                };
                relation.LinkLocator = LinkLocator.Builder(LocatorSerializer.Deserialize(stream)).Build();
                builder.Relations.Add(relation);
            }

            // Shape.From reads the builder as it is, without cascading the relation and attribute
            // actions into the shape's.
            return Shape.From(builder);
        }

        private static BelbedorItemType ParseType(string type)
        {
            return (BelbedorItemType)Enum.Parse(typeof(BelbedorItemType), type);
        }
    }
}
