using System.Collections.Generic;
using System.Linq;
using BELBEDOR.Core.Dto;
using BELBEDOR.Core.Field;
using BELBEDOR.Core.Rebase;
using BELBEDOR.Core.Rebase.Diff;
using BELBEDOR.Core.Rebase.Strategy;
using BELBEDOR.Core.Rebase.Track;
using BELBEDOR.Core.Transport.Internal.Items;
using BELBEDOR.Core.Transport.Internal.Publish;
using BELBEDOR.Persistence.Memory;
using Xunit;
using Action = BELBEDOR.Core.Dto.Action;

namespace BELBEDOR.Tests.Core
{
    public class RebaseTests
    {
        private static readonly Dictionary<string, RebaseStrategy> Strategies = new()
        {
            ["yours"] = new RebaseStrategyType.AcceptYours().Create(),
            ["theirs"] = new RebaseStrategyType.AcceptTheirs().Create(),
            ["three-way"] = new ThreeWayMergeStrategy(),
        };

        private static Item Item(string id = "1", string name = "pump", int count = 3) =>
            Samples.Item(b => b.Shapes[0].Attributes["count"] = Fields.Integer.CreateValue(count), id, name);

        private static string Summary(Item item) => item == null ? "null"
            : $"{item.Locator.Get("id")}:{item.Action}:{item.ShapesById["main"].Attributes["name"].Plain}:{item.ShapesById["main"].Attributes["count"].Plain}";

        [Theory]
        [InlineData("property value")]
        [InlineData("property added")]
        [InlineData("property removed")]
        [InlineData("shape added")]
        [InlineData("shape removed")]
        [InlineData("relation name")]
        [InlineData("relation target")]
        [InlineData("relation added")]
        [InlineData("item name")]
        [InlineData("correlation id")]
        public void DiffAppliedToOldGivesNew(string change)
        {
            var oldItem = Samples.Item();
            var newItem = Samples.Item(Samples.Changes[change]);
            var differ = new ItemDiffer();

            var result = differ.ForceApply(oldItem, differ.Diff(oldItem, newItem));

            Assert.Equal(newItem, result);
            Assert.Equal(newItem.CorrelationId, result.CorrelationId);
            Assert.DoesNotContain(differ.Diff(newItem, result), a => a.GetType().Name != "SetCorrelationIdDiffAction");
        }

        [Fact]
        public void DiffMarksRemovalsUnlessForced()
        {
            var oldItem = Samples.Item();
            var newItem = Samples.Item(Samples.Changes["property removed"]);
            var marked = new ItemDiffer().Apply(oldItem, new ItemDiffer().Diff(oldItem, newItem));
            Assert.Equal(Action.REMOVE, marked.ShapesById["main"].Attributes["count"].Action);
            Assert.Equal(Action.UPDATE, marked.ShapesById["main"].Action);
        }

        [Theory]
        // local renamed, remote recounted
        [InlineData("yours", "valve", 4, "null")]
        [InlineData("theirs", "valve", 4, "1:UPDATE:pump:4")]
        [InlineData("three-way", "valve", 4, "1:UPDATE:valve:4")]
        // only remote changed
        [InlineData("yours", "pump", 4, "1:UPDATE:pump:4")]
        [InlineData("theirs", "pump", 4, "1:UPDATE:pump:4")]
        [InlineData("three-way", "pump", 4, "1:UPDATE:pump:4")]
        // only local changed: nothing to merge
        [InlineData("yours", "valve", 3, "null")]
        [InlineData("theirs", "valve", 3, "null")]
        [InlineData("three-way", "valve", 3, "null")]
        public void StrategyMergesModifiedItem(string strategy, string localName, int remoteCount, string expected)
        {
            var merged = Strategies[strategy].MergeModifiedItems(Item(count: remoteCount), Item(), Item(name: localName));
            Assert.Equal(expected, Summary(merged));
        }

        [Theory]
        [InlineData("yours", "null", "null")]
        [InlineData("theirs", "1:UPDATE:pump:4", "1:REMOVE:pump:3")]
        [InlineData("three-way", "null", "null")]
        public void StrategyMergesAddedAndRemovedItem(string strategy, string added, string removed)
        {
            var s = Strategies[strategy];
            Assert.Equal(added, Summary(s.MergeAdded(Item(count: 4), Item(name: "valve"))));
            Assert.Equal(removed, Summary(s.MergeRemoved(Item(), Item(name: "valve"))));
        }

        private static ItemDtoBucket Bucket(InMemoryStore store, string name, params Item[] items)
        {
            var bucket = new ItemDtoBucket(new ItemProtoBucket(store.Bucket(name), new ProtoMapperV6()));
            bucket.PutAll(items);
            return bucket;
        }

        [Theory]
        [InlineData("yours", "2:REMOVE:pump:3|3:ADD:pump:3")]
        [InlineData("theirs", "2:REMOVE:pump:3|3:ADD:pump:3|1:UPDATE:pump:4")]
        [InlineData("three-way", "2:REMOVE:pump:3|3:ADD:pump:3|1:UPDATE:valve:4")]
        public void RebaserListsRemovedAddedAndModified(string strategy, string expected)
        {
            var store = new InMemoryStore();
            var tracker = new LocalChangesTrackerImpl(store.Bucket("local-changes"));
            var rebaser = new Rebaser(
                Bucket(store, "base", Item(), Item("2")),
                Bucket(store, "local", Item(name: "valve"), Item("2")),
                Bucket(store, "remote", Item(count: 4), Item("3")),
                tracker);

            var changes = rebaser.AllChanges(Strategies[strategy]).ToList();

            Assert.Equal(expected, string.Join("|", changes.Select(Summary)));
            // a merge that overrides the local item is remembered against the merged item
            var merged = changes.FirstOrDefault(i => i.Locator.Get("id") == "1");
            if (merged != null)
            {
                Assert.Equal("valve", tracker.Find(merged).ShapesById["main"].Attributes["name"].Plain);
            }
        }

        [Fact]
        public void RebaserRevertsTheLocalItemToItsOverride()
        {
            var store = new InMemoryStore();
            var tracker = new LocalChangesTrackerImpl(store.Bucket("local-changes"));
            // An earlier merge left the local item with a size that the item it overrides never had.
            var local = Samples.Item(Samples.Changes["property added"], name: "valve");
            tracker.TrackChange(Item(name: "valve"), local);
            var rebaser = new Rebaser(Bucket(store, "base", Item()), Bucket(store, "local", local), Bucket(store, "remote", Item(count: 4)), tracker);

            var reverted = Assert.Single(rebaser.ModifiedItems(Strategies["yours"]));

            Assert.Equal("1:UPDATE:valve:3", Summary(reverted));
            Assert.Equal(Action.REMOVE, reverted.ShapesById["extra"].Attributes["size"].Action);
        }
    }
}
