using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using BELBEDOR.Core;
using BELBEDOR.Grpc.Lifecycle;
using BELBEDOR.Grpc.Lifecycle.Subscription;
using PlatformStub;
using Syrerio.Addin.BELBEDOR.Controls;
using Syrerio.Addin.BELBEDOR.Dialogs.BelbedorExporter;
using Syrerio.Addin.BELBEDOR.DigitalThread.Helper;
using Syrerio.Addin.BELBEDOR.Resources;
using Syrerio.Genesys.Client;
using Syrerio.Genesys.Common;
using Syrerio.Genesys.Connector.PrireVex.Api.Domain;
using Syrerio.Genesys.Connector.PrireVex.Plugin;
using Syrerio.Genesys.Connector.PrireVex.Plugin.Constants;
using Syrerio.Genesys.Windows.Addin;
using Xunit;

namespace Syrerio.Addin.BELBEDOR.Tests
{
    [Collection("addin")]
    public class AddinJobTests
    {
        private readonly AddinFixture _f;

        public AddinJobTests(AddinFixture fixture) => _f = fixture;

        [Fact]
        public async Task LogInAndListDataSources()
        {
            var model = new HostModel();
            var settings = _f.Settings();
            var vm = new PrireVexOptionsViewModel(model.Project, settings);

            Assert.True(await vm.Initialize(settings, AddinFixture.Password));
            Assert.Equal(new[] { "Genesys", "Lab" }, (await vm.RetrieveDatasources(settings)).OrderBy(n => n));
        }

        [Theory]
        [InlineData(true, "wrong")]
        [InlineData(false, AddinFixture.Password)]
        public async Task LogInFailsWithTheAddinsMessage(bool serverUp, string password)
        {
            var host = _f.Server.BaseUrl;
            if (!serverUp)
                using (var down = new PlatformServer(0, 0).Start())
                    host = down.BaseUrl;
            var settings = _f.Settings(host);

            Assert.False(await new PrireVexOptionsViewModel(new HostModel().Project, settings).Initialize(settings, password));
            Assert.StartsWith(string.Format(ConnectorPrireVexStrings.BELBEDORConnector_Exception_BELBEDORUnavailable, ""), Injector.Instance.Errors.Single());
        }

        [Fact]
        public async Task ChannelsSubscriptionsAndAttach()
        {
            var model = await _f.LogIn();
            var own = _f.Channel(model);
            var origin = _f.Channel(new HostModel());
            _f.Server.State.Subscribe(new ExpressionProto
            {
                Name = "from-origin", OriginSet = new EntitySetReferenceProto { Id = origin.EntitySetId }, Subscriber = new EntitySetReferenceProto { Id = own.EntitySetId }
            });

            // The channel page loads the project's channels, their subscriptions, packages and viewpoints.
            await BELBEDORProjectData.Initialize(model.Project, true, new List<string>());
            var channel = Assert.Single(BELBEDORProjectData.Channels);
            Assert.Equal(own.Name, channel.Name);
            Assert.Equal(new[] { ConnectorPrireVexStrings.BELBEDORWizard_PartitionManager_Authoritative, "from-origin" },
                BELBEDORProjectData.SubscriptionsPerChannel[channel].Select(s => s.Name));
            Assert.Same(channel, Assert.Single(BELBEDORProjectData.ViewpointChannels[model.Viewpoint]));
            Assert.Same(model.Package, Assert.Single(BELBEDORProjectData.NonDTPackages).Entity);
            Assert.True(await Injector.Instance.AttachToChannel(channel));
        }

        [Fact]
        public async Task PublishDigitalThreadPackage()
        {
            var model = await _f.LogIn();
            var record = _f.Channel(model);
            var pump = model.Add("Pump", 2.5);
            var motor = model.Add("Motor", 4);
            model.Add("Valve", 1);
            model.Relate(pump, motor);
            await Publish(model);

            Assert.Empty(Injector.Instance.Errors);
            Assert.False(Injector.Instance.WasUserCancelled);
            Assert.Equal(_f.Server.State.LatestSuperprint(record.Name), Injector.Instance.LastCommitId);
            Assert.Equal(new[] { "Motor", "Pump", "Valve" }, record.Items.Values.Select(i => i.ExternalItemBin?.ExternalName ?? i.ExternalItemBinV6?.ExternalName).OrderBy(n => n));
            // The relationship travels from both of its ends.
            Assert.Equal(2, Injector.Instance.LastRelationshipCreatedCount);
            var ids = new[] { pump, motor }.Select(e => e.GetAttributeValueString(BELBEDORConstants.GenesysSBEid)).ToList();
            Assert.All(ids, id => Assert.Contains(record.Items.Values, i => i.CorrelationTree.Locator.Contains(id)));
        }

        [Fact]
        public async Task PublishPassesOverACrossProjectEntity()
        {
            var model = await _f.LogIn();
            var record = _f.Channel(model);
            model.Package.GetAttribute(BELBEDORConstants.PackageSBEid).SetValue("thread");
            model.Add("Pump", 2.5);
            var shared = (Syrerio.Genesys.Client.InMemory.Entity)model.Add("Shared", 1);
            shared.IsCrossProject = true;
            shared.GetAttribute(BELBEDORConstants.GenesysSBEid).SetValue("shared-id");
            await Publish(model);

            Assert.Equal(string.Format(ConnectorPrireVexStrings.BelbedorImport_Error_CrossProjectEntitiesUnsupported, "Shared"), Injector.Instance.Errors.Single());
            Assert.Equal(new[] { "Pump" }, record.Items.Values.Select(i => i.ExternalItemBin?.ExternalName ?? i.ExternalItemBinV6?.ExternalName));
        }

        [Fact]
        public async Task PublishToTwoChannelsOfAProject()
        {
            var model = await _f.LogIn();
            var power = model.Project.AddViewpoint("Power").Include(model.Project.Schema.GetEntityDefinition(HostModel.Component));
            var propulsion = model.Project.CreateEntity(model.Project.GetFolder(EntityDefinitionConstants.DigitalThreadPackage), "Propulsion");
            var records = new[] { _f.Channel(model), _f.Channel(model, viewpoint: power) };
            model.Add("Battery Pack", 2.5);
            model.Add("GPS Receiver", 0.1);
            model.Add("ESC Quad", 0.4, propulsion);
            var channels = await Injector.Instance.GetChannelListForProject();

            var scopes = await Publish((channels.Single(c => c.Name == records[0].Name), model.Viewpoint, model.Package),
                (channels.Single(c => c.Name == records[1].Name), power, propulsion));

            var avionics = new[] { "Battery Pack", "GPS Receiver" };
            Assert.Equal(new[] { avionics, new[] { "ESC Quad" } }, scopes);
            Assert.Empty(Injector.Instance.Errors);
            Assert.Equal(new[] { avionics, new[] { "ESC Quad" } }, records.Select(r => r.Items.Values.Select(i => i.ExternalItemBin?.ExternalName ?? i.ExternalItemBinV6?.ExternalName).OrderBy(n => n).ToArray()).ToList());

            // With the other viewpoint's channel attached, the publish attaches to its own first.
            Assert.True(await Injector.Instance.AttachToChannel(channels.Single(c => c.Name == records[0].Name)));
            model.Add("Prop Guard", 0.2, propulsion);
            Injector.Instance.Package = propulsion;
            Injector.Instance.Viewpoint = power;
            Injector.Instance.PopulateNativeItemRepo();
            using (var source = new CancellationTokenSource())
                await AddinFixture.Within(Injector.Instance.Publish(source, propulsion, new List<IEntity> { propulsion }));
            Assert.Empty(Injector.Instance.Errors);
            Assert.Equal(new[] { "ESC Quad", "Prop Guard" }, records[1].Items.Values.Select(i => i.ExternalItemBin?.ExternalName ?? i.ExternalItemBinV6?.ExternalName).OrderBy(n => n));
        }

        [Fact]
        public async Task ImportCreatesAndUpdatesHostEntities()
        {
            var source = await _f.LogIn();
            var record = _f.Channel(source);
            var pump = source.Add("Pump", 2.5);
            source.Relate(pump, source.Add("Motor", 4));
            await Publish(source);

            // Another copy of the project, on another machine, holds an older Pump.
            _f.NewMachine();
            var copy = new HostModel(source.Project.Id);
            var oldPump = copy.Add("Pump", 1);
            oldPump.GetAttribute(BELBEDORConstants.GenesysSBEid).SetValue(pump.GetAttributeValueString(BELBEDORConstants.GenesysSBEid));
            await _f.LogIn(copy);
            var channel = (await Injector.Instance.GetChannelListForProject()).Single();

            // Import page: refresh, then the confirmed tree is committed.
            Injector.Instance.PopulateNativeItemRepo();
            Injector.Instance.UpdateLatestCommitId("");
            Assert.True(await Injector.Instance.AttachToChannel(channel));
            var commitId = await AddinFixture.Within(Injector.Instance.Refresh(false, CancellationToken.None));
            var tree = BelbedorImportConfirmationModel.SetTree("all", "", copy.Package, copy.Viewpoint).tree;
            Injector.Instance.Package = copy.Package;
            Injector.Instance.Viewpoint = copy.Viewpoint;
            await AddinFixture.Within(Injector.Instance.CommitEntities(Selected(tree).ToList()));

            Assert.Empty(Injector.Instance.Errors);
            Assert.Equal(_f.Server.State.LatestSuperprint(record.Name), commitId);
            var components = copy.Project.GetFolder(HostModel.Component).GetAllEntities().ToList();
            Assert.Equal(new[] { "Motor", "Pump" }, components.Select(e => e.Name).OrderBy(n => n));
            Assert.Same(oldPump, components.Single(e => e.Name == "Pump"));
            Assert.Equal(2.5, oldPump.GetAttributeValue(HostModel.Mass));
            var motor = components.Single(e => e.Name == "Motor");
            Assert.Equal(4.0, motor.GetAttributeValue(HostModel.Mass));
            Assert.Contains(motor, oldPump.GetRelationshipTargets(copy.Project.Schema.GetRelationDefinition("performs").Id));
            Assert.Equal(2, copy.Package.GetRelationshipTargets(RelationDefinitionConstants.packages).Count());
        }

        [Fact]
        public async Task UpgradeChannelSubscriptions()
        {
            var origin = await _f.LogIn();
            var originChannel = _f.Channel(origin);
            origin.Add("Pump", 2.5);
            await Publish(origin);

            // The package still names its subscription the old dotted way.
            var model = new HostModel();
            model.Package.GetAttribute(BELBEDORConstants.PackageSBEid).SetValue("origin.sub");
            var own = _f.Channel(model);
            _f.Server.State.Subscribe(new ExpressionProto
            {
                Name = "origin_sub", OriginSet = new EntitySetReferenceProto { Id = originChannel.EntitySetId }, Subscriber = new EntitySetReferenceProto { Id = own.EntitySetId }
            });
            await _f.LogIn(model);
            await BELBEDORProjectData.Initialize(model.Project, false, new List<string>());
            Assert.Equal("origin.sub", BELBEDORProjectData.DTPackages.Single(p => p.Entity != null).SubscriptionName);

            var result = await AddinFixture.Within(Injector.Instance.UpgradeChannel(BELBEDORProjectData.Channels.Single()));

            Assert.True(result.WasSuccessful);
            Assert.Empty(result.Errors);
            Assert.Equal(new[] { "origin" }, result.DeletedSubscriptions);
            Assert.Equal("origin_sub", model.Package.GetAttributeValueString(BELBEDORConstants.PackageSBEid));
        }

        [Fact]
        public async Task PublishReportsAFailedTicket()
        {
            var model = await _f.LogIn();
            var record = _f.Channel(model);
            model.Add("Pump", 2.5);
            await Publish(model);
            await Publish(model);
            Assert.Empty(Injector.Instance.Errors);

            // A platform set up anew has the channel but not the commit this machine last confirmed.
            using (var other = new PlatformServer(0, 0, new Dictionary<string, string> { [AddinFixture.User] = AddinFixture.Password }).Start())
            {
                _f.Channel(model, record.Name, other);
                await _f.LogIn(model, other);
                await Publish(model);

                Assert.Contains("unknown commit", Injector.Instance.Errors.Single());
                Assert.Equal("", Injector.Instance.LastCommitId);
                Assert.Empty(other.State.MustGetChannel(record.Name).Items);
            }
        }

        [Fact]
        public async Task NothingToPublish()
        {
            var model = await _f.LogIn();
            Injector.Instance.Package = model.Package;
            Injector.Instance.Viewpoint = model.Viewpoint;
            Assert.Empty(Injector.Instance.GetScopeEntities());
            Injector.Instance.PopulateNativeItemRepo();

            // Thrown before any publish task starts.
            var e = Record.Exception(() => { Injector.Instance.Publish(new CancellationTokenSource(), model.Package, new List<IEntity> { model.Package }); });
            Assert.Equal(ConnectorPrireVexStrings.BELBEDORConnector_Exception_NoElementsToPublish, e.Message);
        }

        [Fact]
        public void RibbonCommand()
        {
            var command = new ShowProjectNameCommand();
            Assert.Equal(ConnectorPrireVexStrings.CoreProjectCommands_Text_DigitalThread, command.Name);
            Assert.True(command.CanExecute(new AddinContext(new HostModel().Project)));
            Assert.False(command.CanExecute(new AddinContext(null)));
        }

        private static IEnumerable<BELBEDORBaseClass> Selected(IEnumerable<BelbedorImportConfirmationModel> nodes) =>
            nodes.SelectMany(n => (n.Entity == null ? Enumerable.Empty<BELBEDORBaseClass>() : new[] { n.Entity }).Concat(Selected(n.Children)));

        /// <summary>The publish confirmation and Finish of the wizard for the model's package.</summary>
        private static async Task Publish(HostModel model) =>
            await Publish(((await Injector.Instance.GetChannelListForProject()).Single(), model.Viewpoint, model.Package));

        /// <summary>The confirmation page reads each row's scope; Finish attaches and publishes each channel's rows in turn.</summary>
        /// <returns>the names in each row's scope</returns>
        private static async Task<List<string[]>> Publish(params (Channel Channel, IViewpoint Viewpoint, IEntity Package)[] rows)
        {
            var scopes = new List<string[]>();
            foreach (var c in rows)
            {
                Injector.Instance.Package = c.Package;
                Injector.Instance.Viewpoint = c.Viewpoint;
                scopes.Add(Injector.Instance.GetScopeEntities().Select(e => e.Name).OrderBy(n => n).ToArray());
            }
            Injector.Instance.Package = null;
            Injector.Instance.PopulateNativeItemRepo();
            foreach (var channelGroup in rows.GroupBy(c => c.Channel.Name))
            {
                Assert.True(await Injector.Instance.AttachToChannel(channelGroup.First().Channel));
                using (var source = new CancellationTokenSource())
                {
                    var package = channelGroup.First().Package;
                    Injector.Instance.Package = package;
                    Injector.Instance.Viewpoint = channelGroup.First().Viewpoint;
                    await AddinFixture.Within(Injector.Instance.Publish(source, package, channelGroup.Select(p => p.Package).ToList()));
                }
            }
            return scopes;
        }
    }
}
