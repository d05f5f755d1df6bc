using System.Collections.Generic;
using System.Linq;
using BELBEDOR.Core.Dto.Hashing;
using BELBEDOR.Core.Dto.Serializer;
using BELBEDOR.Core.Locator;
using Xunit;

namespace BELBEDOR.Tests.Core
{
    public class LocatorTests
    {
        private static Dictionary<string, string> Dict(params string[] kv) =>
            Enumerable.Range(0, kv.Length / 2).ToDictionary(i => kv[2 * i], i => kv[2 * i + 1]);

        [Fact]
        public void LocatorsEqualByEntriesWhateverTheOrder()
        {
            var a = ItemLocator.Builder().Add("b", "2").Add("a", "1").Build();
            var b = ItemLocator.FromDict(Dict("a", "1", "b", "2"));
            Assert.Equal(a, b);
            Assert.Equal(a.GetHashCode(), b.GetHashCode());
            Assert.Equal("item", a.Get("__belbedor_type"));
            Assert.NotEqual(a, ItemLocator.FromDict(Dict("a", "1", "b", "3")));
            // a link locator over the same entries is a different kind of locator
            Assert.False(LinkLocator.Builder(Dict("a", "1", "b", "2")).Build().Equals(a));

            // serialized locators are hash input and index keys: entry order must not matter
            Assert.Equal(HasherProvider.SerializeLocator(Dict("a", "1", "b", "2")), HasherProvider.SerializeLocator(Dict("b", "2", "a", "1")));
            Assert.Equal(HasherProvider.SerializeLocator(a), HasherProvider.SerializeLocator(b));
            Assert.Equal(b, LocatorSerializer.DeserializeItemLocator(new ItemSerializer().SerializeLocator(Dict("b", "2", "a", "1"))));
        }

        [Theory]
        [InlineData(true)]
        [InlineData(true, "__belbedor_type", "item", "__x_platform_id", "7")]
        [InlineData(false, "id", "7")]
        [InlineData(false, "__X_PLATFORM_FQN", "a.b")]
        [InlineData(false, "__Belbedor_type", "item")]
        public void MetadataKeysDoNotCountAsEntries(bool empty, params string[] kv)
        {
            Assert.Equal(empty, LocatorCleaner.IsEmpty(Dict(kv)));
            Assert.Equal(empty, LocatorCleaner.Clean(Dict(kv)).Count == 0);
        }

        [Fact]
        public void TypedItemLocatorNeedsItemTypeAndKind()
        {
            var typed = ItemLocator.Builder().Add("id", "1").Build().WithType("Part");
            var parsed = TypedItemLocator.Of(typed.AsDictionary());
            Assert.Equal(("Part", typed), (parsed.GetType(), (ItemLocator)parsed));
            Assert.Equal(new[] { "id" }, LocatorCleaner.Clean(parsed).Keys);
            Assert.Equal("Valve", typed.WithType("Valve").GetType());

            Assert.True(TypedItemLocator.TryOf(ItemLocator.FromDict(Dict("id", "1")).Dictionary).IsEmpty);
            Assert.True(TypedItemLocator.TryOf(Dict("id", "1", "__belbedor_type", "link", "__belbedor_item_type", "Part")).IsEmpty);
            Assert.Throws<System.FormatException>(() => TypedItemLocator.Of(Dict("id", "1")));
        }

        [Fact]
        public void TypedLinkLocatorRoundTripsThroughItsDictionary()
        {
            var source = ItemLocator.Builder().Add("id", "1").Build().WithType("Part");
            var target = ItemLocator.Builder().Add("id", "2").Build().WithType("Valve");
            var link = TypedLinkLocator.NewBuilder().WithLinkLocator(LinkLocator.Builder().Add("pos", "3").Build())
                .WithSourceLocator(source).WithTargetLocator(target).WithShapeId("main").WithRelationName("feeds").Build();

            var internalLink = link.GetInternalLinkLocator();
            var parsed = TypedLinkLocator.Of(internalLink.Dictionary);
            Assert.Equal((source, target), ((ItemLocator)parsed.Source, (ItemLocator)parsed.Target));
            Assert.Equal(("Part", "Valve"), (parsed.Source.GetType(), parsed.Target.GetType()));
            Assert.Equal(("main", "feeds"), (parsed.GetShapeId(), parsed.GetRelationName()));
            Assert.Equal(internalLink, parsed.GetInternalLinkLocator());

            // the public link locator keeps the user keys, the relation name and the kind only
            var clean = link.GetLinkLocator();
            Assert.Equal(new[] { "__belbedor_relation", "__belbedor_type", "pos" }, clean.Dictionary.Keys);
            Assert.Equal(LinkLocator.FromDict(Dict("pos", "3"), "feeds"), clean);

            Assert.True(TypedLinkLocator.TryOf(clean.Dictionary).IsEmpty);
            var noTarget = internalLink.Dictionary.Where(e => e.Key != "__belbedor_target___belbedor_item_type").ToDictionary(e => e.Key, e => e.Value);
            Assert.True(TypedLinkLocator.TryOf(noTarget).IsEmpty);
        }

        [Fact]
        public void RelationNameIsReplacedNotAdded()
        {
            var renamed = LinkLocator.Builder(LinkLocator.FromDict(Dict("pos", "3"), "feeds").Dictionary).WithRelationName("drains").Build();
            Assert.Equal(LinkLocator.FromDict(Dict("pos", "3"), "drains"), renamed);
        }
    }
}
