/*
 * A modal four-page WPF wizard that either publishes selected project packages to BELBEDOR
 * channels or imports entities from them. The constructor builds the pages, wires the step and
 * finish handlers, and then opens the dialog, but only after the schema attribute and folder
 * checks pass. Each step change refreshes the page being entered and saves the publish/import
 * choice. Finishing runs the publish or import through the shared Injector.Instance singleton,
 * records the resulting commit ids in Options.UserSettings, and, if it succeeds, closes the wizard
 * and opens a results dialog built from the Injector's state.
 */
using BELBEDOR.Core;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Syrerio.Addin.BELBEDOR.Controls;
using Syrerio.Addin.BELBEDOR.Controls.DigitalThread;
using Syrerio.Addin.BELBEDOR.Dialogs.BelbedorExporter;
using Syrerio.Addin.BELBEDOR.Resources;
using Syrerio.Genesys.Client;
using Syrerio.Genesys.Client.Schema;
using Syrerio.Genesys.Common;
using Syrerio.Genesys.Connector.PrireVex.Plugin;
using Syrerio.Genesys.Connector.PrireVex.Plugin.Constants;
using Syrerio.Genesys.Windows.Common;
using Syrerio.Genesys.Windows.Common.Controls;
using Syrerio.Genesys.Windows.Common.Dialogs;

namespace Syrerio.Addin.BELBEDOR.Dialogs
{
    public partial class BelbedorExporterDialog : Window, ISubmodelWizard
    {
        /// <summary>
        /// Kept as fields so that exactly these handler instances can be unsubscribed from Wizard
        /// after a successful finish.
        /// </summary>
        private WizardControl.WizardStepChangedEventHandler OnWizardStepChanged;
        private WizardControl.WizardFinishedEventHandler OnWizardFinished;

        public IProject Project { get; set; }

        /// <summary>
        /// Reads and writes the wizard's Next button directly, so Wizard must already be assigned
        /// when this is used.
        /// </summary>
        public bool NextButtonIsEnabled
        {
            get => Wizard.btnNext.IsEnabled;
            set => Wizard.btnNext.IsEnabled = value;
        }

        private WizardControl Wizard { get; set; }
        private List<UserControl> WizardContent { get; }
        private BelbedorFinalStepUC BelbedorFinalStep { get; }
        private BelbedorPublishRefreshChoose ImportExportChoice { get; }
        private PrireVexOptions Options { get; }
        private BelbedorPartitionManager AttachManager { get; }

        /// <summary>
        /// Because the constructor ends by calling ShowDialog, it does not return until the dialog
        /// is closed or a precondition check has failed.
        /// </summary>
        public BelbedorExporterDialog(IProject project)
        {
            InitializeComponent();
            this.SetDialogStyle();

            // Project must be set before ShowDialog runs, since both precondition checks read it.
            Project = project;
            BuildHeader();

            // Each page receives WizardContent.Count before it is added, so its step index matches
            // its position: Options 0, ImportExportChoice 1, AttachManager 2, BelbedorFinalStep 3. Step
            // arithmetic elsewhere such as "WizardStep - 2" relies on this order.
            WizardContent = new List<UserControl>();
            Options = new PrireVexOptions(this, WizardContent.Count);
            WizardContent.Add(Options);
            ImportExportChoice = new BelbedorPublishRefreshChoose(this, WizardContent.Count);
            WizardContent.Add(ImportExportChoice);
            // Shares Options.UserSettings with the partition page, so Options must be constructed
            // first; the same settings object later stores commit ids.
            AttachManager = new BelbedorPartitionManager(this, WizardContent.Count, Options.UserSettings);
            WizardContent.Add(AttachManager);
            BelbedorFinalStep = new BelbedorFinalStepUC(this, WizardContent.Count);
            WizardContent.Add(BelbedorFinalStep);

            // The wizard receives the title, the ordered page list and the label for its final run
            // button; it is added to the container only after both handlers are attached.
            Wizard = new WizardControl(ConnectorPrireVexStrings.CoreProjectCommands_Text_ExportToBELBEDOR, WizardContent, ConnectorPrireVexStrings.BELBEDORExportWizardResultsDialog_Run, this);
            OnWizardStepChanged = new WizardControl.WizardStepChangedEventHandler(Wizard_WizardStepChange);
            OnWizardFinished = new WizardControl.WizardFinishedEventHandler(Wizard_WizardFinished);
            Wizard.WizardStepChange += OnWizardStepChanged;
            Wizard.WizardFinished += OnWizardFinished;
            wizardControlContainer.Children.Add(Wizard);

            ShowDialog();
        }

        /// <summary>
        /// Shows the wizard only when the project schema has the BELBEDOR id attribute on Element and
        /// the digital thread folder exists. Otherwise it reports an expected error and returns
        /// false. The schema check runs first, so a project missing both reports only the schema
        /// error.
        /// </summary>
        public virtual bool? ShowDialog()
        {
            if (!BELBEDORSchemaExtensionsExist())
            {
                ExceptionHandler.HandleExpectedException(ConnectorPrireVexStrings.BelbedorImportExportWizardDialog_Error_InstallDoorsImport,
                    ConnectorPrireVexStrings.CoreProjectCommands_Text_DigitalThread, this);
                return false;
            }

            if (!DTPackageExists())
            {
                ExceptionHandler.HandleExpectedException(ConnectorPrireVexStrings.BelbedorImportExportWizardDialog_Error_SchemaUpdateNeeded,
                    ConnectorPrireVexStrings.CoreProjectCommands_Text_DigitalThread, this);
                return false;
            }

            return base.ShowDialog();
        }

        /// <summary>
        /// Closes the wizard first, then shows the results non-modally. Errors, counts, last step
        /// and cancel state come from Injector.Instance, so this must run after a publish or
        /// import. The selected viewpoint names are joined, for example "A, B".
        /// </summary>
        public void ShowResultDialog()
        {
            Close();
            var channelStr = string.Join(", ", AttachManager.SelectedChannels.Select(c => c.ViewpointName));
            var dialog = new BELBEDORImportExportWizardResultsDialog(Injector.Instance.Errors, Injector.Instance.LastStepCompleted, Injector.Instance.WasUserCancelled, Options.IncludeContextEntities, Injector.Instance.LastEntityCreatedCount, Injector.Instance.LastRelationshipCreatedCount, channelStr, ImportExportChoice.IsPublish);

            dialog.Show();
        }

        public void SetTitle(string title)
        {
            Title = title;
        }

        /// <summary>
        /// Jumps straight to the publish/import choice page, which is step 1.
        /// </summary>
        public void NavigateToImportExportPage()
        {
            Wizard.SetContent(ImportExportChoice.WizardStep);
        }

        /// <summary>
        /// Returns false without checking attributes when the schema has no Element entity
        /// definition.
        /// </summary>
        private bool BELBEDORSchemaExtensionsExist()
        {
            var entityDef = Project.GetSchema().GetEntityDefinition(EntityDefinitionConstants.Element);
            return entityDef != null && EntityHasDoorsSchema(entityDef);
        }

        /// <summary>
        /// Any exception from the attribute lookup is treated the same as a missing attribute.
        /// </summary>
        private bool EntityHasDoorsSchema(IEntityDefinition entityDef)
        {
            try
            {
                return entityDef.GetAttributeDefinition(BELBEDORConstants.GenesysSBEid) != null;
            }
            catch (Exception) { }

            return false;
        }

        /// <summary>
        /// A thrown exception is treated the same as a missing digital thread folder.
        /// </summary>
        private bool DTPackageExists()
        {
            try
            {
                return Project.GetFolder(EntityDefinitionConstants.DigitalThreadPackage) != null;
            }
            catch (Exception) { }

            return false;
        }

        #region Header Methods

        private void BuildHeader()
        {
            belbedorGenHeader.Height = 130;
            belbedorGenHeader.HeaderDescription = ConnectorPrireVexStrings.BelbedorExport_WizardDialog_Header_Description;
        }
        #endregion

        #region WizardStepChanged

        /// <summary>
        /// Dispatches on the step being entered. For the final step (3), Next is disabled and Halt
        /// is set while the asynchronous checks run, and Halt is cleared once they end.
        /// </summary>
        private async void Wizard_WizardStepChange(WizardStepEventArgs stepArgs)
        {
            if (stepArgs.Step == BelbedorFinalStep.WizardStep)
            {
                NextButtonIsEnabled = false;
                Wizard.Halt = true;
                // If the required packages could not be created, the wizard returns two steps,
                // from 3 to 1 (the choice page), and the partition page state is refreshed for the
                // current choice.
                if (AttachManager.CreatedRequiredPackages())
                {
                    AttachManager.CloseWizardPage();

                    // Pairs each selected channel with the latest commit id stored for it in user
                    // settings.
                    var channels = GenerateChannelTuple(AttachManager.SelectedChannels);

                    // If the final page cannot prepare its state, the wizard steps back one page,
                    // from 3 to 2 (the partition page), and that page is refreshed.
                    if (!await BelbedorFinalStep.UpdateUiState(ImportExportChoice.IsPublish, channels, AttachManager.IsOverrideBindingChecked))
                    {
                        Wizard.SetContent(stepArgs.Step - 1);
                        await AttachManager.UpdateUiState(ImportExportChoice.IsPublish);
                    }
                }
                else
                {
                    Wizard.SetContent(stepArgs.Step - 2);
                    await AttachManager.UpdateUiState(ImportExportChoice.IsPublish);
                }

                Wizard.Halt = false;
            }
            else if (stepArgs.Step == Options.WizardStep)
            {
                Options.UpdateUiState();
                // The choice is saved only when the user moves back from the choice page to the
                // options page.
                if (stepArgs.PrevStep == ImportExportChoice.WizardStep)
                {
                    ImportExportChoice.SaveSettings();
                }
            }
            else if (stepArgs.Step == ImportExportChoice.WizardStep)
            {
                ImportExportChoice.UpdateUiState();
            }
            else if (stepArgs.Step == AttachManager.WizardStep)
            {
                // Entering the partition page saves the choice and resets the final page, so the
                // final page is rebuilt the next time it is reached.
                ImportExportChoice.SaveSettings();
                await AttachManager.UpdateUiState(ImportExportChoice.IsPublish);
                BelbedorFinalStep.ResetUiState();
            }
        }

        /// <summary>
        /// Runs when the user presses the run button. isSuccessfull decides whether the handlers
        /// are detached and the results dialog is shown.
        /// </summary>
        private async void Wizard_WizardFinished()
        {
            var isSuccessfull = true;
            if (ImportExportChoice.IsPublish)
            {
                try
                {
                    using (var busyDialog = new BusyDialog(this, ConnectorPrireVexStrings.PublishToBelbedor_BusyDialog_Content, ConnectorPrireVexStrings.PublishToBelbedor_BusyDialog_Title))
                    {
                        // Clears any package left over from an earlier run and fills the native
                        // item repository before the channels are attached.
                        Injector.Instance.Package = null;
                        Injector.Instance.PopulateNativeItemRepo();
                        // Selected channels are grouped by channel name, so each channel is
                        // attached once even when several packages target it.
                        var channelGroups = AttachManager.SelectedChannels.GroupBy(c => c.ChannelName).ToList();
                        foreach (var channelGroup in channelGroups)
                        {
                            // Uses the Channel of the group's first entry only; if that is null,
                            // the whole group is skipped.
                            var fChannel = channelGroup.Select(p => p.Channel).FirstOrDefault();
                            if (fChannel != null)
                            {
                                // If attaching fails, the group is skipped without publishing and
                                // without recording any commit id.
                                var isOk = await Injector.Instance.AttachToChannel(fChannel);
                                if (isOk)
                                {
                                    using (var source = new System.Threading.CancellationTokenSource())
                                    {
                                        // The first entry's package becomes the primary package,
                                        // and every package in the group is passed along. For
                                        // example, group "X" with P1 and P2 publishes with P1 and
                                        // the list [P1, P2].
                                        var package = channelGroup.First().Package.Entity;
                                        Injector.Instance.Package = package;
                                        Injector.Instance.Viewpoint = channelGroup.First().Viewpoint;
                                        await Injector.Instance.Publish(source, package, channelGroup.Select(p => p.Package.Entity).ToList());
                                    }

                                    // Each channel in the group receives the same LastCommitId,
                                    // keyed by project id, viewpoint id and channel name, but only
                                    // when the publish produced no errors.
                                    if (!Injector.Instance.Errors.Any())
                                    {
                                        foreach (var channel in channelGroup)
                                        {
                                            Options.UserSettings.AddCommitId(
                                                BELBEDORConstants.GenerateCommitId(channel.Package.Entity.Project.Id, channel.Viewpoint.Id, channel.ChannelName),
                                                Injector.Instance.LastCommitId);
                                        }
                                    }

                                    // Cancellation is checked only after a group's publish has
                                    // finished, so a running publish always completes before the
                                    // loop stops.
                                    if (busyDialog.IsCanceled)
                                    {
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // The exception message is shown, and the wizard stays open with its handlers
                    // still attached.
                    isSuccessfull = false;
                    ExceptionHandler.HandleExpectedException(ex.Message,
                        ConnectorPrireVexStrings.CoreProjectCommands_Text_DigitalThread, this);
                }
            }
            else
            {
                try
                {
                    using (var busyDialog = new BusyDialog(this, ConnectorPrireVexStrings.BelbedorImportExportWizardDialog_BusyDialog_Importing, ConnectorPrireVexStrings.BelbedorImportExportWizardDialog_BusyDialog_Importing))
                    {
                        // The busy dialog's caption updater is passed in so the import can report
                        // its progress.
                        await BelbedorFinalStep.ImportEntities(busyDialog.UpdateCaption);
                        // Commit ids are keyed by channel name. The first selected channel with a
                        // matching name receives the id, and names with no match are ignored.
                        foreach (var chanNameCommitId_kvp in BelbedorFinalStep.LatestCommitIds)
                        {
                            var selectedChannel = AttachManager.SelectedChannels.Where(c => c.ChannelName.Equals(chanNameCommitId_kvp.Key)).FirstOrDefault();
                            if (selectedChannel != null)
                            {
                                Options.UserSettings.AddCommitId(
                                BELBEDORConstants.GenerateCommitId(selectedChannel.Package.Entity.Project.Id, selectedChannel.Viewpoint.Id, selectedChannel.ChannelName),
                                chanNameCommitId_kvp.Value);
                            }
                        }
                    }
                }
                catch (Exception)
                {
                    isSuccessfull = false;
                    // An import failure shows no message and returns the wizard to step 1 (3 - 2),
                    // the choice page.
                    Wizard.SetContent(BelbedorFinalStep.WizardStep - 2);
                }
            }

            // Both handlers are detached after a successful run. This prevents further step
            // changes or a second finish from running this logic again.
            if (isSuccessfull)
            {
                Wizard.WizardStepChange -= OnWizardStepChanged;
                Wizard.WizardFinished -= OnWizardFinished;
                ShowResultDialog();
            }
        }

        #endregion

        /// <summary>
        /// Returns one (commit id, channel) pair per input channel, in the same order; an empty
        /// input gives an empty list. The key uses this dialog's Project.Id.
        /// </summary>
        private List<(string, BELBEDORChannelInfo)> GenerateChannelTuple(List<BELBEDORChannelInfo> chans)
        {
            var channel_list = new List<(string, BELBEDORChannelInfo)>();
            foreach (var c in chans)
            {
                channel_list.Add((Options.UserSettings.GetLatestCommit(BELBEDORConstants.GenerateCommitId(Project.Id, c.Viewpoint.Id, c.ChannelName)), c));
            }
            return channel_list;
        }
    }
}
