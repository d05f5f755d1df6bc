using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using BELBEDOR.Core;
using BELBEDOR.Core.Auth;
using BELBEDOR.Core.Enumerator;
using BELBEDOR.Core.Locator;
using BELBEDOR.Core.Services;
using BELBEDOR.Core.Shape;
using BELBEDOR.Core.Shape.Dto;
using BELBEDOR.Core.Transport;
using BELBEDOR.Core.Types;
using BELBEDOR.Grpc;
using BELBEDOR.Persistence.Sqlite;
using PlatformStub;
using Xunit;

namespace BELBEDOR.Tests.Jobs
{
    /// <summary>One platform stand-in for all job tests; each test uses channels of its own.</summary>
    public sealed class PlatformFixture : IDisposable
    {
        public const string DataSourceType = "GENESYS";

        public PlatformServer Server { get; } =
            new PlatformServer(0, 0, new Dictionary<string, string> { ["alice"] = "pw", ["bob"] = "pw" }).Start();

        /// <summary>A new channel in data source "Genesys" with a project parameter.</summary>
        public string NewChannel(string project = null)
        {
            var name = "ch-" + Guid.NewGuid().ToString("N").Substring(0, 8);
            Server.State.AddChannel(name, "Genesys", DataSourceType, new Dictionary<string, string> { ["project"] = project ?? name });
            return name;
        }

        public void Dispose() => Server.Dispose();
    }

    [CollectionDefinition("platform")]
    public class PlatformCollection : ICollectionFixture<PlatformFixture> { }

    /// <summary>A native item: a document with an id, a name and a size.</summary>
    public class Doc
    {
        public string Id { get; set; } = "";
        public string Name { get; set; } = "";
        public int Size { get; set; }
        public string Subscription { get; set; }
        /// <summary>The ids of the documents this one links to.</summary>
        public List<string> Links { get; } = new List<string>();
    }

    /// <summary>The connector's own documents, found and changed by the SDK through the item definition.</summary>
    public class DocRepository : ISearchableNativeItemRepository<Doc>, ILinkManager<Doc, Doc>
    {
        public ConcurrentDictionary<string, Doc> Docs { get; } = new ConcurrentDictionary<string, Doc>();
        public List<string> Created = new List<string>(), Deleted = new List<string>();

        public void Put(params Doc[] docs)
        {
            foreach (var d in docs) Docs[d.Id] = d;
        }

        public Doc Find(ItemLocator locator) => Docs.TryGetValue(locator.Get("id") ?? "", out var d) ? d : null;
        public Doc CreateEmptyInstance(Correlation correlation, ShapesByName shapesByName) => new Doc { Id = correlation.ItemLocator.Get("id") ?? Guid.NewGuid().ToString("N"), Subscription = Authoritative.Is(correlation.Subscription) ? null : correlation.Subscription };
        public Doc Create(Correlation correlation, ShapesByName shapesByName, Doc item) { Created.Add(item.Id); return Docs[item.Id] = item; }
        public Doc Save(Correlation correlation, ShapesByName shapesByName, Doc item) => Docs[item.Id] = item;
        public void Delete(ItemLocator locator) { Deleted.Add(locator.Get("id")); Docs.TryRemove(locator.Get("id") ?? "", out _); }
        public ICountableEnumerator FindAllBy(Channel channel) => new ListCountableEnumerator<Doc>(Docs.Values.OrderBy(d => d.Id).ToList());
        public IEnumerable<Link<Doc>> GetLinks(Doc source, string relationName) => source.Links.Select(id => Link<Doc>.To(Docs[id]));
        public void CreateLink(Doc source, LinkLocator locator, Doc target) => source.Links.Add(target.Id);
        public void RemoveLink(Doc source, LinkLocator locator, Doc target) => source.Links.Remove(target.Id);

        public ItemDefinition<Doc> Definition()
        {
            var p = new PropertyFactory<Doc>();
            var shape = new Shape<Doc>.Builder { ShapeId = "doc", ShapeType = "document" };
            shape.Fields["name"] = p.String(d => d.Name, (d, v) => d.Name = v);
            shape.Fields["size"] = p.Integer(d => d.Size, (d, v) => d.Size = v);
            shape.AddRelationTo("links", this);
            return ItemDefinition<Doc>.Of(this)
                .WithCorrelationDefinition(new CorrelationDefinition<Doc>.Builder
                {
                    ItemLocatorFactory = d => ItemLocator.Builder().Add("id", d.Id).Build(),
                    DisplayNameProvider = d => d.Name,
                    SubscriptionResolver = d => d.Subscription
                }.Build())
                .WithShape(shape.Build())
                .Build();
        }
    }

    /// <summary>What a connector holds after configuring and signing in, as the add-in wires it.</summary>
    public sealed class Client : IDisposable
    {
        public SharedServicesFactory Shared;
        public ServicesFactory Services;
        public DocRepository Repository = new DocRepository();
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "belbedor-jobs-" + Guid.NewGuid().ToString("N"));

        public static Task<Client> SignIn(PlatformFixture f, string user = "alice", string password = "pw") => SignIn(f.Server.BaseUrl, user, password);

        public static async Task<Client> SignIn(string endpoint, string user = "alice", string password = "pw")
        {
            var client = new Client();
            Directory.CreateDirectory(client._dir);
            var opts = new SharedOptions
            {
                ClientId = "jobs-tests",
                ConnectorInfo = new ConnectorInfo("jobs-tests", "1.0.0"),
                DataSourceType = new DataSourceType(PlatformFixture.DataSourceType),
                Transport = GrpcTransportFactory.Create((string)null),
                CacheStore = new SQLiteStore("Data Source=" + Path.Combine(client._dir, "items.sqlite")),
                Store = new SQLiteStore("Data Source=" + Path.Combine(client._dir, "commits.sqlite"))
            };
            client.Shared = await SharedServicesFactory.Create(endpoint, opts);
            var credentials = new Credentials(user, password);
            client.Services = client.Shared.Create(() => credentials, null);
            client.Services.ItemRegistrar.Register(client.Repository.Definition());
            try
            {
                await client.Services.AuthService.LoginAsync(credentials);
            }
            catch
            {
                client.Dispose();
                throw;
            }
            return client;
        }

        public ITransportServicesFactory Transport => Services.ProvideTransportServicesFactory();

        public async Task<Channel> Connect(string channel)
        {
            var found = await Transport.ProvideConnectService().Connect(channel, new Dictionary<string, string>());
            return Assert.Single(found);
        }

        public void Dispose()
        {
            Services?.Dispose();
            Shared?.Dispose();
            try { Directory.Delete(_dir, true); } catch (IOException) { } catch (UnauthorizedAccessException) { }
        }
    }
}
