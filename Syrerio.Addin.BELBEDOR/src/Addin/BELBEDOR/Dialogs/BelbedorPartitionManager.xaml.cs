/*
 * Provides the wizard page where a user picks which BELBEDOR channel and subscription rows to
 * import or export for the current project, each row tied to a viewpoint and a package.
 * UpdateUiState sets the import or export mode and then rebuilds the page: it reorders the grid
 * columns and fills PossibleSubscriptions from the saved user settings plus one trailing add-row.
 * Checkbox, button and context-menu handlers keep _SelectedChannels in step with the grid, and
 * after every change the wizard's Next button is re-enabled only when the selection is valid. When
 * the page closes, the selection is written back to the user settings. CreatedRequiredPackages
 * creates any missing packages before an import continues.
 */
using Newtonsoft.Json;
using BELBEDOR.Core;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.ServiceModel;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using Syrerio.Addin.BELBEDOR.Controls.GenerateSubmodel;
using Syrerio.Addin.BELBEDOR.DigitalThread.Helper;
using Syrerio.Addin.BELBEDOR.Plugin.Subscriptions;
using Syrerio.Addin.BELBEDOR.Resources;
using Syrerio.Genesys.Client;
using Syrerio.Genesys.Connector.PrireVex.Plugin;
using Syrerio.Genesys.Connector.PrireVex.Plugin.Constants;
using Syrerio.Genesys.Connector.PrireVex.Plugin.Helpers;
using Syrerio.Genesys.Logging;
using Syrerio.Genesys.Windows.Common;
using Syrerio.Genesys.Windows.Common.Actions;
using Syrerio.Genesys.Windows.Common.Dialogs;
using Syrerio.Genesys.Windows.Common.Extensions;
using Syrerio.Genesys.Windows.Common.InputValidators;

namespace Syrerio.Addin.BELBEDOR.Dialogs
{
    public partial class BelbedorPartitionManager : UserControl, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Host wizard. It supplies the project and owns the Next button state that
        /// UpdateNextButton and ClearUI set.
        /// </summary>
        private ISubmodelWizard WizardDialog;
        /// <summary>
        /// Set by UpdateUiState before each rebuild. It picks the column order and the row
        /// construction mode, and in export mode it makes CreatedRequiredPackages do nothing.
        /// </summary>
        private bool _IsExporting;
        /// <summary>
        /// These three fields and SubscriptionName hold the details of the row most recently
        /// checked in the grid, not of the whole selection.
        /// </summary>
        private IViewpoint _SelectedViewpoint;
        private IEntity _SelectedPackage;
        private Channel _SelectedChannel;
        /// <summary>
        /// Rows currently checked, in the order they were checked. Every row here is also in
        /// PossibleSubscriptions, which the add and remove paths below keep in step.
        /// </summary>
        private List<BelbedorExporter.BELBEDORChannelInfo> _SelectedChannels;

        private BelbedorExportUserSettings _UserSettings;

        private static ChannelInfoViewpointComparer _ChannelInfoVPComparer = new ChannelInfoViewpointComparer();
        /// <summary>
        /// Header texts that give the export column order. UpdateColumnOrder finds each column by
        /// an exact header match, so every entry must equal the header of one existing grid column.
        /// </summary>
        private static string[] _ExportColumnOrder = {
            ConnectorPrireVexStrings.BELBEDORWizard_PartitionManager_TableHeader_Selected,
            ConnectorPrireVexStrings.BELBEDORWizard_PartitionManager_TableHeader_PackageName,
            ConnectorPrireVexStrings.BELBEDORWizard_PartitionManager_TableHeader_ViewpointName,
            ConnectorPrireVexStrings.BELBEDORWizard_PartitionManager_TableHeader_ChannelName,
            ConnectorPrireVexStrings.BELBEDORWizard_PartitionManager_TableHeader_SubscriptionName,
            ConnectorPrireVexStrings.Common_Label_Remove,
        };

        /// <summary>
        /// The same headers in import order, which puts channel and subscription before package and
        /// viewpoint.
        /// </summary>
        private static string[] _ImportColumnOrder = {
            ConnectorPrireVexStrings.BELBEDORWizard_PartitionManager_TableHeader_Selected,
            ConnectorPrireVexStrings.BELBEDORWizard_PartitionManager_TableHeader_ChannelName,
            ConnectorPrireVexStrings.BELBEDORWizard_PartitionManager_TableHeader_SubscriptionName,
            ConnectorPrireVexStrings.BELBEDORWizard_PartitionManager_TableHeader_PackageName,
            ConnectorPrireVexStrings.BELBEDORWizard_PartitionManager_TableHeader_ViewpointName,
            ConnectorPrireVexStrings.Common_Label_Remove,
        };

        /// <summary>
        /// Grid rows. The last entry is always the add-row placeholder that PopulateTable appends,
        /// and AddChannelRow inserts new rows just before it.
        /// </summary>
        public ObservableCollection<BelbedorExporter.BELBEDORChannelInfo> PossibleSubscriptions { get; }
        public int WizardStep { get; private set; }
        public string SubscriptionName { get; private set; }
        public string ChannelName
        {
            get
            {
                return _SelectedChannel?.Name ?? string.Empty;
            }
        }
        public IViewpoint Viewpoint
        {
            get { return _SelectedViewpoint; }
        }
        public IEntity Package
        {
            get { return _SelectedPackage; }
        }
        public Channel Channel
        {
            get { return _SelectedChannel; }
        }
        /// <summary>
        /// Returns Guid.Empty when there is no wizard or project.
        /// </summary>
        public Guid ProjectId
        {
            get
            {
                return _Project != null ? _Project.Id : Guid.Empty;
            }
        }
        public List<BelbedorExporter.BELBEDORChannelInfo> SelectedChannels
        {
            get { return _SelectedChannels; }
        }
        public bool IsOverrideBindingChecked { get; set; }
        public string ImportExportLabel { get; private set; }

        /// <summary>
        /// Reads through to the wizard on each access, so it returns null when no wizard was given.
        /// </summary>
        private IProject _Project
        {
            get { return (WizardDialog != null) ? WizardDialog.Project : null; }
        }

        public BelbedorPartitionManager(ISubmodelWizard wizardDialog, int wizardStep, BelbedorExportUserSettings userSettings)
        {
            InitializeComponent();
            this.WizardDialog = wizardDialog;
            WizardStep = wizardStep;
            _UserSettings = userSettings;
            PossibleSubscriptions = new ObservableCollection<BelbedorExporter.BELBEDORChannelInfo>();
            _SelectedChannels = new List<BelbedorExporter.BELBEDORChannelInfo>();
        }

        /// <summary>
        /// Returns true right away in export mode. For import, it creates a package for each
        /// selected row that is not yet a Genesys package. A failed creation clears the result and
        /// moves on to the next row. A caught exception ends the loop, so the remaining rows are
        /// skipped and the message names the package that was being created.
        /// </summary>
        public bool CreatedRequiredPackages()
        {
            var retVal = true;
            if (_IsExporting)
            {
                return retVal;
            }

            var packageName = string.Empty;
            try
            {
                foreach (var chan in _SelectedChannels)
                {
                    if (chan.Package.IsGenesysPackage) continue;

                    var originalSubName = chan.SubscriptionName; 
                    // An Authoritative row is named after its channel and viewpoint. For example,
                    // channel "Power" on viewpoint "Grid" gives "Power - Grid". Any other row is
                    // named after its subscription.
                    packageName = (chan.SubscriptionName.Equals("Authoritative"))
                        ? chan.ChannelName + " - " + chan.ViewpointName
                        : chan.SubscriptionName;
                    var project = chan.Viewpoint.Project;
                    // Creation goes into the project's digital thread package folder. A null or
                    // non-entity result counts as a failure for this row only.
                    if (!(new CreateEntityAction(null).Execute(this.GetView(), new CreateEntityActionArguments(project.GetFolder(Syrerio.Genesys.Common.EntityDefinitionConstants.DigitalThreadPackage), packageName, true)) is IEntity pkgNode))
                    {
                        retVal = false;
                        continue;
                    }

                    // The BELBEDOR id written to the package follows the same split. An Authoritative
                    // row gets "Power::Authoritative"; any other row keeps its
                    // InitialSubscriptionId.
                    var subId = originalSubName.Equals("Authoritative")
                        ? chan.ChannelName + "::" + originalSubName
                        : chan.InitialSubscriptionId;
                    pkgNode.GetAttribute(BELBEDORConstants.PackageSBEid).SetValue(subId);
                    pkgNode.Update();
                    // The row is given the new package, so SaveSelectedSubscriptions later stores
                    // the created package's id. _SelectedPackage ends up as the last package
                    // created.
                    chan.Package = new BELBEDORPackageEntity(pkgNode, "", "");
                    _SelectedPackage = chan.Package.Entity;
                }
            }
            catch (InvalidOperationException ex)
            {
                ExceptionHandler.HandleExpectedException(ex, ConnectorPrireVexStrings.AttributeDefinitionDialog_Error_AttributeNameCannotBeEmpty);
                retVal = false;
            }
            catch (ArgumentOutOfRangeException ex)
            {
                ExceptionHandler.HandleExpectedArgumentOutOfRangeException(ex);
                retVal = false;
            }
            catch (FaultException<Syrerio.Genesys.Common.FaultContracts.EntityCreationFault> ex)
            {
                ExceptionHandler.HandleExpectedException(ex, string.Format(ConnectorPrireVexStrings.BELBEDORWizard_PartitionManager_PackageCreationError_Create, packageName));
                retVal = false;
            }
            catch (FaultException<Syrerio.Genesys.Common.FaultContracts.DuplicateEntityNameFault> ex)
            {
                ExceptionHandler.HandleExpectedException(ex, string.Format(ConnectorPrireVexStrings.BELBEDORWizard_PartitionManager_PackageCreationError_DuplicateName, packageName));
                retVal = false;
            }
            catch (FaultException<Syrerio.Genesys.Common.FaultContracts.InsufficientPrivilegesFault> ex)
            {
                ExceptionHandler.HandleExpectedException(ex, ConnectorPrireVexStrings.FolderBrowser_Error_EntityCreateInvalidPermissions);
                retVal = false;
            }
            catch (FaultException<Syrerio.Genesys.Common.FaultContracts.EntityUpdateFault> ex)
            {
                ExceptionHandler.HandleExpectedException(ex, string.Format(ConnectorPrireVexStrings.BELBEDORWizard_PartitionManager_PackageCreationError_Update, packageName));
                retVal = false;
            }

            return retVal;
        }

        /// <summary>
        /// Called when the wizard leaves this page. It persists the current selection.
        /// </summary>
        public void CloseWizardPage()
        {
            SaveSelectedSubscriptions();
        }

        /// <summary>
        /// The order matters. Next is disabled first, then the columns are arranged for the current
        /// mode, then the rows are reloaded.
        /// </summary>
        private async Task init()
        {
            ClearUI();
            UpdateColumnOrder();
            await PopulateTable();
        }

        /// <summary>
        /// Rebuilds the grid from scratch. Project data is initialized first. Then one row is built
        /// for each channel saved for this project, and the rows saved as selected are
        /// pre-selected. Error messages are shown only after the busy dialog has been disposed.
        /// </summary>
        private async Task PopulateTable()
        {
            bool missingVPs = false;
            using (var busyDialog = new BusyDialog(Window.GetWindow(this), ConnectorPrireVexStrings.BELBEDORWizard_PartitionManager_RetrievingProjectData_Caption,
                                           ConnectorPrireVexStrings.BELBEDORWizard_PartitionManager_RetrievingProjectData_Title, false))
            {
                PossibleSubscriptions.Clear();
                _SelectedChannels.Clear();

                await BELBEDORProjectData.Initialize(_Project, _IsExporting, _UserSettings.UpgradedChannels);

                foreach (var chanInfo in _UserSettings.GetChannelsForProject(_Project.Id))
                {
                    BelbedorExporter.BELBEDORChannelInfo row = null;
                    try
                    {
                        row = new BelbedorExporter.BELBEDORChannelInfo(chanInfo, _IsExporting);
                        // A row can be upgraded only while its subscription name is absent from
                        // the upgraded list that SetChannelWasUpgraded fills.
                        row.CanUpgrade = !_UserSettings.UpgradedChannels.Contains(chanInfo.SubscriptionName);
                    }
                    catch (FaultException<Syrerio.Genesys.Common.FaultContracts.ViewpointRetrievalFault> vrf)
                    {
                        Logger.LogException(new Exception($"Viewpoint id: {chanInfo.ViewpointId} BELBEDOR-Channel name: {chanInfo.ChannelName}", vrf), LogCategory.Application);
                        missingVPs = true;
                        continue;
                    }

                    PossibleSubscriptions.Add(row);
                    if (row.IsSelected)
                    {
                        _SelectedChannels.Add(row);
                    }
                }
                // The placeholder row built from the mode alone. It acts as the add-row that
                // RemoveChannelRow refuses to remove.
                PossibleSubscriptions.Add(new BelbedorExporter.BELBEDORChannelInfo(_IsExporting));

                OnPropertyChanged("PossibleSubscriptions");
                UpdateNextButton();
            }

            if (missingVPs)
            {
                Syrerio.Genesys.Windows.Common.ExceptionHandler.HandleExpectedException("One or more of the viewpoints used previously within this project were either not found or not currently accessible. Contact your BELBEDOR admin to verify the channel's properties are correct. Review GENESYS logs for further details.");
            }

            // Errors collected during project data initialization are joined into one dialog, one
            // paragraph per channel and viewpoint pair.
            if (BELBEDORProjectData.InitializeErrors.Count > 0)
            {
                StringBuilder errorMsg = new StringBuilder(ConnectorPrireVexStrings.BELBEDORWizard_PartitionManager_RetrievingProjectData_ViewpointErrorDescription);
                foreach (var vpError in BELBEDORProjectData.InitializeErrors)
                {
                    errorMsg.Append("\r\n\r\n");
                    errorMsg.Append(string.Format(ConnectorPrireVexStrings.BELBEDORWizard_PartitionManager_RetrievingProjectData_ViewpointErrorChanVP, vpError.Item1, vpError.Item2));
                }
                ExceptionHandler.HandleExpectedException(errorMsg.ToString(), ConnectorPrireVexStrings.BELBEDORWizard_PartitionManager_RetrievingProjectData_ViewpointErrorCaption, Window.GetWindow(this));
            }
        }

        /// <summary>
        /// The upgrade result carries an initial proceed flag (Item1), messages (Item2) and the
        /// subscriptions to record as upgraded (Item3). If there are messages but no subscriptions,
        /// the user is asked, and a Yes records the row's own subscription and reloads. For
        /// example, a result of (true, [], ["A", "B"]) records A and B and reloads once.
        /// </summary>
        private async Task UpgradeWoburnChannels(BelbedorExporter.BELBEDORChannelInfo selectedChannel)
        {
            var results = await Injector.Instance.UpgradeChannel(selectedChannel.Channel);
            var proceed = results.Item1;
            if (results.Item2.Any() && results.Item3.Count == 0)
            {
                proceed = MessageBox.Show(Window.GetWindow(this), $"Issue detected with Channel or Subscripton update.  Review logs for details.\r\n\r\n{string.Join("\r\n", results.Item2)}\r\n\r\nWould you like to disable this Subscription locally from another upgrade?",
                                        "BELBEDOR Upgrade", MessageBoxButton.YesNo).Equals(MessageBoxResult.Yes);
                if (proceed)
                {
                    _UserSettings.SetChannelWasUpgraded(selectedChannel.ChannelName, selectedChannel.SubscriptionName, _Project.Id);
                    await PopulateTable();
                }
            }
            if (proceed && results.Item3.Count > 0)
            {
                foreach (var sub in results.Item3)
                {
                    _UserSettings.SetChannelWasUpgraded(selectedChannel.ChannelName, sub, _Project.Id);
                }

                await PopulateTable();
            }

        }

        /// <summary>
        /// Moves each listed column, in turn, to the position given by its index in the order
        /// array, so after the loop the first N columns follow the array. First throws if a header
        /// is missing from the grid.
        /// </summary>
        private void UpdateColumnOrder()
        {
            if (LV_ChannelSelection.View is GridView gView)
            {
                var orderedColumns = _IsExporting ? _ExportColumnOrder : _ImportColumnOrder;
                for (var orderIdx = 0; orderIdx < orderedColumns.Count(); orderIdx++)
                {
                    var col = gView.Columns.First(c => c.Header.Equals(orderedColumns[orderIdx]));
                    var idx = gView.Columns.IndexOf(col);
                    if (-1 != idx)
                    {
                        gView.Columns.Move(idx, orderIdx);
                    }
                }
            }
        }

        /// <summary>
        /// _IsExporting must be set before init runs, because both the column order and the row
        /// construction read it. Advanced import options are hidden in export mode.
        /// </summary>
        internal async Task UpdateUiState(bool isExporting)
        {
            _IsExporting = isExporting;
            tb_datasource.Text = _UserSettings.DataSource;

            ImportExportLabel = (isExporting ? ConnectorPrireVexStrings.BELBEDORWizard_PartitionManager_Label_ExportCaption : ConnectorPrireVexStrings.BELBEDORWizard_PartitionManager_Label_ImportCaption);
            OnPropertyChanged("ImportExportLabel");
            ex_AdvancedImportOptions.Visibility = (isExporting ? System.Windows.Visibility.Collapsed : System.Windows.Visibility.Visible);

            WizardDialog.NextButtonIsEnabled = false;

            await init();
        }

        /// <summary>
        /// Next is enabled only when at least one row is checked and no checked row shows a
        /// validation error. An empty selection keeps it disabled.
        /// </summary>
        private void UpdateNextButton()
        {
            WizardDialog.NextButtonIsEnabled = _SelectedChannels.Count != 0 &&
                                               _SelectedChannels.All(c => !c.ErrorVisible);
        }

        private void ClearUI()
        {
            WizardDialog.NextButtonIsEnabled = false;
        }

        /// <summary>
        /// Replaces all saved rows for this project with the current selection, then saves. A row
        /// that raises ArgumentNullException is logged and left out, and the remaining rows are
        /// still saved.
        /// </summary>
        private void SaveSelectedSubscriptions()
        {
            _UserSettings.ClearChannelsForProject(_Project.Id);

            foreach (var sub in _SelectedChannels)
            {
                try
                {
                    _UserSettings.AddSelectedChannel(sub.ChannelName, _Project.Id, sub.Viewpoint.Id, sub.Package.Entity.Id, sub.SubscriptionName, true);
                }
                catch (ArgumentNullException ex)
                {
                    Logger.LogException(ex, LogCategory.Application);
                }
            }

            _UserSettings.Save();
        }

        /// <summary>
        /// When called without a row, builds a new one from a viewpoint. With no viewpoints it
        /// shows an error and adds nothing. With exactly one viewpoint it uses that one without
        /// asking. With several it asks the user, and Cancel adds nothing. Only rows built here run
        /// UpdateValidation. Copies passed in are inserted as they are.
        /// </summary>
        private void AddChannelRow(BelbedorExporter.BELBEDORChannelInfo chan = null)
        {
            if (chan == null)
            {
                var vps = _Project.GetViewpoints();

                if (!vps.Any())
                {
                    ExceptionHandler.HandleExpectedException(ConnectorPrireVexStrings.BELBEDORWizard_PartitionManager_AddRow_NoViewpointError, ConnectorPrireVexStrings.BELBEDORWizard_PartitionManager_RetrievingProjectData_ViewpointErrorCaption, Window.GetWindow(this));
                    return;
                }

                if (vps.Count() > 1)
                {
                    var dialog = new ViewpointSelectionDialog(_Project, Window.GetWindow(this), ConnectorPrireVexStrings.ProjectSpaceExplorer_Label_Viewpoints, ConnectorPrireVexStrings.ViewpointSelectionDialog_Title);
                    dialog.ShowDialog();
                    if (true == dialog.DialogResult)
                    {
                        chan = chan ?? new BelbedorExporter.BELBEDORChannelInfo(dialog.SelectedViewpoint, _IsExporting, true);
                    }
                    else
                    {
                        return;
                    }
                }
                else
                {
                    chan = new BelbedorExporter.BELBEDORChannelInfo(vps.First(), _IsExporting, true);
                }
                chan.UpdateValidation();
            }

            // Inserting at Count - 1 keeps the add-row placeholder last.
            PossibleSubscriptions.Insert(PossibleSubscriptions.Count - 1, chan);

            // A row that arrives already checked is added to the selection here, because no
            // checkbox event fires for it.
            if (chan.IsSelected)
            {
                _SelectedChannels.Add(chan);
                UpdateNextButton();
            }
        }

        /// <summary>
        /// The placeholder row cannot be removed. Removing a row also drops it from the selection.
        /// </summary>
        private void RemoveChannelRow(BelbedorExporter.BELBEDORChannelInfo chan)
        {
            if (chan.IsAddRow)
            {
                return;
            }

            PossibleSubscriptions.Remove(chan);
            _SelectedChannels.Remove(chan);

            UpdateNextButton();
        }

        /// <summary>
        /// Besides adding the row to the selection, this copies its viewpoint, package, channel and
        /// subscription into the page-level properties, so those properties reflect the last row
        /// checked.
        /// </summary>
        private void Evt_ChannelSelected(object sender, System.Windows.RoutedEventArgs e)
        {
            if (((CheckBox)sender).DataContext is BelbedorExporter.BELBEDORChannelInfo chan)
            {
                _SelectedViewpoint = chan.Viewpoint;
                _SelectedPackage = chan.Package.Entity;
                _SelectedChannel = chan.Channel;
                SubscriptionName = chan.SubscriptionName;

                _SelectedChannels.Add(chan);
                UpdateNextButton();
            }
        }

        private void Evt_RemoveRow(object sender, System.Windows.RoutedEventArgs e)
        {
            if (((Button)sender).DataContext is BelbedorExporter.BELBEDORChannelInfo chan)
            {
                RemoveChannelRow(chan);
            }
        }

        private void Evt_AddRow(object sender, System.Windows.RoutedEventArgs e)
        {
            AddChannelRow();
        }

        private void Evt_ChannelDeselected(object sender, System.Windows.RoutedEventArgs e)
        {
            if (((CheckBox)sender).DataContext is BelbedorExporter.BELBEDORChannelInfo chan)
            {
                _SelectedChannels.Remove(chan);
                UpdateNextButton();
            }
        }

        /// <summary>
        /// On the placeholder row this behaves like the add button. On any other row it inserts a
        /// copy of that row.
        /// </summary>
        private void Evt_ContextAddRow(object sender, System.Windows.RoutedEventArgs e)
        {
            var chan = ((MenuItem)sender).DataContext as BelbedorExporter.BELBEDORChannelInfo;
            if (chan.IsAddRow)
            {
                AddChannelRow();
                return;
            }

            var copy = BelbedorExporter.BELBEDORChannelInfo.Copy(chan);
            AddChannelRow(copy);
        }

        private void Evt_ContextRemoveRow(object sender, System.Windows.RoutedEventArgs e)
        {
            var chan = ((MenuItem)sender).DataContext as BelbedorExporter.BELBEDORChannelInfo;
            RemoveChannelRow(chan);
        }

        /// <summary>
        /// Adds one copy of the row for each of its channel's other subscriptions. For example, if
        /// the available subscriptions are A, B and C and the row is on B, copies for A and C are
        /// added. This does nothing on the placeholder row.
        /// </summary>
        private void Evt_ContextAddAllSubscriptions(object sender, System.Windows.RoutedEventArgs e)
        {
            var chan = ((MenuItem)sender).DataContext as BelbedorExporter.BELBEDORChannelInfo;
            if (chan.IsAddRow)
            {
                return;
            }

            foreach (var subscription in chan.AvailableSubscriptions)
            {
                if (subscription.Name != chan.SubscriptionName)
                {
                    var copy = BelbedorExporter.BELBEDORChannelInfo.Copy(chan);
                    copy.Subscription = subscription;
                    AddChannelRow(copy);
                }
            }
            
            UpdateNextButton();
        }

        private void Evt_ChannelChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            UpdateNextButton();
        }

        private void Evt_PackageChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            UpdateNextButton();
        }

        /// <summary>
        /// Next stays disabled while the upgrade runs, including any reload of the table. Once the
        /// upgrade finishes, Next is turned back on whatever the selection is.
        /// </summary>
        private async void Evt_UpgradeRow(object sender, System.Windows.RoutedEventArgs e)
        {
            var chan = ((Button)sender).DataContext as BelbedorExporter.BELBEDORChannelInfo;
            if (chan != null)
            {
                using (var busyDialog = new BusyDialog(Window.GetWindow(this), 
                                       "Attempting to upgrade all subscriptions on Channel " + chan.ChannelName + ".",
                                       "BELBEDOR v6.x to v7.x Subscription Updating", false))
                {
                    WizardDialog.NextButtonIsEnabled = false;
                    await UpgradeWoburnChannels(chan);
                    WizardDialog.NextButtonIsEnabled = true;
                }
            }
        }

        private void OnPropertyChanged(string prop)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(prop));
            }
        }

        /// <summary>
        /// Orders rows by viewpoint name. If either row is null, the two are treated as equal.
        /// </summary>
        private class ChannelInfoViewpointComparer : IComparer<BelbedorExporter.BELBEDORChannelInfo>
        {            
            public int Compare(BelbedorExporter.BELBEDORChannelInfo x, BelbedorExporter.BELBEDORChannelInfo y)
            {
                if (x == null || y == null)
                {
                    return 0;
                }

                return x.ViewpointName.CompareTo(y.ViewpointName);
            }
        }


    }
}
