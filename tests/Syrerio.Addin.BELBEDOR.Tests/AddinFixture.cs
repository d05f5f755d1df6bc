using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using PlatformStub;
using Syrerio.Addin.BELBEDOR.Controls;
using Syrerio.Addin.BELBEDOR.Controls.GenerateSubmodel;
using Syrerio.Genesys.Client.InMemory;
using Syrerio.Genesys.Common;
using Syrerio.Genesys.Connector.PrireVex.Plugin.Constants;
using Xunit;

namespace Syrerio.Addin.BELBEDOR.Tests
{
    /// <summary>One platform stand-in for all add-in tests; the add-in's Injector is one per process.</summary>
    public sealed class AddinFixture : IDisposable
    {
        public const string User = "engineer", Password = "secret";

        public AddinFixture()
        {
            _home = Path.Combine(Path.GetTempPath(), "belbedor-addin-" + Guid.NewGuid().ToString("N"));
            // The user settings and the add-in's stores go to a folder of this run.
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", _home);
            NewMachine();
            Server = new PlatformServer(0, 0, new Dictionary<string, string> { [User] = Password }, new PlatformSettings
            {
                DataSources =
                {
                    new DataSourceSetting { Name = "Genesys", DataSourceType = "GENESYS" },
                    new DataSourceSetting { Name = "Lab", DataSourceType = "GENESYS" },
                    new DataSourceSetting { Name = "Doors", DataSourceType = "DOORS" }
                }
            }).Start();
        }

        private readonly string _home;

        public PlatformServer Server { get; }

        /// <summary>A host data folder of its own, as on another machine: the add-in's stores start empty.</summary>
        public void NewMachine() => ProgramDataInfo.DataFolderPath = Path.Combine(_home, Guid.NewGuid().ToString("N"), "Data", "User");

        /// <summary>The settings the options page edits, pointed at the stand-in.</summary>
        public BelbedorExportUserSettings Settings(string host = null)
        {
            var uri = new Uri(host ?? Server.BaseUrl);
            var settings = new BelbedorExportUserSettings();
            // Mono's settings provider saves an unchanged default as empty; hold the type as a stored setting.
            settings["DataSourceType"] = "GENESYS";
            settings.Host = uri.Scheme + "://" + uri.Host;
            settings.Port = uri.Port.ToString();
            settings.UserName = User;
            return settings;
        }

        /// <summary>Logs in as the options page does, for a new host project.</summary>
        public async Task<HostModel> LogIn(HostModel model = null, PlatformServer server = null)
        {
            model = model ?? new HostModel();
            var settings = Settings((server ?? Server).BaseUrl);
            Assert.True(await new PrireVexOptionsViewModel(model.Project, settings).Initialize(settings, Password));
            return model;
        }

        /// <summary>A channel of the host project and viewpoint on the stand-in, as the channel manager makes them.</summary>
        public PlatformState.ChannelRecord Channel(HostModel model, string name = null, PlatformServer server = null, Viewpoint viewpoint = null) =>
            (server ?? Server).State.AddChannel(name ?? "ch-" + Guid.NewGuid().ToString("N").Substring(0, 8), "Genesys", "GENESYS", new Dictionary<string, string>
            {
                ["project"] = model.Project.Id.ToString(), ["viewpoint"] = (viewpoint ?? model.Viewpoint).Id.ToString(), ["moduleNames"] = ""
            });

        /// <summary>Fails instead of hanging when the add-in never ends a task.</summary>
        public static async Task Within(Task task)
        {
            Assert.Same(task, await Task.WhenAny(task, Task.Delay(60000)));
            await task;
        }

        public static async Task<T> Within<T>(Task<T> task)
        {
            await Within((Task)task);
            return task.Result;
        }

        public void Dispose()
        {
            Server.Dispose();
            try { Directory.Delete(_home, true); } catch (IOException) { }
        }
    }

    [CollectionDefinition("addin")]
    public class AddinCollection : ICollectionFixture<AddinFixture> { }

    /// <summary>A host project with the add-in's schema extension (the id attribute on Element), a
    /// Component definition with a mass attribute and a "performs"/"performed by" relation, a viewpoint
    /// showing components, and one digital-thread package.</summary>
    public sealed class HostModel
    {
        public static readonly Guid Component = Guid.NewGuid(), Mass = Guid.NewGuid();

        /// <param name="projectId">the project's id; another copy of a project shares it</param>
        public HostModel(Guid? projectId = null)
        {
            var schema = InMemorySchema.CreateDefault();
            var element = (EntityDefinition)schema.GetEntityDefinition(EntityDefinitionConstants.Element);
            element.AddAttribute(BELBEDORConstants.GenesysSBEid, "belbedorId", DataType.String);
            var component = schema.AddEntityDefinition(Component, "Component", element);
            component.AddAttribute(Mass, "mass", DataType.Float);
            schema.AddRelationDefinition(Guid.NewGuid(), "performs", component, component, "performed by");
            Project = new InMemoryProject(projectId ?? Guid.NewGuid(), schema);
            Viewpoint = Project.AddViewpoint("Architecture").Include(component);
            Package = Project.CreateEntity(Project.GetFolder(EntityDefinitionConstants.DigitalThreadPackage), "Thread");
        }

        public InMemoryProject Project { get; }
        public Viewpoint Viewpoint { get; }
        public Syrerio.Genesys.Client.IEntity Package { get; }

        /// <summary>A component in the package (the model's own unless another is named) with a mass; the package "packages" it.</summary>
        public Syrerio.Genesys.Client.IEntity Add(string name, double mass, Syrerio.Genesys.Client.IEntity package = null)
        {
            var entity = Project.CreateEntity(Project.GetFolder(Component), name);
            entity.GetAttribute(Mass).SetValue(mass);
            Project.CreateRelationship(Project.Schema.GetRelationDefinition(RelationDefinitionConstants.packages), package ?? Package, entity);
            return entity;
        }

        public void Relate(Syrerio.Genesys.Client.IEntity source, Syrerio.Genesys.Client.IEntity target) =>
            Project.CreateRelationship(Project.Schema.GetRelationDefinition("performs"), source, target);
    }
}
