/*
 * Loads channel, subscription, package and viewpoint data for one project into static state that
 * the digital-thread wizard reads. Initialize stores the project and flags, then fills Channels,
 * groups subscriptions per channel, splits the project's packages into DT and non-DT lists, and
 * maps viewpoints to their channels. The subscription and viewpoint steps loop over Channels, so
 * they depend on the channel step having run first. Lists are sorted by name with comparers that
 * treat a null entry as equal to anything. The file also declares plain data classes for a
 * datasource listing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Syrerio.Addin.BELBEDOR.Plugin.Subscriptions;
using Syrerio.Genesys.Client;
using Syrerio.Genesys.Client.Schema;
using Syrerio.Genesys.Common;
using Syrerio.Genesys.Connector.PrireVex.Plugin;
using Syrerio.Genesys.Connector.PrireVex.Plugin.Constants;
using Syrerio.Genesys.Logging;

namespace Syrerio.Addin.BELBEDOR.DigitalThread.Helper
{
    /// <summary>
    /// Plain data holder with no logic: a page of items with status and links, plus counts for
    /// total items, total pages and this page.
    /// </summary>
    internal class BELBEDORDatasourceDTO {
        public string _content { get; set; }
        public string _type { get; set; }
        public _Status _status { get; set; }
        public _Links _links { get; set; }
        public object _embedded { get; set; }
        public _Items[] _items { get; set; }
        public int _totalItems { get; set; }
        public int _totalPages { get; set; }
        public int _count { get; set; }
    }
    public class _Status {
        public bool success { get; set; }
        public object message { get; set; }
        public object code { get; set; }
    }
    public class _Links {
        public Self self { get; set; }
        public Schema schema { get; set; }
    }
    public class Self {
        public string title { get; set; }
        public string href { get; set; }
        public string[] options { get; set; }
        public bool templated { get; set; }
        public string mediaType { get; set; }
    }
    public class Schema {
        public string title { get; set; }
        public string href { get; set; }
        public string[] options { get; set; }
        public bool templated { get; set; }
        public string mediaType { get; set; }
    }
    /// <summary>
    /// One listed datasource with its ids, names, type and audit fields; _modified is typed as a
    /// number, while _created is left untyped.
    /// </summary>
    public class _Items {
        public object _status { get; set; }
        public _Links1 _links { get; set; }
        public object _embedded { get; set; }
        public string _content { get; set; }
        public string _type { get; set; }
        public bool _archived { get; set; }
        public string _clientType { get; set; }
        public object _created { get; set; }
        public string _createdBy { get; set; }
        public string _datasourcetype { get; set; }
        public object _defaultChannelContext { get; set; }
        public string _description { get; set; }
        public string _displayName { get; set; }
        public string _id { get; set; }
        public long _modified { get; set; }
        public string _modifiedBy { get; set; }
        public string _name { get; set; }
        public object[] _serverProperties { get; set; }
    }
    /// <summary>
    /// Item-level links: self plus datasourcetype, channels and partitions, each with the same five
    /// link fields.
    /// </summary>
    public class _Links1 {
        public Self1 self { get; set; }
        public Datasourcetype datasourcetype { get; set; }
        public Channels channels { get; set; }
        public Partitions partitions { get; set; }
    }
    public class Self1 {
        public string title { get; set; }
        public string href { get; set; }
        public string[] options { get; set; }
        public bool templated { get; set; }
        public string mediaType { get; set; }
    }
    public class Datasourcetype {
        public string title { get; set; }
        public string href { get; set; }
        public string[] options { get; set; }
        public bool templated { get; set; }
        public string mediaType { get; set; }
    }
    public class Channels {
        public string title { get; set; }
        public string href { get; set; }
        public string[] options { get; set; }
        public bool templated { get; set; }
        public string mediaType { get; set; }
    }
    public class Partitions {
        public string title { get; set; }
        public string href { get; set; }
        public string[] options { get; set; }
        public bool templated { get; set; }
        public string mediaType { get; set; }
    }

    public class BELBEDORPackageEntity
    {
        public IEntity Entity { get; private set; } = null;

        public string Name { get; private set; } = string.Empty;

        public bool IsGenesysPackage { get; private set; } = false;

        public string SubscriptionName { get; private set; } = string.Empty;

        public BELBEDORPackageEntity(IEntity genEnt, string name = "", string subName = "")
        {
            Entity = genEnt;
            // A null genEnt marks a placeholder with no Genesys entity behind it, and Name then
            // comes from the name argument; otherwise Name comes from the entity and name is
            // ignored.
            IsGenesysPackage = genEnt != null;
            Name = IsGenesysPackage ? genEnt.Name : name;
            SubscriptionName = subName;
        }

    }

    /// <summary>
    /// All members are static, so one project's data is shared by every caller until Initialize
    /// runs again and replaces it.
    /// </summary>
    public static class BELBEDORProjectData
    {
        /// <summary>
        /// Set by Initialize; when true, _InitializePackages leaves out the new-package
        /// placeholder.
        /// </summary>
        private static bool _IsPublishing = false;

        public static IProject Project { get; private set; } = null;
        public static  List<global::BELBEDOR.Core.Channel> Channels { get; private set; } = null;
        public static Dictionary<global::BELBEDOR.Core.Channel, List<BELBEDORSubscription>> SubscriptionsPerChannel { get; private set; }

        public static List<BELBEDORPackageEntity> NonDTPackages { get; private set; } = null;

        public static List<BELBEDORPackageEntity> DTPackages { get; private set; } = null;

        public static Dictionary<IViewpoint, List<global::BELBEDOR.Core.Channel>> ViewpointChannels { get; private set; } = null;

        /// <summary>
        /// Pairs of channel name and viewpoint id whose viewpoint could not be fetched; reset to an
        /// empty list on each Initialize.
        /// </summary>
        public static List<(string Channel, string Viewpoint)> InitializeErrors { get; private set; } = null;

        public static List<string> UpgradedChannels { get; private set; } = null;

        public static async Task Initialize(IProject project, bool isPublishing, List<string> upgradedChannels)
        {
            InitializeErrors = new List<(string, string)>();
            Project = project;
            UpgradedChannels = upgradedChannels;
            _IsPublishing = isPublishing;
            // Channels must be loaded first, because the next step and _InitializeViewpoints both
            // loop over them; a failure there propagates and leaves the later steps unrun.
            await _InitializeChannels();
            await _InitializeSubscriptionChannels();
            _InitializePackages();
            _InitializeViewpoints();
        }

        private class BELBEDORPackageNameComparer : IComparer<BELBEDORPackageEntity>
        {
            public int Compare(BELBEDORPackageEntity x, BELBEDORPackageEntity y)
            {
                // Comparing with null returns 0 instead of throwing; non-null entries are ordered
                // by Name through string.CompareTo, which is culture-sensitive.
                if (x == null || y == null)
                {
                    return 0;
                }

                return x.Name.CompareTo(y.Name);
            }
        }

        private class SubscriptionNameComparer : IComparer<BELBEDORSubscription>
        {
            public int Compare(BELBEDORSubscription x, BELBEDORSubscription y)
            {
                if (x == null || y == null)
                {
                    return 0;
                }

                return x.Name.CompareTo(y.Name);
            }
        }

        private class ChannelNameComparer : IComparer<global::BELBEDOR.Core.Channel>
        {
            public int Compare(global::BELBEDOR.Core.Channel x, global::BELBEDOR.Core.Channel y)
            {
                if (x == null || y == null)
                {
                    return 0;
                }

                return x.Name.CompareTo(y.Name);
            }
        }

        /// <summary>
        /// A blank BELBEDORSubscription is placed at index 0 of every channel's list, after sorting, so
        /// it always comes first. The same instance is shared by all channels.
        /// </summary>
        private static async Task _InitializeSubscriptionChannels()
        {
            var authSub = new BELBEDORSubscription();
            SubscriptionsPerChannel = new Dictionary<global::BELBEDOR.Core.Channel, List<BELBEDORSubscription>>();

            foreach (var chan in Channels)
            {
                // Subscriptions are fetched one channel at a time, each call awaited before the
                // next starts.
                var subscriptions = await Injector.Instance.GetSubscriptionForChannel(chan);
                subscriptions.Sort(_SubscriptionNameComparer);
                subscriptions.Insert(0, authSub);
                SubscriptionsPerChannel[chan] = subscriptions;
            }
        }

        private static async Task _InitializeChannels() 
        {
            try
            {
                // The injector's current project is checked against this project before the
                // channel list is requested.
                Injector.Instance.VerifyCurrentProject(Project.Id);
                Channels = await Injector.Instance.GetChannelListForProject();
                Channels.Sort(_ChannelNameComparer);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        private static void _InitializePackages()
        {
            NonDTPackages = new List<BELBEDORPackageEntity>();
            DTPackages = new List<BELBEDORPackageEntity>();

            var pDef =  PackageTools.GetPackageDefinitions(Project);
            // Only folders whose definition derives from the digital-thread package are scanned. A
            // package that has an BELBEDOR id attribute with a value counts as DT; all others count as
            // non-DT.
            foreach (var def in pDef.Where(pD => pD.IsDerivedFrom(EntityDefinitionConstants.DigitalThreadPackage)))
            {
                var folder = Project.GetFolder(def);
                var packageEntities = folder.GetAllEntities();
                foreach(var ent in packageEntities)
                {
                    var pkgBelbedorId = ent.GetAttribute(BELBEDORConstants.PackageSBEid);
                    // The attribute must exist and also hold a value for the package to count as
                    // DT.
                    if (pkgBelbedorId != null && pkgBelbedorId.HasValue)
                    {
                        // Only the subscription part of the stored id is kept on the package
                        // entry.
                        var subscriptionName = _GetSubscriptionName(pkgBelbedorId.GetValueString());
                        DTPackages.Add(new BELBEDORPackageEntity(ent, "", subscriptionName));
                       
                    }
                    else
                    {
                        NonDTPackages.Add(new BELBEDORPackageEntity(ent, "" , ""));
                    }

                }
            }

            // One placeholder instance serves both lists; it is inserted after sorting, so it
            // stays at index 0, and only when not publishing.
            var newPkg = new BELBEDORPackageEntity(null, Resources.ConnectorPrireVexStrings.BELBEDORWizard_PartitionManager_NewPackage, "");
            NonDTPackages.Sort(_PackageNameComparer);
            if (!_IsPublishing)
            {
                NonDTPackages.Insert(0, newPkg);
            }

            DTPackages.Sort(_PackageNameComparer);
            if (!_IsPublishing)
            {
                DTPackages.Insert(0, newPkg);
            }
        }

        private static string _GetSubscriptionName(string subName)
        {
            // The second part is returned only when the string splits on "::" into exactly two.
            // Example: "x::sub" gives "sub", while "sub" or "a::b::c" comes back unchanged.
            var tokens = subName.Split(new string[] { "::" }, StringSplitOptions.None);
            subName = 2 == tokens.Length ? tokens[1] : subName;
            return subName;
        }

        private static void _InitializeViewpoints()
        {
            ViewpointChannels = new Dictionary<IViewpoint, List<global::BELBEDOR.Core.Channel>>();

            foreach (var chan in Channels)
            {
                var viewpointString = chan.Properties["viewpoint"];

                // Channels with no viewpoint value, or a value that is not a Guid, are skipped
                // without an error entry.
                if (string.IsNullOrEmpty(viewpointString) == false && Guid.TryParse(viewpointString, out Guid vId))
                {
                    try
                    {
                        IViewpoint vP = Project.GetViewpoint(vId);
                        if (ViewpointChannels.ContainsKey(vP))
                        {
                            ViewpointChannels[vP].Add(chan);
                        }
                        else
                        {
                            ViewpointChannels[vP] = new List<global::BELBEDOR.Core.Channel> { chan };
                        }
                    }
                    catch (System.ServiceModel.FaultException<Syrerio.Genesys.Common.FaultContracts.ViewpointRetrievalFault> exception)
                    {
                        // A viewpoint retrieval fault is recorded and logged at Debug, and the
                        // loop goes on with the next channel; other exceptions are not caught
                        // here.
                        InitializeErrors.Add((chan.Name, vId.ToString()));
                        Logger.LogException(exception, Syrerio.Genesys.Logging.LogCategory.Debug);
                    }
                }
            }
        }

        /// <summary>
        /// These static fields are set when the class is first used, before any Initialize step
        /// sorts with them.
        /// </summary>
        private static BELBEDORPackageNameComparer _PackageNameComparer = new BELBEDORPackageNameComparer();
        private static ChannelNameComparer _ChannelNameComparer = new ChannelNameComparer();
        private static SubscriptionNameComparer _SubscriptionNameComparer = new SubscriptionNameComparer();
    }
}
