using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using BELBEDOR.Persistence;
using Xunit;

namespace BELBEDOR.Tests.Persistence
{
    public class BatchInserterTests
    {
        [Fact]
        public void FlushesFullBatchesThenTheRest()
        {
            var batches = new List<string>();
            var inserter = new BatchInserter<int>(batch => batches.Add(string.Join("", batch)), 2);
            inserter.InsertAll(Enumerable.Range(1, 5).GetEnumerator());
            inserter.Flush();
            inserter.Add(6);
            Assert.Equal(new[] { "12", "34", "5" }, batches);
            inserter.Flush();
            Assert.Equal("6", batches.Last());
        }

        [Fact]
        public async Task AsyncInserterAwaitsFullBatchesThenTheRest()
        {
            var batches = new List<string>();
            var inserter = new AsyncBatchInserter<int>(2, async batch =>
            {
                await Task.Yield();
                batches.Add(string.Join("", batch));
            });
            foreach (var i in Enumerable.Range(1, 3)) await inserter.Add(i);
            Assert.Equal(new[] { "12" }, batches);
            await inserter.Flush();
            await inserter.Flush();
            Assert.Equal(new[] { "12", "3" }, batches);
        }
    }
}
