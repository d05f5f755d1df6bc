/*
 * Code-behind for the import confirmation window; the constructor only loads the XAML-defined
 * layout through InitializeComponent and adds no logic.
 */
using Syrerio.Genesys.Client;
using Syrerio.Genesys.Connector.PrireVex.Plugin;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Effects;

namespace Syrerio.Addin.BELBEDOR.Dialogs.BelbedorExporter
{
    /// <summary>
    /// Interaction logic for BelbedorImportConfirmationDialog.xaml
    /// </summary>
    public partial class BelbedorImportConfirmationDialog : Window
    {

        public BelbedorImportConfirmationDialog()
        {
            InitializeComponent();
        }

    }
}
