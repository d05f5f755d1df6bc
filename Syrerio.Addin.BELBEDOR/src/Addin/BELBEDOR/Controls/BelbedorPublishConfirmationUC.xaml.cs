/*
 * Shows, as a wizard page, the packages chosen for publishing and the scope entities each one
 * yields, and decides whether the Next button can be used. InitializeUiState clears the run flag,
 * FillContent rebuilds the tree one channel at a time, and UpdateUiState pushes the flag to the
 * wizard. For each channel, the shared Injector gets that channel's package and viewpoint before
 * it is asked for scope entities. Next is enabled once at least one channel yields an entity.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using Syrerio.Genesys.Client;
using Syrerio.Genesys.Common;
using Syrerio.Genesys.Connector.PrireVex.Plugin;
using Syrerio.Addin.BELBEDOR.Dialogs.BelbedorExporter;
using Syrerio.Genesys.Windows.Common;

namespace Syrerio.Addin.BELBEDOR.Controls
{
    /// <summary>
    /// Interaction logic for BELBEDOR Summary page.
    /// </summary>
    public partial class BelbedorPublishConfirmationUC : UserControl
    {
        /// <summary>
        /// True only while the constructor runs, so that UpdateUiState leaves the wizard's Next
        /// button alone during construction.
        /// </summary>
        private bool IsInitializing { get; }
        private bool IsRunEnabled;

        private ISubmodelWizard WizardDialog { get; }
        internal int WizardStep { get; }
        internal SubmodelScope Scope { get { return SubmodelScope.RequirementsViewpoint; } }

        public BelbedorPublishConfirmationUC(ISubmodelWizard wizardDialog, int wizardStep)
        {
            IsInitializing = true;
            InitializeComponent();

            WizardDialog = wizardDialog;
            WizardStep = wizardStep;
            IsInitializing = false;
        }

        private void FillContent(List<BELBEDORChannelInfo> channels)
        {
            tvSelectedPackages.Items.Clear();
            foreach (var c in channels)
            {
                // These writes overwrite the shared Injector's state for every channel, so after
                // the loop it holds the last channel's package and viewpoint.
                Injector.Instance.Package = c.Package.Entity;
                Injector.Instance.Viewpoint = c.Viewpoint;

                var values = Injector.Instance.GetScopeEntities();
                tvSelectedPackages.Items.Add(new SelectedPackage($"{c.ChannelName} - " + c.Package.Name, values));
                // Once true, the flag stays true. For example, entity counts of 0, 3 and 0 leave
                // it true after the second channel.
                IsRunEnabled = IsRunEnabled == true ? IsRunEnabled : values.Count > 0;
            }
        }

        public void InitializeUiState(List<BELBEDORChannelInfo> channels)
        {
            // Reset first, because FillContent can only raise the flag and would otherwise keep a
            // result from an earlier call.
            IsRunEnabled = false;
            FillContent(channels);
            UpdateUiState();
        }

        public void UpdateUiState()
        {
            if (IsInitializing)
                return;

            WizardDialog.NextButtonIsEnabled = IsRunEnabled;
        }
    }

    /// <summary>
    /// Tree node with two levels: a package heading whose children are leaf nodes, one per entity
    /// name.
    /// </summary>
    public class SelectedPackage
    {
        public System.Collections.ObjectModel.ObservableCollection<SelectedPackage> Entities { get; set; }
        public string Name { get; set; }
        public SelectedPackage(string heading, HashSet<IEntity> entities)
        {
            Name = heading;
            Entities = new System.Collections.ObjectModel.ObservableCollection<SelectedPackage>();
            // Leaf nodes are built with null, which leaves them with an empty child collection.
            if (entities != null)
            {
                foreach (var p in entities)
                {
                    Entities.Add(new SelectedPackage(p.Name, null));
                }
            }
        }
    }
}
