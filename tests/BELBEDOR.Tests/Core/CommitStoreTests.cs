using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using BELBEDOR.Core;
using BELBEDOR.Core.Commit;
using BELBEDOR.Core.Rest;
using BELBEDOR.Core.Rest.Internal;
using BELBEDOR.Core.Services.Repo;
using BELBEDOR.Core.Transport.Internal.Items.Store.Item;
using BELBEDOR.Persistence.Memory;
using Xunit;

namespace BELBEDOR.Tests.Core
{
    public class CommitStoreTests
    {
        /// <summary>
        /// Answers the commit look-up by channel and superprint with the commits confirmed so far.
        /// </summary>
        private class Platform : HttpMessageHandler
        {
            public readonly HashSet<(string, string)> Confirmed = new();

            protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
            {
                var query = HttpUtility.ParseQueryString(request.RequestUri.Query);
                var body = request.RequestUri.AbsolutePath == "/delta/commits" && Confirmed.Contains((query["channel"], query["superprint"]))
                    ? $"[{{\"commitId\": \"id-{query["superprint"]}\", \"superprint\": \"{query["superprint"]}\"}}]"
                    : "[]";
                return Task.FromResult(new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(body) });
            }
        }

        private class Listener : IOnCommittedListener
        {
            public readonly List<string> Calls = new();

            public void OnCommitted(string channelId, string oldCommitId, string newCommitId) => Calls.Add($"{channelId}:{oldCommitId}->{newCommitId}");
        }

        private readonly Platform _platform = new();
        private readonly Listener _listener = new();
        private readonly InMemoryStore _store = new();
        private readonly CommitStore _commits;

        public CommitStoreTests()
        {
            var http = new HttpClient(_platform) { BaseAddress = new Uri("http://platform.test/") };
            var service = new CommitService(new RestClient(http, () => Task.FromResult("token")));
            _commits = new CommitStore(_store, service, new IOnCommittedListener[] { _listener });
        }

        [Fact]
        public async Task DraftIsPromotedOnlyOnceConfirmed()
        {
            await _commits.Save("ch 1", "c1");
            Assert.Equal(ICommitStoreExtensions.GENESIS, await _commits.GetOrGenesis("ch 1"));

            _platform.Confirmed.Add(("ch 1", "c1"));
            Assert.Equal("c1", await _commits.Get("ch 1"));
            Assert.Equal("c1", await _commits.Get("ch 1"));
            Assert.Equal(new[] { "ch 1:genesis->c1" }, _listener.Calls);

            // a newer draft leaves the confirmed commit in place until it is confirmed too
            await _commits.Save("ch 1", "c2");
            Assert.Equal("c1", await _commits.Get("ch 1"));
            Assert.Null(await _commits.Get("ch 2"));
            _platform.Confirmed.Add(("ch 1", "c2"));
            Assert.Equal("c2", await _commits.Get("ch 1"));
            Assert.Equal(new[] { "ch 1:genesis->c1", "ch 1:c1->c2" }, _listener.Calls);

            await _commits.Delete("ch 1");
            Assert.Equal(ICommitStoreExtensions.GENESIS, await _commits.GetOrGenesis("ch 1"));
        }

        [Fact]
        public async Task PromotionMovesItemsAndLocalChangesToTheNewCommit()
        {
            _commits.AddListener(new CommittedItemsPromoter(_store));
            _store.Bucket(BucketNames.Items("ch", "genesis")).Put("k", "item");
            _store.Bucket(BucketNames.ItemsLocalChanges("ch", "genesis")).Put("k", "change");

            await _commits.Save("ch", "c1");
            _platform.Confirmed.Add(("ch", "c1"));
            Assert.Equal("c1", await _commits.Get("ch"));

            Assert.Equal("item", _store.Bucket(BucketNames.Items("ch", "c1")).GetString("k"));
            Assert.Equal("change", _store.Bucket(BucketNames.ItemsLocalChanges("ch", "c1")).GetString("k"));
            Assert.Equal(new[] { BucketNames.Items("ch", "c1") }, _store.ListSubBuckets(BucketNames.ItemsParent("ch")));
        }
    }
}
