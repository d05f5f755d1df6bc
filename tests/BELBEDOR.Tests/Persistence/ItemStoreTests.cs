using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using BELBEDOR.Persistence.Item;
using BELBEDOR.Persistence.KV;
using BELBEDOR.Persistence.Sqlite;
using Xunit;

namespace BELBEDOR.Tests.Persistence
{
    public class ItemStoreTests : IDisposable
    {
        public record Person(string Id, string Name, string Email, string[] Tags);

        /// <summary>
        /// Indexes: "name", unique "email", multi "tag".
        /// </summary>
        private class PersonStorer : Storer<Person>
        {
            private static byte[] U(string s) => s == null ? null : Encoding.UTF8.GetBytes(s);

            public override byte[] Key(Person item) => U(item.Id);

            public override byte[] Encode(Person item) => U(string.Join("|", new[] { item.Name, item.Email }.Concat(item.Tags)));

            public override Person Decode(byte[] key, byte[] bytes)
            {
                var parts = Encoding.UTF8.GetString(bytes).Split('|');
                return new Person(Encoding.UTF8.GetString(key), parts[0], parts[1], parts.Skip(2).ToArray());
            }

            public override IDictionary<string, Index<Person>> Indexes() =>
                new Dictionary<string, Index<Person>> { { "name", (_, p) => U(p.Name) } };

            public override IDictionary<string, Index<Person>> UniqueIndexes() =>
                new Dictionary<string, Index<Person>> { { "email", (_, p) => U(p.Email) } };

            public override IDictionary<string, MultiIndex<Person>> MultiIndexes() =>
                new Dictionary<string, MultiIndex<Person>> { { "tag", (_, p) => p.Tags.Select(U) } };
        }

        private readonly string _file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".sqlite.db");
        private readonly Store _store;
        private readonly ItemStore<Person> _items;

        public ItemStoreTests()
        {
            _store = new SQLiteStore("Data Source=" + _file);
            _items = new ItemStore<Person>(_store, new PersonStorer(), "person");
        }

        public void Dispose()
        {
            _store.Dispose();
            foreach (var file in new[] { _file, _file + "-wal", _file + "-shm" }) File.Delete(file);
        }

        private static string Ids(IEnumerable<Person> people) => string.Join(",", people.Select(p => p.Id).OrderBy(id => id));

        [Fact]
        public void StoresFindsAndIndexesRecords()
        {
            _items.BulkUpsert(new[]
            {
                new Person("a", "Ann", "a@x", new[] { "t1", "t2" }),
                new Person("b", "Ann", "b@x", new[] { "t2" })
            });
            Assert.Equal("Ann", _items.FindByKey("a").Name);
            Assert.Equal("a,b", Ids(_items.FindByIndex("name", "Ann")));
            Assert.Equal("a,b", Ids(_items.LazyFindByIndex("tag", "t2")));
            Assert.Equal("a", Ids(_items.FindByIndex("email", "a@x")));
            Assert.Equal("a,b", Ids(_items.FindAll()));
            Assert.Equal(new[] { "t1", "t2" }, _items.GetIndexKeys("tag").Select(Encoding.UTF8.GetString));
            Assert.Equal(2, _items.Size());
            // An index entry lists the record keys as a MessagePack array of byte arrays: [[0x61]].
            Assert.Equal(new byte[] { 0x91, 0x91, 0x61 }, _store.Bucket("__items/person/__indexes/email").Get("a@x"));
            Assert.Throws<ArgumentException>(() => _items.FindByIndex("missing", "x"));
        }

        [Fact]
        public void UpdateAndDeleteMoveIndexEntries()
        {
            _items.Upsert(new Person("a", "Ann", "a@x", new[] { "t1" }));
            _items.Upsert(new Person("a", "Bob", "a@x", new[] { "t2" }));
            Assert.Empty(_items.FindByIndex("name", "Ann"));
            Assert.False(_items.IndexContains("tag", Encoding.UTF8.GetBytes("t1")));
            Assert.Equal("a", Ids(_items.FindByIndex("name", "Bob")));
            Assert.Equal("Bob", _items.Delete("a").Name);
            Assert.Null(_items.Delete("a"));
            Assert.False(_items.IndexContains("email", Encoding.UTF8.GetBytes("a@x")));
            Assert.True(_items.IsEmpty());
        }

        [Fact]
        public void UniqueIndexRejectsSecondRecordAndRollsBack()
        {
            _items.Upsert(new Person("a", "Ann", "same@x", new string[0]));
            Assert.Throws<UniqueIndexViolationException>(() => _items.Upsert(new Person("b", "Bob", "same@x", new string[0])));
            Assert.Null(_items.FindByKey("b"));
            Assert.Empty(_items.FindByIndex("name", "Bob"));
        }

        [Fact]
        public void TruncateAndReindexKeepIndexesInStep()
        {
            _items.Upsert(new Person("a", "Ann", "a@x", new[] { "t" }));
            _store.Bucket("__items/person/__indexes/name").Truncate();
            _items.Reindex();
            Assert.Equal("a", Ids(_items.FindByIndex("name", "Ann")));
            _items.Truncate();
            Assert.False(_items.IndexContains("tag", Encoding.UTF8.GetBytes("t")));
            _items.Upsert(new Person("b", "Bob", "a@x", new string[0]));
            Assert.Equal("b", Ids(_items.FindByIndex("email", "a@x")));
        }
    }
}
