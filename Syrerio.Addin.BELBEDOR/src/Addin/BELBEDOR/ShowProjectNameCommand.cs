/*
 * Defines a ribbon command, enabled only while the context holds a project, that returns a new
 * exporter dialog for that project.
 */
using Syrerio.Addin.BELBEDOR.Dialogs;
using Syrerio.Addin.BELBEDOR.Resources;
using Syrerio.Genesys.Windows.Addin;

namespace Syrerio.Addin.BELBEDOR
{
    [ExportToRibbon("BELBEDOR", "", default(RibbonButtonSize))]
    public class ShowProjectNameCommand : IAddinCommand
    {
        private bool IsPrerelease;
        private const string PreReleaseName = "[Pre-Release]";
        public virtual string Name
        {
            // Appends the marker directly, with no space, only when IsPrerelease is set.
            get { return ConnectorPrireVexStrings.CoreProjectCommands_Text_DigitalThread + (IsPrerelease ? PreReleaseName : ""); }
        }

        public virtual string IconUriString
        {
            get { return "pack://application:,,,/Syrerio.Addin.BELBEDOR;component/Resources/images/BelbedorExporterConnector_32.png"; }
        }

        public virtual bool CanExecute(IAddinContext context)
        {
            // Guards Execute, which hands context.Project straight to the dialog.
            return context.Project != null;
        }
        public virtual object Execute(IAddinContext context)
        {
            // A fresh dialog is built on every run.
            return new BelbedorExporterDialog(context.Project);
        }
    }
}
