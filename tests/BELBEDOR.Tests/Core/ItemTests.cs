using System;
using System.Collections.Generic;
using System.Linq;
using BELBEDOR.Core;
using BELBEDOR.Core.Dto;
using BELBEDOR.Core.Dto.Builders;
using BELBEDOR.Core.Dto.Hashing;
using BELBEDOR.Core.Dto.Mapper.V6;
using BELBEDOR.Core.Dto.Serializer;
using BELBEDOR.Core.Field;
using BELBEDOR.Core.Locator;
using BELBEDOR.Core.Transport.Internal.Publish;
using BELBEDOR.Core.Types.Point;
using BELBEDOR.Grpc.Service;
using Xunit;
using Action = BELBEDOR.Core.Dto.Action;
using ValueFormat = BELBEDOR.Core.Dto.ValueFormat;

namespace BELBEDOR.Tests.Core
{
    /// <summary>
    /// Items as the SDK's callers build them: a "main" shape with two attributes and a "feeds"
    /// relation, and an "extra" shape.
    /// </summary>
    internal static class Samples
    {
        public static TypedItemLocator Locator(string id) => ItemLocator.Builder().Add("id", id).Build().WithType("Part");

        public static RelationBuilder Relation(string name, string sourceId, string targetId, string shapeId = "main")
        {
            var target = Locator(targetId);
            var link = TypedLinkLocator.NewBuilder().WithLinkLocator(LinkLocator.Empty).WithSourceLocator(Locator(sourceId))
                .WithTargetLocator(target).WithShapeId(shapeId).WithRelationName(name).Build();
            return new RelationBuilder { Name = name, Address = new Address { Name = "Part", Locator = target }, LinkLocator = link.GetInternalLinkLocator() };
        }

        public static Item Item(Action<ItemBuilder> change = null, string id = "1", string name = "pump")
        {
            var main = new ShapeBuilder { Id = "main", Type = "part" };
            main.Attributes["name"] = Fields.String.CreateValue(name);
            main.Attributes["count"] = Fields.Integer.CreateValue(3);
            main.Relations.Add(Relation("feeds", id, "2"));
            var extra = new ShapeBuilder { Id = "extra", Type = "note" };
            extra.Attributes["text"] = Fields.String.CreateValue("x");
            var builder = new ItemBuilder { Name = "Part", Locator = Locator(id) }.AddShape(main).AddShape(extra);
            change?.Invoke(builder);
            return builder.Build();
        }

        /// <summary>
        /// Named changes to the sample item.
        /// </summary>
        public static readonly Dictionary<string, Action<ItemBuilder>> Changes = new()
        {
            ["none"] = b => { },
            ["shape order"] = b => b.Shapes = b.Shapes.Reverse().ToList(),
            ["item action"] = b => b.Action = Action.REMOVE,
            ["correlation id"] = b => b.CorrelationId = "c-9",
            ["attribute action"] = b => b.Shapes[0].Attributes["count"] = b.Shapes[0].Attributes["count"] with { Action = Action.REMOVE },
            ["authoritative id"] = b => b.Subscription = new Reference("AUTHORITATIVE", "any"),
            ["subscription"] = b => b.Subscription = new Reference("s-1", "s-1"),
            ["item name"] = b => b.Name = "Valve",
            ["locator"] = b => b.Locator = Locator("9"),
            ["shape id"] = b => b.Shapes[1].Id = "other",
            ["shape type"] = b => b.Shapes[0].Type = "valve",
            ["shape removed"] = b => b.Shapes.RemoveAt(1),
            ["property value"] = b => b.Shapes[0].Attributes["count"] = Fields.Integer.CreateValue(4),
            ["property format"] = b => b.Shapes[0].Attributes["count"] = b.Shapes[0].Attributes["count"] with { Format = ValueFormat.Float },
            ["property type"] = b => b.Shapes[0].Attributes["count"] = b.Shapes[0].Attributes["count"] with { Type = "LONG" },
            ["property removed"] = b => b.Shapes[0].Attributes.Remove("count"),
            ["relation name"] = b => b.Shapes[0].Relations[0] = Relation("drains", "1", "2"),
            ["relation target"] = b => b.Shapes[0].Relations[0] = Relation("feeds", "1", "3"),
            ["relation added"] = b => b.Shapes[1].Relations.Add(Relation("feeds", "1", "2", "extra")),
            ["property added"] = b => b.Shapes[1].Attributes["size"] = Fields.Integer.CreateValue(5),
            ["shape added"] = b => b.AddShape(new ShapeBuilder { Id = "more", Type = "note", Attributes = { ["text"] = Fields.String.CreateValue("y") } }),
        };
    }

    public class ItemTests
    {
        private static string Hash(Item item) => Digester.Digest(HasherProvider.Execute(h => h.Serialize(item)));


        [Theory]
        [InlineData("none", true)]
        [InlineData("shape order", true)]
        [InlineData("item action", true)]
        [InlineData("correlation id", true)]
        [InlineData("attribute action", true)]
        [InlineData("authoritative id", true)]
        [InlineData("subscription", false)]
        [InlineData("item name", false)]
        [InlineData("locator", false)]
        [InlineData("shape id", false)]
        [InlineData("shape type", false)]
        [InlineData("shape removed", false)]
        [InlineData("property value", false)]
        [InlineData("property format", false)]
        [InlineData("property type", false)]
        [InlineData("property removed", false)]
        [InlineData("relation name", false)]
        [InlineData("relation target", false)]
        [InlineData("relation added", false)]
        public void HashFollowsContentOnly(string change, bool sameHash)
        {
            var changed = Samples.Item(Samples.Changes[change]);
            Assert.Equal(sameHash, Hash(Samples.Item()) == Hash(changed));
            Assert.Matches("^[0-9a-f]{64}$", Hash(changed));
        }

        [Fact]
        public void EqualItemsAndShapesHashAlike()
        {
            Assert.Contains(Samples.Item(Samples.Changes["correlation id"]), new HashSet<Item> { Samples.Item() });
            Assert.Contains(Samples.Item(Samples.Changes["shape order"]).ShapesById["main"], Samples.Item().Shapes.ToHashSet());
        }

        [Fact]
        public void SerializerKeepsWholeItem()
        {
            var item = Samples.Item(b =>
            {
                b.CorrelationId = "c-1";
                b.Subscription = new Reference("s-1", "Sub one");
                // more than 15 entries need a longer array header
                for (var i = 0; i < 20; i++) b.Shapes[1].Attributes["a" + i] = Fields.Long.CreateValue(i);
                b.Shapes[0].Relations[0].Action = Action.REMOVE;
                b.Shapes[1].Action = Action.ADD;
            });

            var back = Serializer.Deserialize(Serializer.Serialize(item));

            Assert.Equal(item, back);
            Assert.Equal((item.Action, item.CorrelationId, item.Subscription), (back.Action, back.CorrelationId, back.Subscription));
            Assert.Equal(item.Shapes.Select(s => (s.Order, s.Action)), back.Shapes.Select(s => (s.Order, s.Action)));
            Assert.Equal(Action.REMOVE, back.Shapes[0].Relations[0].Action);
            Assert.Equal(item.Shapes[1].Attributes.Values.Select(v => v.Action), back.Shapes[1].Attributes.Values.Select(v => v.Action));

            var other = Samples.Item(id: "7", name: "valve");
            Assert.Equal(new[] { item, other }, ItemSerializer.DeserializeList(new ItemSerializer().SerializeList(new[] { item, other })));
        }

        [Theory]
        [InlineData(5)]
        [InlineData(6)]
        public void ItemSurvivesProtoMapping(int version)
        {
            DtoToProtoMapper mapper = version == 5 ? new ProtoMapperV5() : new ProtoMapperV6();
            var item = Samples.Item(b =>
            {
                b.CorrelationId = "c-1";
                var a = b.Shapes[1].Attributes;
                a["bool"] = Fields.Bool.CreateValue(true);
                a["decimal"] = Fields.Decimal.CreateValue(1.25m);
                a["list"] = Fields.IntegerList.CreateValue(new List<int> { 1, 2 });
                a["point"] = Fields.Point2D.CreateValue(new Point2D { X = 1 });
                a["bytes"] = Fields.Base64.CreateValue(new byte[] { 1, 2 });
                a["when"] = Fields.DateTime.CreateValue(new DateTime(2024, 1, 1, 0, 0, 0, DateTimeKind.Utc));
            });

            var proto = mapper.MapDtoToProto(item);
            Assert.Equal(version, mapper.Version);
            Assert.Equal(item.Locator, proto.Locator);

            var stored = mapper.ProtoFromBytes(proto.ToByteArrayWithMetadata());
            Assert.Equal(item, stored.AsDto());
            Assert.Equal("c-1", stored.AsDto().CorrelationId);
            Assert.Equal(item.Shapes.Select(s => s.Id), stored.AsDto().Shapes.Select(s => s.Id));

            var bare = mapper.ProtoFromBytes(proto.ToByteArray());
            Assert.Equal((item, ""), (bare.AsDto(), bare.CorrelationId));

            var envelope = new ExternalItemServerEnvelope { CorrelationId = "c-2" };
            proto.SetToEnvelope(envelope);
            var received = mapper.FromEnvelope(envelope);
            Assert.Equal((item, "c-2"), (received, received.CorrelationId));
        }

        [Theory]
        [InlineData("", "authoritative", "authoritative")]
        [InlineData("Authoritative", "authoritative", "authoritative")]
        [InlineData("s-1::Sub one", "s-1", "Sub one")]
        [InlineData("ds::s-1::Sub::one", "s-1", "Sub::one")]
        [InlineData("s-1", "s-1", "s-1")]
        public void V6SubscriptionNameParsed(string wire, string id, string name)
        {
            var builder = MapperV6Factory.Create().MapProtoToDtoBuilder(new ExternalItemProtoV6 { SubscriptionName = wire });
            Assert.Equal(new Reference(id, name), builder.Subscription);
        }
    }
}
