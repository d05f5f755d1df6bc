using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using BELBEDOR.Persistence.KV;
using BELBEDOR.Persistence.Memory;
using BELBEDOR.Persistence.Sqlite;
using Xunit;

namespace BELBEDOR.Tests.Persistence
{
    /// <summary>
    /// The key-value jobs every store must do; each store type runs the same body.
    /// </summary>
    public abstract class StoreTests : IDisposable
    {
        protected Store Store;

        protected static byte[] B(params byte[] bytes) => bytes;

        protected static string Keys(ICursor cursor)
        {
            var keys = new List<string>();
            var elements = CursorEnumerator.Enumerate(cursor);
            while (elements.MoveNext()) keys.Add(string.Join(".", elements.Current.Key));
            return string.Join(",", keys);
        }

        public virtual void Dispose() => Store.Dispose();

        [Fact]
        public void BucketPutsGetsDeletesAndCounts()
        {
            var bucket = Store.Bucket("b");
            bucket.Put("k", "v");
            bucket.Put(B(1, 2), B(3));
            Assert.Equal("v", bucket.GetString("k"));
            Assert.Equal(B(3), bucket.Get(B(1, 2)));
            Assert.True(bucket.Contains(Encoding.UTF8.GetBytes("k")));
            Assert.Equal(2, bucket.Count());
            bucket.Delete("k");
            bucket.Delete(B(1, 2));
            Assert.Null(bucket.GetString("k"));
            Assert.Null(bucket.Get(B(1, 2)));
            Assert.False(bucket.Contains(B(1, 2)));
            bucket.Put("x", "y");
            bucket.Truncate();
            Assert.Equal(0, bucket.Count());
        }

        [Fact]
        public void TransactionWritesBucketAndSubBucketTogether()
        {
            Store.Bucket("p").Execute(trx =>
            {
                trx.Put("k", B(1));
                trx.Bucket("p/sub").Put(B(2), B(3));
            });
            Assert.Equal(B(1), Store.Bucket("p").Get("k"));
            Assert.Equal(B(3), Store.Bucket("p/sub").Get(B(2)));
            Assert.True(Store.BucketExists("p/sub"));
            Assert.Equal(new[] { "p/sub" }, Store.ListSubBuckets("p"));
        }

        [Fact]
        public void FailedOrUncommittedTransactionsLeaveNoTrace()
        {
            var bucket = Store.Bucket("t");
            Assert.Throws<InvalidOperationException>(() => bucket.Execute(trx =>
            {
                trx.Put("k", B(1));
                throw new InvalidOperationException();
            }));
            using (var trx = Store.CreateTransaction())
            {
                trx.Bucket("t").Put("j", B(1));
            }
            Assert.Equal(0, bucket.Count());
        }

        [Fact]
        public void ReadonlyTransactionReadsButCannotWrite()
        {
            Store.Bucket("r").Put("k", "v");
            using (var trx = Store.CreateReadonlyTransaction())
            {
                var ro = trx.Bucket("r");
                Assert.Equal("v", Encoding.UTF8.GetString(ro.Get("k")));
                Assert.IsNotAssignableFrom<Writable>(ro);
                Assert.Equal(1, ro.Count());
            }
            Assert.Equal(1, Store.Bucket("r").ExecuteReadonly(trx => trx.Count()));
        }

        [Theory]
        [InlineData(null, true, null, true, false, "1,2,3,4,5")]
        [InlineData(2, false, 4, true, false, "3,4")]
        [InlineData(2, true, 4, false, false, "2,3")]
        [InlineData(4, true, 2, false, true, "4,3")]
        [InlineData(null, true, null, true, true, "5,4,3,2,1")]
        public void CursorWalksQueriedRange(int? start, bool startIncl, int? end, bool endIncl, bool reversed, string expected)
        {
            var bucket = Store.Bucket("q");
            bucket.BulkPut(new byte[] { 5, 3, 1, 4, 2 }, (trx, k) => trx.Put(B(k), B(k)));
            var query = new Query
            {
                StartKey = start == null ? null : B((byte) start), StartKeyInclusive = startIncl,
                EndKey = end == null ? null : B((byte) end), EndKeyInclusive = endIncl,
                Reversed = reversed, Prefetch = 2
            };
            Assert.Equal(expected, Keys(bucket.Find(query)));
            Assert.Equal(expected, bucket.Execute(trx => Keys(trx.Find(query))));
        }

        [Fact]
        public void CursorOrdersKeysAsBytesAndAppliesPredicates()
        {
            var bucket = Store.Bucket("o");
            foreach (var key in new[] { B(2), B(1, 9), B(1), B(200) }) bucket.Put(key, key);
            Assert.Equal("1,1.9,2,200", Keys(bucket.Cursor()));
            var query = new Query { Predicates = { kv => kv.Key.Length == 1, kv => kv.Key[0] > 1 } };
            Assert.Equal("2,200", Keys(bucket.Find(query)));
            var seen = new List<byte[]>();
            bucket.ForEach(kv => seen.Add(kv.Value));
            Assert.Equal(4, seen.Count);
        }

        [Fact]
        public void RenamesListsAndDropsBucketsWithSubBuckets()
        {
            foreach (var name in new[] { "a", "a/x", "a/x/y", "ab" }) Store.Bucket(name).Put("k", name);
            Store.Rename("a", "c");
            Assert.Equal(new[] { "c", "c/x", "c/x/y" }, Store.FindAllBucketsByPrefix("c"));
            Assert.False(Store.BucketExists("a/x"));
            Assert.Equal("a/x/y", Store.Bucket("c/x/y").GetString("k"));
            Assert.Equal(new[] { "c/x" }, Store.ListSubBuckets("c"));
            Store.DropBucket("c");
            Assert.Empty(Store.FindAllBucketsByPrefix("c"));
            Assert.True(Store.BucketExists("ab"));
            Store.Bucket("d/1");
            Store.Bucket("d/2");
            Store.DropBuckets(Store.ListSubBuckets("d").Where(n => n != "d/2").ToList());
            Assert.Equal(new[] { "d/2" }, Store.FindAllBucketsByPrefix("d"));
            Store.Truncate();
            Assert.Empty(Store.FindAllBucketsByPrefix(""));
        }

        [Fact]
        public void CopiesAndMovesBuckets()
        {
            var source = Store.Bucket("s");
            var copy = Store.Bucket("copy");
            source.Put("k", "new");
            copy.Put("k", "old");
            copy.Put("other", "kept");
            copy.CopyFromBucket(source);
            Assert.Equal("new", copy.GetString("k"));
            Assert.Equal("kept", copy.GetString("other"));
            var moved = Store.Bucket("moved");
            source.MoveToBucket(moved);
            Assert.Equal(0, source.Count());
            Assert.Equal("new", moved.GetString("k"));
        }
    }

    public class InMemoryStoreTests : StoreTests
    {
        public InMemoryStoreTests() => Store = new InMemoryStore();
    }

    public class SQLiteStoreTests : StoreTests
    {
        private readonly string _file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".sqlite.db");

        public SQLiteStoreTests() => Store = new SQLiteStore("Data Source=" + _file);

        public override void Dispose()
        {
            base.Dispose();
            foreach (var file in new[] { _file, _file + "-wal", _file + "-shm" }) File.Delete(file);
        }

        [Fact]
        public void KeepsDataAcrossReopeningTheFile()
        {
            Store.Bucket("keep/sub").Put("k", "v");
            Store.Dispose();
            Store = new SQLiteStore("Data Source=" + _file);
            Assert.Equal("v", Store.Bucket("keep/sub").GetString("k"));
            Assert.True(File.Exists(_file));
        }
    }
}
