/*
 * The control pulls channel data into the native repository, shows one confirmation tree per
 * subscription, and later commits the entities those trees hold. Import must run first. For each
 * distinct channel it populates the repository, sets the last commit id, attaches, refreshes and
 * records the returned commit id. It then builds the subscription trees and collects new parameter
 * correlation ids. ImportEntities walks the trees, adds subscribed updates whose keys are among
 * those ids, and commits them through the shared Injector. A cancellation source created by Import
 * is cancelled and disposed on unload or finalization.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Syrerio.Addin.BELBEDOR.Controls.GenerateSubmodel;
using Syrerio.Addin.BELBEDOR.Dialogs.BelbedorExporter;
using Syrerio.Addin.BELBEDOR.Resources;
using Syrerio.Genesys.Common;
using Syrerio.Genesys.Connector.Common;
using Syrerio.Genesys.Connector.PrireVex.Api.Domain;
using Syrerio.Genesys.Connector.PrireVex.Plugin;
using Syrerio.Genesys.Logging;
using Syrerio.Genesys.Windows.Common.Dialogs;

namespace Syrerio.Addin.BELBEDOR.Dialogs;

/// <summary>
///     Interaction logic for BelbedorImportConfirmationUC.xaml
/// </summary>
public partial class BelbedorImportConfirmationUC
{
    #region Fields

    /// <summary>
    /// Created and filled by Import from the second item SetTree returns; ImportEntities filters
    /// updates by these keys, so it depends on Import having run.
    /// </summary>
    private List<string> NewParameterCorrelationIds;

    private readonly BelbedorExporterDialog WizardDialog;

    /// <summary>
    /// Keyed by channel name and cleared on each Import; channels are deduplicated there, so Add
    /// never sees the same key twice in one run.
    /// </summary>
    public Dictionary<string, string> CommitIdsForChannel;

    /// <summary>
    /// Replaced on each Import call; its token goes to Refresh and is checked before each
    /// subscription tree is built.
    /// </summary>
    private CancellationTokenSource RefreshTokenSource;

    /// <summary>
    /// Passed unchanged to Refresh for every attached channel.
    /// </summary>
    public bool OverrideParameterBinding = false;

    #endregion

    #region Methods

    /// <summary>
    ///     Initializes a new instance of the <see cref="BelbedorImportConfirmationUC" /> class.
    /// </summary>
    public BelbedorImportConfirmationUC(BelbedorExporterDialog wizardDialog)
    {
        WizardDialog = wizardDialog;
        CommitIdsForChannel = new();
        InitializeComponent();
        // Hooked so an in-flight refresh is cancelled when the control leaves the visual tree.
        Unloaded += Window_Unloaded;
    }

    private void Window_Unloaded(object sender, RoutedEventArgs e)
    {
        // Null until Import has run, so there is nothing to cancel or dispose before that.
        if (RefreshTokenSource == null) return;
        if (!RefreshTokenSource.IsCancellationRequested)
        {
            RefreshTokenSource.Cancel();
        }

        RefreshTokenSource.Dispose();
    }

    ~BelbedorImportConfirmationUC()
    {
        // The handler ignores its arguments, so nulls are enough here.
        Window_Unloaded(null, null);
    }

    /// <summary>
    ///     Get the Entities for Import
    /// </summary>
    internal List<BELBEDORBaseClass> GetEntitiesForImport()
    {
        // Only the first tree is read, so entities from further subscription trees are not
        // returned here.
        BelbedorImportConfirmationModel models = (BelbedorImportConfirmationModel)treeView1.Items[0];
        List<BELBEDORBaseClass> selected = new();
        models.Children.ForEach(child => AccumulateSelected(child, selected));
        return selected;
    }

    /// <summary>
    ///     Import the selected Entities to the Repository
    /// </summary>
    public async Task ImportEntities(Action<string> updateBusybox)
    {
        BelbedorExportUserSettings userSettings = new();
        foreach (BelbedorImportConfirmationModel i in treeView1.Items)
        {
            var selected = new List<BELBEDORBaseClass>();
            i.Children.ForEach(child => AccumulateSelected(child, selected));
            // The result is a pair of entity sequences; both are filtered by the correlation ids
            // gathered during Import.
            var updates = Injector.Instance.GetSubscribedEntities(i.SubscriptionName);
            selected =
                selected.Concat(updates.Item1.Where(e => NewParameterCorrelationIds.Contains(e.Identity.Key)))
                    .ToList();
            selected =
                selected.Concat(updates.Item2.Where(e => NewParameterCorrelationIds.Contains(e.Identity.Key)))
                    .ToList();

            // Package and Viewpoint live on the shared Injector, so they are set before each
            // commit to route that tree's entities to its own target.
            Injector.Instance.Package = i.Package;
            Injector.Instance.Viewpoint = i.Viewpoint;
            await Injector.Instance.CommitEntities(selected, updateBusybox);
        }
    }

    /// <summary>
    ///     Import the seleceted Entities from the Vision Repository
    /// </summary>
    public async Task<bool> Import(List<(string, BELBEDORChannelInfo)> channelTuples)
    {
        bool wasSuccessful = true;
        CommitIdsForChannel.Clear();
        RefreshTokenSource = new();
        NewParameterCorrelationIds = new();
        // The tree is cleared and disabled; it is re-enabled only once at least one subscription
        // tree has been built.
        treeView1.ItemsSource = null;
        treeView1.IsEnabled = false;

        // Loop through subscriptions and load up the data into the native repo (if not already), then refresh
        try
        {
            var importModels = new List<BelbedorImportConfirmationModel>();
            using (BusyDialog d = new BusyDialog(Window.GetWindow(this),
                       ConnectorPrireVexStrings.PrireVexImport_BelbedorImportConfirmationUC_BusySyncTitle,
                       ConnectorPrireVexStrings.PrireVexImport_BelbedorImportConfirmationUC_BusySyncTitle, false))
            {
                // Tuples repeat a channel once per subscription, and only the first tuple of each
                // channel drives the refresh and supplies the last commit id. For example,
                // (c1,A),(c1,B),(c2,A) refreshes c1 once with subscriptions [A,B] and c2 once with
                // [A].
                var seenChans = new List<String>{};

                foreach ((string lastCommitId, var channel) in channelTuples)
                {
                    var channelName = channel.ChannelName;
                    if (seenChans.Contains(channelName))
                    {
                        continue;
                    }

                    Injector.Instance.PopulateNativeItemRepo();

                    Injector.Instance.UpdateLatestCommitId(lastCommitId);

                    var subNames = channelTuples.Where(t => t.Item2.ChannelName.Equals(channelName)).Select(t => t.Item2.SubscriptionName).Distinct().ToList();
                    seenChans.Add(channelName);

                    // If attaching fails, the channel gets no commit id and no trees, and the loop
                    // moves on.
                    if (await Injector.Instance.AttachToChannel(channel.Channel))
                    {
                        var commitId = await Injector.Instance.Refresh(
                            OverrideParameterBinding, RefreshTokenSource.Token);
                        CommitIdsForChannel.Add(channelName, commitId);

                        foreach (var subName in subNames)
                        {
                            if (!RefreshTokenSource.IsCancellationRequested)
                            {
                                var info = channelTuples
                                    .Where(t => t.Item2.ChannelName.Equals(channelName) && t.Item2.SubscriptionName.Equals(subName)).FirstOrDefault();

                                // The "Authoritative" subscription is passed as an empty name; the
                                // title still shows it.
                                var tuple = BelbedorImportConfirmationModel.SetTree($"{ConnectorPrireVexStrings.PrireVexImport_BelbedorImportConfirmationUC_AllEntities} [{channelName}] - {subName}"
                                                                                , subName.Equals("Authoritative") ? "" : subName
                                                                                , info.Item2.Package.Entity
                                                                                , info.Item2.Viewpoint);
                                importModels.AddRange(tuple.Item1);
                                NewParameterCorrelationIds.AddRange(tuple.Item2);
                                treeView1.IsEnabled = true;
                            }
                        }
                    }
                }

                treeView1.ItemsSource = importModels;
            }

            // Next is enabled if any of the first tree's first three groups has children. If no
            // tree was built, this indexing throws and the general catch below returns false.
            BelbedorImportConfirmationModel model = (BelbedorImportConfirmationModel)treeView1.Items[0];
            if (model.Children[0].Children.Count != 0 || model.Children[1].Children.Count != 0 ||
                model.Children[2].Children.Count != 0)
            {
                WizardDialog.NextButtonIsEnabled = true;
            }
        }
        catch (BelbedorSyncException s)
        {
            // Sync failures are shown to the user under the publish error title; other exceptions
            // are only logged. Both paths report failure.
            ExceptionHandler.HandleExpectedException(s, ConnectorPrireVexStrings.BelbedorImportExportWizardDialog_Title_BelbedorPublishError);
            wasSuccessful = false;
        }
        catch (Exception e)
        {
            Logger.LogException(e, LogCategory.Error);
            wasSuccessful = false;
        }

        return wasSuccessful;
    }

    /// <summary>
    ///     The Recursive worker function to accumuate selected items
    /// </summary>
    private void AccumulateSelected(BelbedorImportConfirmationModel model, List<BELBEDORBaseClass> list)
    {
        // Nodes without an entity add nothing themselves. The walk is depth-first, so a parent's
        // entity comes before its descendants'.
        if (model.Entity != null)
        {
            list.Add(model.Entity);
        }

        model.Children.ForEach(child => AccumulateSelected(child, list));
    }

    #endregion
}
