using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using BELBEDOR.Core;
using BELBEDOR.Core.Domain.Audit;
using BELBEDOR.Core.Domain.Subscription;
using BELBEDOR.Core.Dto.Builders;
using BELBEDOR.Core.Mapper;
using BELBEDOR.Core.Rebase;
using BELBEDOR.Core.Transport;
using BELBEDOR.Core.Transport.Upgrade;
using PlatformStub;
using Xunit;

namespace BELBEDOR.Tests.Jobs
{
    [Collection("platform")]
    public class JobTests
    {
        private readonly PlatformFixture _f;

        public JobTests(PlatformFixture f) => _f = f;

        private static Doc[] Docs(params (string id, string name, int size)[] docs) =>
            docs.Select(d => new Doc { Id = d.id, Name = d.name, Size = d.size }).ToArray();

        [Fact]
        public async Task ConfigureAndSignIn()
        {
            // Tokens shorter-lived than the client's one-minute margin count as expired at once.
            using var server = new PlatformServer(0, 0, new Dictionary<string, string> { ["alice"] = "pw" }, new PlatformSettings { TokenLifetimeSeconds = 30 }).Start();
            using var client = await Client.SignIn(server.BaseUrl);
            Assert.Equal(server.GrpcPort, client.Shared.Configuration.GrpcEndpoint.port);
            var first = client.Services.AuthService.Holder;
            Assert.Equal("alice", server.State.UserOf("Bearer " + first.Token));

            var fresh = await client.Services.AuthService.GetFreshTokenAsync();

            Assert.NotEqual(first.Token, fresh);
            Assert.Equal("alice", server.State.UserOf("Bearer " + fresh));
            Assert.NotEqual(first.RefreshToken, client.Services.AuthService.Holder.RefreshToken);
            var refused = await Assert.ThrowsAsync<ArgumentException>(() => Client.SignIn(server.BaseUrl, "alice", "wrong"));
            Assert.Contains("Unauthorized", refused.Message);
        }

        [Fact]
        public async Task ConnectToChannel()
        {
            var name = _f.NewChannel("project-2");
            using var client = await Client.SignIn(_f);
            var connect = client.Transport.ProvideConnectService();

            var byProject = Assert.Single(await connect.Connect(new Dictionary<string, string> { ["project"] = "project-2" }));

            Assert.Equal(name, byProject.Name);
            Assert.Equal("Genesys", byProject.Partition);
            Assert.Equal(name, byProject.Properties["entity-set-name"]);
            Assert.Equal(byProject, client.Services.ProvideChannelProvider()());
            Assert.Same(byProject, Assert.Single(await connect.Connect(name, new Dictionary<string, string>())));
        }

        [Fact]
        public async Task PublishItems()
        {
            var name = _f.NewChannel();
            using var client = await Client.SignIn(_f);
            client.Repository.Put(Docs(("a", "Alpha", 1), ("b", "Beta", 2)));
            await client.Connect(name);

            var ticket = await client.Transport.ProvidePublishService().Publish();

            Assert.Equal(Operation.Status.Committed, ticket.Status);
            Assert.False(string.IsNullOrEmpty(ticket.TrackingId));
            Assert.Equal(_f.Server.State.LatestSuperprint(name), ticket.CommitId);
            Assert.Equal(new[] { "Alpha", "Beta" }, _f.Server.State.MustGetChannel(name).Items.Values
                .Select(e => e.ExternalItemBinV6?.ExternalName ?? e.ExternalItemBin.ExternalName).OrderBy(n => n));
            Assert.Equal(ticket.CommitId, await client.Services.ProvideCommitStore().Get(name));
        }

        [Fact]
        public async Task RefreshItems()
        {
            var name = _f.NewChannel();
            using var publisher = await Client.SignIn(_f);
            using var reader = await Client.SignIn(_f, "bob");
            publisher.Repository.Put(Docs(("a", "Alpha", 1), ("b", "Beta", 2), ("c", "Gamma", 3)));
            await publisher.Connect(name);
            await reader.Connect(name);
            await publisher.Transport.ProvidePublishService().Publish();

            var first = await reader.Transport.ProvideRefreshService().Refresh();

            Assert.Equal(new[] { "a", "b", "c" }, reader.Repository.Created.OrderBy(x => x));
            Assert.Equal("Beta", reader.Repository.Docs["b"].Name);
            Assert.Equal(3, reader.Repository.Docs["c"].Size);
            Assert.Equal(first.Ticket.CommitId, await reader.Services.ProvideCommitStore().Get(name));

            publisher.Repository.Docs["b"].Name = "Beta 2";
            publisher.Repository.Docs.TryRemove("c", out _);
            var second = await publisher.Transport.ProvidePublishService().Publish();
            var again = await reader.Transport.ProvideRefreshService().Refresh();

            Assert.Equal(second.CommitId, again.Ticket.CommitId);
            Assert.Equal("Beta 2", reader.Repository.Docs["b"].Name);
            Assert.Equal(new[] { "c" }, reader.Repository.Deleted);
            Assert.Equal(new[] { "a", "b" }, reader.Repository.Docs.Keys.OrderBy(x => x));
            Assert.Equal(Operation.Status.Current, (await reader.Transport.ProvideRefreshService().Refresh()).Ticket.Status);

            // An update that removes a link takes it from the native document.
            reader.Repository.Docs["a"].Links.Add("b");
            var mapper = (ItemMapper)reader.Services.ItemRegistrar;
            var update = new ItemBuilder(mapper.MapToExternalItem(reader.Repository.Docs["a"]));
            update.Shapes[0].Relations[0].Action = BELBEDOR.Core.Dto.Action.REMOVE;
            mapper.MapToNativeItem(new ItemEnvelope { Item = update.Build() }, MappingOperation.UPDATE);
            Assert.Empty(reader.Repository.Docs["a"].Links);
        }

        /// <summary>Two users on one channel, each with the items published first.</summary>
        private async Task<(Client alice, Client bob, string channel)> TwoOnOneChannel()
        {
            var name = _f.NewChannel();
            var alice = await Client.SignIn(_f);
            var bob = await Client.SignIn(_f, "bob");
            alice.Repository.Put(Docs(("x", "X", 1), ("y", "Y", 2)));
            await alice.Connect(name);
            await bob.Connect(name);
            await alice.Transport.ProvidePublishService().Publish();
            await bob.Transport.ProvideRefreshService().Refresh();
            return (alice, bob, name);
        }

        [Fact]
        public async Task Synchronize()
        {
            var (alice, bob, name) = await TwoOnOneChannel();
            using (alice) using (bob)
            {
                alice.Repository.Docs["y"].Size = 20;
                await alice.Transport.ProvidePublishService().Publish();
                bob.Repository.Put(Docs(("z", "Z", 3)));

                var ticket = await bob.Transport.ProvideSynchronizeService().Synchronize();

                Assert.Equal(Operation.Status.Committed, ticket.Status);
                Assert.Equal(20, bob.Repository.Docs["y"].Size);
                Assert.Equal(3, _f.Server.State.MustGetChannel(name).Items.Count);
                Assert.Equal(ticket.CommitId, await bob.Services.ProvideCommitStore().Get(name));
                await alice.Transport.ProvideRefreshService().Refresh();
                Assert.Equal(new[] { "x", "y", "z" }, alice.Repository.Docs.Keys.OrderBy(k => k));
                Assert.Equal(20, alice.Repository.Docs["y"].Size);
            }
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public async Task RebaseLocalChange(bool acceptYours)
        {
            var (alice, bob, _) = await TwoOnOneChannel();
            using (alice) using (bob)
            {
                alice.Repository.Docs["x"].Name = "X by alice";
                await alice.Transport.ProvidePublishService().Publish();
                bob.Repository.Docs["x"].Name = "X by bob";

                var ticket = await bob.Transport.ProvideSynchronizeService().Rebase(
                    acceptYours ? new RebaseStrategyType.AcceptYours() : new RebaseStrategyType.AcceptTheirs());

                Assert.Equal(Operation.Status.Committed, ticket.Status);
                var expected = acceptYours ? "X by bob" : "X by alice";
                Assert.Equal(expected, bob.Repository.Docs["x"].Name);
                await alice.Transport.ProvideRefreshService().Refresh();
                Assert.Equal(expected, alice.Repository.Docs["x"].Name);
                Assert.Equal("Y", alice.Repository.Docs["y"].Name);
            }
        }

        /// <summary>Records which way the publish asked to synchronize.</summary>
        private class AskedStrategy : IPublishStrategy
        {
            public string Asked;
            public Ticket DoResetSync(Ticket ticket, PublishOptions opts) { Asked = "reset"; return ticket; }
            public Ticket DoFullSync(Ticket ticket, PublishOptions opts, string commitId) { Asked = "full"; return ticket; }
            public bool ShouldRetry(Ticket ticket) => false;
            public int MaxAttempts() => 1;
            public long GetDefaultRetryInMilliseconds() => 0;
        }

        [Fact]
        public async Task PublishFromAnOldBase_AsksForFullSync()
        {
            var (alice, bob, name) = await TwoOnOneChannel();
            using (alice) using (bob)
            {
                bob.Repository.Put(Docs(("m4", "M4", 4)));
                await bob.Transport.ProvidePublishService().Publish();
                alice.Repository.Put(Docs(("m2", "M2", 2)));
                var strategy = new AskedStrategy();

                var ticket = await alice.Transport.ProvidePublishService().Publish(null, strategy);

                Assert.Equal(Operation.Status.Rejected, ticket.Status);
                Assert.True(ticket.StatusCodeIs(Operation.StatusCode.RejectStaleData));
                Assert.Equal("full", strategy.Asked);
                Assert.Equal(3, _f.Server.State.MustGetChannel(name).Items.Count);
                Assert.Equal(Operation.Status.Committed, (await alice.Transport.ProvideSynchronizeService().Synchronize()).Status);
                Assert.Equal(new[] { "M2", "M4", "X", "Y" }, _f.Server.State.MustGetChannel(name).Items.Values
                    .Select(e => e.ExternalItemBinV6?.ExternalName ?? e.ExternalItemBin.ExternalName).OrderBy(n => n));
            }
        }

        /// <summary>Checks each envelope against the local documents: a matching name passes.</summary>
        private class DocVerifier : IVerificationHandler
        {
            private readonly DocRepository _local;
            public DocVerifier(DocRepository local) => _local = local;

            public async Task Handle(IVerificationReporter reporter, IItemEnvelopesToVerify envelopes)
            {
                foreach (var e in envelopes)
                {
                    var ok = _local.Docs.TryGetValue(e.Locator.Get("id"), out var doc) && doc.Name == e.Item.Name;
                    await reporter.Report(e.CorrelationId, new VerifiedItem { FieldsOk = ok, Memo = e.Item.Name });
                }
            }
        }

        [Fact]
        public async Task Verify()
        {
            var (alice, bob, _) = await TwoOnOneChannel();
            using (alice) using (bob)
            {
                bob.Repository.Docs["y"].Name = "Y changed";

                var ticket = await bob.Transport.ProvideVerificationService().Verify(VerifyOptions.Default, new DocVerifier(bob.Repository));

                var audits = _f.Server.State.QueryAudits(new Dictionary<string, string> { ["trackingId"] = ticket.TrackingId, ["auditLevel"] = "level3" }, "remarks", "asc");
                Assert.Equal(new[] { "failed", "success" }, audits.Select(a => (string)a["status"]));
                Assert.All(audits, a => Assert.Equal("bob", (string)a["username"]));
                Assert.Contains("Y", (string)audits[0]["remarks"]);
            }
        }

        [Fact]
        public async Task VerifyAfterPublish()
        {
            var name = _f.NewChannel();
            using var client = await Client.SignIn(_f);
            client.Repository.Put(Docs(("a", "A", 1), ("b", "B", 2), ("c", "C", 3), ("d", "D", 4)));
            await client.Connect(name);
            await client.Transport.ProvidePublishService().Publish();

            var ticket = await client.Transport.ProvideVerificationService().Verify(VerifyOptions.Default, new DocVerifier(client.Repository));

            var audits = _f.Server.State.QueryAudits(new Dictionary<string, string> { ["trackingId"] = ticket.TrackingId, ["auditLevel"] = "level3" }, "remarks", "asc");
            Assert.Equal(4, audits.Count);
            Assert.All(audits, a => Assert.Equal("success", (string)a["status"]));
        }

        [Fact]
        public async Task AuditTrackingAndCommits()
        {
            var name = _f.NewChannel();
            using var client = await Client.SignIn(_f);
            client.Repository.Put(Docs(("a", "Alpha", 1)));
            await client.Connect(name);
            var ticket = await client.Transport.ProvidePublishService().Publish();
            var rest = client.Services.ProvideRestServicesFactory();

            Assert.Equal(Operation.Status.Committed, await rest.ProvideAuditService().GetStatusByTrackingId(ticket.TrackingId));
            Assert.Equal(ticket.CommitId, await client.Transport.ProvideTrackingService().GetCommitId(ticket.TrackingId));
            var commits = rest.ProvideCommitService();
            var commit = await commits.GetCommitByTrackingId(ticket.TrackingId);
            Assert.Equal(ticket.CommitId, commit.Superprint);
            Assert.Equal(commit, await commits.GetCommitById(commit.CommitId));
            Assert.True(await commits.IsCommitted(name, ticket.CommitId));
            Assert.False(await commits.IsCommitted(name, "no-such-superprint"));
            Assert.Single(await commits.GetCommitsByChannel(name));

            var written = await rest.ProvideAuditService().CreateAudit(ticket.TrackingId,
                new InternalAuditRequest(new AuditRequest { Status = Operation.Status.Refreshed, Channel = name, Remarks = "checked" }, "jobs-tests", "alice"));
            Assert.Equal(Operation.Status.Refreshed, written.Status);
            Assert.Equal(Operation.Status.Refreshed, await rest.ProvideAuditService().GetStatusByTrackingId(ticket.TrackingId));
        }

        [Fact]
        public async Task SubscriptionsPartitionsAndEntitySets()
        {
            var origin = _f.NewChannel();
            var subscriber = _f.NewChannel();
            using var alice = await Client.SignIn(_f);
            using var bob = await Client.SignIn(_f, "bob");
            alice.Repository.Put(Docs(("a", "Alpha", 1), ("b", "Beta", 2)));
            await alice.Connect(origin);
            await alice.Transport.ProvidePublishService().Publish();
            var domain = bob.Services.ProvideDomainServicesFactory();

            var partition = Assert.Single(await domain.ProvidePartitionService().FindByName("Genesys"));
            Assert.Empty(await domain.ProvidePartitionService().FindByName("no-such-partition"));
            var originSet = Assert.Single(await domain.ProvideEntitySetService().FindByName(partition.Identity.Id, origin));
            var subscriberSet = Assert.Single(await domain.ProvideEntitySetService().FindByName(partition.Identity.Id, subscriber));
            Assert.Equal("Genesys." + origin, originSet.Fqn);

            var subscriptions = domain.ProvideSubscriptionService();
            var subscription = await subscriptions.Subscribe(new SubscriptionRequest { Subscriber = subscriberSet, Origin = originSet });
            Assert.Equal(SubscriptionType.ENTITY_SET, subscription.Type);
            Assert.Equal(new[] { originSet.Fqn }, subscription.OriginFQNs);
            Assert.Equal(subscription.Name, Assert.Single(await subscriptions.List(subscriberSet)).Name);

            await bob.Connect(subscriber);
            await bob.Transport.ProvideRefreshService().Refresh();
            Assert.Equal(subscription.Name, bob.Repository.Docs["a"].Subscription);

            alice.Repository.Docs["a"].Name = "Alpha 2";
            await alice.Transport.ProvidePublishService().Publish();
            await subscriptions.Merge(new MergeRequest(subscription.Name, subscriberSet) { Action = UserAction.ACCEPT });
            await bob.Transport.ProvideRefreshService().Refresh();
            Assert.Equal("Alpha 2", bob.Repository.Docs["a"].Name);

            await subscriptions.Unsubscribe(subscription);
            Assert.Empty(await subscriptions.List(subscriberSet));
            await Assert.ThrowsAnyAsync<Exception>(() => subscriptions.Unsubscribe(subscription));
        }

        [Fact]
        public async Task UpgradeChannelSubscriptions()
        {
            var origin = _f.NewChannel();
            var subscriber = _f.NewChannel();
            using var alice = await Client.SignIn(_f);
            using var bob = await Client.SignIn(_f, "bob");
            alice.Repository.Put(Docs(("a", "Alpha", 1), ("b", "Beta", 2)));
            await alice.Connect(origin);
            await alice.Transport.ProvidePublishService().Publish();
            var domain = bob.Services.ProvideDomainServicesFactory();
            var sets = domain.ProvideEntitySetService();
            var subscription = await domain.ProvideSubscriptionService().Subscribe(new SubscriptionRequest
            {
                Subscriber = Assert.Single(await sets.FindByName("Genesys", subscriber)),
                Origin = Assert.Single(await sets.FindByName("Genesys", origin))
            });
            var channel = await bob.Connect(subscriber);
            var upgraded = new List<UpgradeSubscription>();

            var ticket = await bob.Transport.ProvideUpgradeServiceFactory().CreateWoburnUpgradeService().Upgrade("", channel,
                subs => { upgraded.AddRange(subs); return Task.CompletedTask; });

            Assert.Equal(Operation.Status.Committed, ticket.Status);
            Assert.Equal(2, upgraded.Count);
            Assert.All(upgraded, u => Assert.Equal(subscription.Name.Replace('_', '.'), u.OldSubscriptionName));
            Assert.All(upgraded, u => Assert.Equal(subscription.Name, u.NewSubscription.Name));
            Assert.Equal(subscription.Name, bob.Repository.Docs["b"].Subscription);
            Assert.Equal(ticket.CommitId, await bob.Services.ProvideCommitStore().Get(subscriber));
        }
    }
}
