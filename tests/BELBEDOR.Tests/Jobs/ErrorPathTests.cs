using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using BELBEDOR.Core;
using Grpc.Core;
using PlatformStub;
using Xunit;

namespace BELBEDOR.Tests.Jobs
{
    /// <summary>The error paths the jobs rest on.</summary>
    [Collection("platform")]
    public class ErrorPathTests
    {
        private readonly PlatformFixture _f;

        public ErrorPathTests(PlatformFixture f) => _f = f;

        [Fact]
        public async Task ServerUnavailable()
        {
            var server = new PlatformServer(0, 0, new Dictionary<string, string> { ["alice"] = "pw" }).Start();
            var name = "gone";
            server.State.AddChannel(name, "Genesys", PlatformFixture.DataSourceType, null);
            using var client = await Client.SignIn(server.BaseUrl);
            await client.Connect(name);
            client.Repository.Put(new Doc { Id = "a", Name = "Alpha" });
            server.Dispose();

            var rpc = await Assert.ThrowsAsync<RpcException>(() => client.Transport.ProvidePublishService().Publish());
            Assert.Equal(StatusCode.Unavailable, rpc.StatusCode);
            Assert.Null(await client.Services.ProvideCommitStore().Get(name));
            await Assert.ThrowsAnyAsync<HttpRequestException>(() => Client.SignIn(server.BaseUrl));
        }

        [Fact]
        public async Task UnknownBaseCommit_FailsTicket_AndResetsRefresh()
        {
            var name = _f.NewChannel();
            using var publisher = await Client.SignIn(_f);
            using var reader = await Client.SignIn(_f, "bob");
            publisher.Repository.Put(new Doc { Id = "a", Name = "Alpha" });
            await publisher.Connect(name);
            await reader.Connect(name);
            var published = await publisher.Transport.ProvidePublishService().Publish();

            var response = await reader.Transport.ProvideRefreshService().Refresh("no-such-commit");

            Assert.Equal(Operation.Status.Rejected, response.Ticket.Status);
            Assert.Contains("no-such-commit", response.Ticket.Remarks);
            Assert.Equal("Alpha", reader.Repository.Docs["a"].Name);
            Assert.Equal(published.CommitId, await reader.Services.ProvideCommitStore().Get(name));

            var publish = await reader.Transport.ProvidePublishService().Publish("no-such-commit");
            Assert.Equal(Operation.Status.Rejected, publish.Status);
            Assert.Equal(published.CommitId, await reader.Services.ProvideCommitStore().Get(name));
        }

        [Fact]
        public async Task NotFound()
        {
            using var client = await Client.SignIn(_f);

            Assert.Empty(await client.Transport.ProvideConnectService().Connect("no-such-channel", new Dictionary<string, string>()));
            Assert.Null(client.Services.ProvideChannelProvider()());
            await Assert.ThrowsAnyAsync<Exception>(() => client.Transport.ProvideRefreshService().Refresh());
            var missing = await Assert.ThrowsAsync<ArgumentException>(() => client.Services.ProvideRestServicesFactory().ProvideCommitService().GetCommitById("no-such-commit"));
            Assert.Contains("NotFound", missing.Message);
            Assert.Null(await client.Services.ProvideRestServicesFactory().ProvideCommitService().GetCommitByTrackingId("no-such-tracking"));
        }

        [Fact]
        public async Task ConnectUnimplemented_FallsBackToAttach()
        {
            using var server = new PlatformServer(0, 0, new Dictionary<string, string> { ["alice"] = "pw" }, new PlatformSettings { ConnectSupported = false }).Start();
            server.State.AddChannel("legacy", "Genesys", PlatformFixture.DataSourceType, new Dictionary<string, string> { ["project"] = "p1" });
            using var client = await Client.SignIn(server.BaseUrl);
            var connect = client.Transport.ProvideConnectService();

            var found = Assert.Single(await connect.Connect(new Dictionary<string, string> { ["project"] = "p1" }));
            var created = Assert.Single(await connect.Connect(new Dictionary<string, string> { ["project"] = "p2" }));

            Assert.Equal("legacy", found.Name);
            Assert.Equal("Genesys", found.DataSource);
            Assert.NotEqual("legacy", created.Name);
            Assert.Single(server.State.FindChannels(created.Name, null, new Dictionary<string, string> { ["project"] = "p2" }));
        }
    }
}
