/*
 * Collects the repository host, port, user, password and data source for the exporter wizard, and
 * checks the login. The constructor fills the fields from saved user settings, and the data source
 * list holds only the saved value until a login succeeds. Editing a field clears
 * ConnectionVerified, saves the settings and sets Next from ViewModel.IsValid. VerifyCredentials
 * uses the Connect button's enabled state to stop a second check from starting while one is
 * running. On success it loads the data sources and titles the wizard; on failure it shows the
 * first error the Injector reports.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Collections.Generic;

using Syrerio.Addin.BELBEDOR.Controls.GenerateSubmodel;
using Syrerio.Genesys.Client;
using Syrerio.Genesys.Connector.PrireVex.Plugin;
using Syrerio.Genesys.Windows.Common;
using Syrerio.Genesys.Windows.Common.Dialogs;
using Syrerio.Genesys.Logging;

using Syrerio.Addin.BELBEDOR.Dialogs;
using Syrerio.Addin.BELBEDOR.Resources;

namespace Syrerio.Addin.BELBEDOR.Controls
{
    /// <summary>
    /// Interaction logic for PrireVexOptions.xaml
    /// </summary>
    public partial class PrireVexOptions : UserControl
    {
        private BelbedorExporterDialog WizardDialog { get; }
        internal int WizardStep { get; }
        private readonly PrireVexOptionsViewModel ViewModel;
        internal bool IncludeContextEntities => ViewModel.IncludeContextEntities;

        public BelbedorExportUserSettings UserSettings { get; }

        public PrireVexOptions(BelbedorExporterDialog wizardDialog, int wizardStep)
        {
            InitializeComponent();

            WizardDialog = wizardDialog;
            WizardStep = wizardStep;

            UserSettings = new BelbedorExportUserSettings();
            DataContext = ViewModel = new PrireVexOptionsViewModel(WizardDialog.Project, UserSettings);

            var previousProviders = UserSettings.Providers;

            txtHost.Text = UserSettings.Host;
            txtPort.Text = UserSettings.Port;
            txtUser.Text = UserSettings.UserName;
            InitializeDatasource(UserSettings.DataSource);

            Loaded += PrireVexOptions_Loaded;
        }

        private void PrireVexOptions_Loaded(object sender, RoutedEventArgs e)
        {
            UpdateUiState();
            // Detaching here means the focus and validity setup runs only on the first Loaded
            // event.
            Loaded -= PrireVexOptions_Loaded; // Dont hang around
        }

        private void TxtHost_LostFocus(object sender, RoutedEventArgs e)
        {
            ViewModel.ConnectionVerified = false;
            UserSettings.Host = this.txtHost.Text;
            _SaveAndUpdate();
        }
            private void TxtPort_LostFocus(object sender, RoutedEventArgs e)
        {
            ViewModel.ConnectionVerified = false;
            UserSettings.Port = this.txtPort.Text;
            _SaveAndUpdate();
        }

        private void TxtUser_LostFocus(object sender, RoutedEventArgs e)
        {
            ViewModel.ConnectionVerified = false;
            UserSettings.UserName = this.txtUser.Text;
            _SaveAndUpdate();
        }

        private void CmbDataSource_Changed(object sender, SelectionChangedEventArgs e)
        {
            ViewModel.ConnectionVerified = false;
            // AddedItems is empty when the selection is cleared; the saved data source then stays
            // as it was, but the connection still counts as unverified.
            if (e.AddedItems.Count > 0)
            {
                UserSettings.DataSource = e.AddedItems[0].ToString();
                UserSettings.Save();
            }
        }

        private async void Btn_ConnectDigitalThread_Click(object sender, RoutedEventArgs e)
        {
            await VerifyCredentials();
        }

        private async void Credentials_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                // If a password was entered, then connect and go to next step
                if (txtPassword.Password.Any())
                {
                    await VerifyCredentials();
                    // VerifyCredentials has just set this from ViewModel.IsValid, so Enter moves
                    // to the next page only after a valid login.
                    if (WizardDialog.NextButtonIsEnabled)
                    {
                        WizardDialog.NavigateToImportExportPage();
                    }
                }
                else // has no password
                {
                    txtPassword.Focus();
                }
            }
            else
            {
                // Any other key enables Connect again, so once the user edits the credentials
                // another check is possible.
                btnConnect.IsEnabled = true;
            }
        }

        public void UpdateUiState()
        {
            // Afterwards, focus goes to the user box if it is empty or only whitespace, and to the
            // password box otherwise.
            UpdateUiValidState();
            (txtUser.Text == null || txtUser.Text.Trim().Length == 0 ? (UIElement)txtUser : txtPassword).Focus();
        }

        private void UpdateUiValidState()
        {
            WizardDialog.NextButtonIsEnabled = ViewModel.IsValid;
        }

        private void _SaveAndUpdate()
        {
            UserSettings.Save();

            UpdateUiValidState();
        }

        private async Task VerifyCredentials()
        {
            // A disabled button means a check is running or the login has already succeeded, so
            // repeated clicks or Enter presses do nothing.
            if (!btnConnect.IsEnabled) { return; }
            ViewModel.ConnectionVerified = false;
            btnConnect.IsEnabled = false;

            using (var busyDialog = new BusyDialog(Window.GetWindow(this), ConnectorPrireVexStrings.Login_Dialog_BusyDialog_Title_ConnectingToRepository, ConnectorPrireVexStrings.BelbedorImportExportLogin_BusyDialog_LoginValidation, false))
            {
                if (await ViewModel.Initialize(UserSettings, txtPassword.Password)) // returns true if the username and password are valid
                {
                    var datasources = await ViewModel.RetrieveDatasources(UserSettings);
                    cmbDataSource.ItemsSource = datasources;
                    if (datasources.Any())
                    {
                        // Keeps the saved source if the server still lists it, otherwise takes the
                        // first. For example, a list of A and B with B saved picks B; with C saved
                        // it picks A.
                        cmbDataSource.SelectedItem = datasources.Contains(UserSettings.DataSource) ? UserSettings.DataSource : datasources[0];
                    }
                    // The port is added only when it is set. For example, host srv with no port
                    // gives "[srv]", and with port 8080 gives "[srv:8080]".
                    WizardDialog.SetTitle(ConnectorPrireVexStrings.CoreProjectCommands_Text_DigitalThread + " - [" + UserSettings.Host + 
                        (string.IsNullOrEmpty(UserSettings.Port) ? "" : ":" + UserSettings.Port) + "]");
                    ViewModel.ConnectionVerified = true;
                }
                else // not valid
                {
                    // Enabled again only on failure; after a success it stays disabled until a key
                    // is pressed in the credential fields.
                    btnConnect.IsEnabled = true;
                    ExceptionHandler.HandleExpectedException(Injector.Instance.Errors.First<string>());
                }
            }
            // Runs after both outcomes, so a failed check turns Next off because
            // ConnectionVerified is false.
            WizardDialog.NextButtonIsEnabled = ViewModel.IsValid;
        }

        private void InitializeDatasource(string previousDatasource)
        {
            // Until a login loads the real list, the combo box holds just the saved value so that
            // it can be shown as selected.
            cmbDataSource.ItemsSource = new List<string> { previousDatasource };
            cmbDataSource.SelectedItem = previousDatasource;
        }
    }
}
