/*
 * A view model for connection options: it keeps user settings and a project object built from
 * them, and passes connecting and data-source listing to the shared Injector instance. A change of
 * data source is saved to the settings and pushed to the project at once. IsValid follows
 * ConnectionVerified alone, so setters that can affect it also raise its change event.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;
using Syrerio.Addin.BELBEDOR.Controls.GenerateSubmodel;
using Syrerio.Genesys.Client;
using Syrerio.Genesys.Connector.PrireVex.Plugin;

namespace Syrerio.Addin.BELBEDOR.Controls
{
    public sealed class PrireVexOptionsViewModel : INotifyPropertyChanged
    {
        private bool m_includeContextEntities;
        private bool m_ConnectionVerified;

        private IProject m_Project;
        private BelbedorExportUserSettings m_UserSettings;
        private string m_CurrentDatasource;

        private Genesys.Connector.PrireVex.Api.Project m_BelbedorProject;

        public PrireVexOptionsViewModel(IProject project, BelbedorExportUserSettings userSettings)
        {
            m_Project = project;
            m_UserSettings = userSettings;
            m_BelbedorProject = new Genesys.Connector.PrireVex.Api.Project(userSettings.UserName, userSettings.DataSource, m_Project);
            // Assigning through the property, not the field, also stores the value in the
            // settings, saves them and informs the project while constructing.
            CurrentDatasource = userSettings.DataSource;
        }

        public bool ConnectEnabled => true;

        public bool IncludeContextEntities
        {
            get => m_includeContextEntities;
            set
            {
                m_includeContextEntities = value;
                OnPropertyChanged(nameof(IncludeContextEntities));
                OnPropertyChanged(nameof(IsValid));
            }
        }

        public string Error => null;

        public bool ConnectionVerified
        {
            get => m_ConnectionVerified;
            set
            {
                m_ConnectionVerified = value;
                // Only IsValid is announced here, not ConnectionVerified itself.
                OnPropertyChanged(nameof(IsValid));
            }
        }

        public bool IsValid => ConnectionVerified;

        public string CurrentDatasource
        {
            get => m_CurrentDatasource;
            set
            {
                m_CurrentDatasource = value;
                m_UserSettings.DataSource = value;
                // The project gets the value before the settings are saved, so a throwing call
                // here leaves the change unsaved.
                m_BelbedorProject.SetCurrentDatasource(m_CurrentDatasource);
                m_UserSettings.Save();
                OnPropertyChanged(nameof(CurrentDatasource));
            }
        }

        public async Task<bool> Initialize(BelbedorExportUserSettings userSettings, string password)
        {
            // The project is handed to the injector before Initialize, so the connection is made
            // for this project; the password comes from the caller, not the settings.
            Injector.Instance.SetProject(m_BelbedorProject);
            return await Injector.Instance.Initialize(new BELBEDORConnectionProperties(userSettings.Host, userSettings.Port, userSettings.UserName, password, userSettings.DataSourceType));
        }

        public async Task<List<string>> RetrieveDatasources(BelbedorExportUserSettings userSettings)
        {
            var host = userSettings.Host;
            host = host.StartsWith("http") ? host : "https://" + host;
            host += string.IsNullOrEmpty(userSettings.Port) ? "" : ":" + userSettings.Port;
            return await Injector.Instance.GetDatasources(host, userSettings.DataSourceType);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
