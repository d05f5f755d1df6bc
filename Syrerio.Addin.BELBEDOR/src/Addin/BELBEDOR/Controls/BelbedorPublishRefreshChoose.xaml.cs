/*
 * Lets the user choose between publishing and refreshing, and keeps that choice in
 * BelbedorExportUserSettings. UpdateUiState restores the saved choice and always enables Next. The
 * radio handler writes each change back, and SaveSettings stores it.
 */
using System.Windows;
using System.Windows.Controls;

using Syrerio.Genesys.Windows.Common;
using Syrerio.Addin.BELBEDOR.Controls.GenerateSubmodel;

namespace Syrerio.Addin.BELBEDOR.Controls
{
    public partial class BelbedorPublishRefreshChoose : UserControl
    {
        private ISubmodelWizard WizardDialog;
        private BelbedorExportUserSettings UserSettings;
        public int WizardStep { get; private set; }

        /// <summary>
        /// An unset radio button counts as not publishing.
        /// </summary>
        public bool IsPublish => rb_Publish.IsChecked ?? false;

        public BelbedorPublishRefreshChoose(ISubmodelWizard wizardDialog, int wizardStep)
        {
            InitializeComponent();

            WizardDialog = wizardDialog;
            WizardStep = wizardStep;

            UserSettings = new BelbedorExportUserSettings();
        }

        public void SaveSettings()
        {
            UserSettings.Save();
        }
        
        internal void UpdateUiState()
        {
            if (UserSettings.IsExport)
                rb_Publish.IsChecked = true;
            else
                rb_Refresh.IsChecked = true;
            WizardDialog.NextButtonIsEnabled = true;
        }

        private void Evt_RB_Select(object sender, RoutedEventArgs e)
        {
            // An unset state is stored as export, which is the opposite default to IsPublish.
            UserSettings.IsExport = rb_Publish.IsChecked ?? true;
        }
    }
}
