// Configure, sign in, publish a few items to a channel and refresh them back.
// Usage: dotnet run --project examples/Quickstart -- ENDPOINT USER PASSWORD CHANNEL
using System;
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
using BELBEDOR.Core.Types;
using BELBEDOR.Grpc;
using BELBEDOR.Persistence.Sqlite;

namespace Quickstart
{
    /// <summary>The application's own item.</summary>
    public class Note
    {
        public string Id { get; set; } = "";
        public string Title { get; set; } = "";
        public int Priority { get; set; }
    }

    /// <summary>Where the application keeps its notes; the SDK reads and writes them through it.</summary>
    public class NoteRepository : ISearchableNativeItemRepository<Note>
    {
        public readonly Dictionary<string, Note> Notes = new Dictionary<string, Note>();

        public Note Find(ItemLocator locator) => Notes.TryGetValue(locator.Get("id") ?? "", out var n) ? n : null;
        public Note CreateEmptyInstance(Correlation correlation, ShapesByName shapes) => new Note { Id = correlation.ItemLocator.Get("id") };
        public Note Create(Correlation correlation, ShapesByName shapes, Note note) => Notes[note.Id] = note;
        public Note Save(Correlation correlation, ShapesByName shapes, Note note) => Notes[note.Id] = note;
        public void Delete(ItemLocator locator) => Notes.Remove(locator.Get("id") ?? "");
        public ICountableEnumerator FindAllBy(Channel channel) => new ListCountableEnumerator<Note>(Notes.Values.ToList());

        /// <summary>Notes are located by id and carry one shape with a title and a priority.</summary>
        public ItemDefinition<Note> Definition()
        {
            var fields = new PropertyFactory<Note>();
            var shape = new Shape<Note>.Builder { ShapeId = "note", ShapeType = "note" };
            shape.Fields["title"] = fields.String(n => n.Title, (n, v) => n.Title = v);
            shape.Fields["priority"] = fields.Integer(n => n.Priority, (n, v) => n.Priority = v);
            return ItemDefinition<Note>.Of(this)
                .WithCorrelationDefinition(new CorrelationDefinition<Note>.Builder
                {
                    ItemLocatorFactory = n => ItemLocator.Builder().Add("id", n.Id).Build(),
                    DisplayNameProvider = n => n.Title,
                    SubscriptionResolver = n => null
                }.Build())
                .WithShape(shape.Build())
                .Build();
        }
    }

    public static class Program
    {
        public static async Task<int> Main(string[] args)
        {
            if (args.Length < 4)
            {
                Console.Error.WriteLine("usage: Quickstart ENDPOINT USER PASSWORD CHANNEL");
                return 2;
            }
            var (endpoint, user, password, channelName) = (args[0], args[1], args[2], args[3]);
            // Fresh local stores each run: a platform that does not know a stored commit rejects it.
            var dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "belbedor-quickstart-" + Guid.NewGuid().ToString("N"))).FullName;

            // 1. Configure: discover the platform's endpoints and open the local stores.
            var options = new SharedOptions
            {
                ClientId = "quickstart",
                ConnectorInfo = new ConnectorInfo("quickstart", "1.0.0"),
                DataSourceType = new DataSourceType("GENESYS"),
                Transport = GrpcTransportFactory.Create((string)null),
                CacheStore = new SQLiteStore("Data Source=" + Path.Combine(dir, "items.sqlite")),
                Store = new SQLiteStore("Data Source=" + Path.Combine(dir, "commits.sqlite"))
            };
            using var shared = await SharedServicesFactory.Create(endpoint, options);

            // 2. Sign in and register the item definition.
            var credentials = new Credentials(user, password);
            using var services = shared.Create(() => credentials);
            await services.AuthService.LoginAsync(credentials);
            var notes = new NoteRepository();
            services.ItemRegistrar.Register(notes.Definition());
            var transport = services.ProvideTransportServicesFactory();

            // 3. Connect to the channel and publish a few notes.
            var channel = (await transport.ProvideConnectService().Connect(channelName, new Dictionary<string, string>())).SingleOrDefault()
                          ?? throw new InvalidOperationException("no channel named " + channelName);
            foreach (var (id, title, priority) in new[] { ("n1", "Write the spec", 1), ("n2", "Review the spec", 2), ("n3", "Ship it", 3) })
                notes.Notes[id] = new Note { Id = id, Title = title, Priority = priority };
            var ticket = await transport.ProvidePublishService().Publish();
            Console.WriteLine($"published {notes.Notes.Count} notes to {channel.Name}: {ticket.Status}, tracking {ticket.TrackingId}, commit {ticket.CommitId}");

            // 4. Forget them locally and refresh the channel's whole content back.
            notes.Notes.Clear();
            var refreshed = await transport.ProvideRefreshService().Refresh("");
            Console.WriteLine($"refreshed {channel.Name}: {refreshed.Ticket.Status}, commit {refreshed.Ticket.CommitId}");
            foreach (var note in notes.Notes.Values.OrderBy(n => n.Id))
                Console.WriteLine($"  {note.Id}: {note.Title} (priority {note.Priority})");
            return notes.Notes.Count == 3 ? 0 : 1;
        }
    }
}
