/*
 * Hosts the last wizard page. One container, dp_Main, shows either a publish confirmation or an
 * import confirmation. Both children are built once in the constructor and reused. UpdateUiState
 * clears the container and picks the child by the publish flag, while ResetUiState only clears it.
 * The import child also supplies LatestCommitIds and ImportEntities, so both read state left by
 * its last import run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

using Syrerio.Addin.BELBEDOR.Dialogs;
using Syrerio.Addin.BELBEDOR.Dialogs.BelbedorExporter;
using Syrerio.Genesys.Client;
using Syrerio.Genesys.Common;
using Syrerio.Genesys.Logging;
using Syrerio.Genesys.Windows.Common.Exceptions;

namespace Syrerio.Addin.BELBEDOR.Controls.DigitalThread
{
    public partial class BelbedorFinalStepUC : UserControl
    {
        public BelbedorPublishConfirmationUC PublishConfirmation { get; private set; }
        private BelbedorImportConfirmationUC RefreshUC = null;
        private BelbedorExporterDialog WizardDialog = null;
        public int WizardStep { get; private set; } = -1;

        public Dictionary<string, string> LatestCommitIds
        {
            get
            {
                // Read straight from the import child, so it reflects whatever that child's last
                // Import call set.
                return RefreshUC.CommitIdsForChannel;
            }
        }

        public BelbedorFinalStepUC(BelbedorExporterDialog wizardDialog, int wizardStep)
        {
            WizardDialog = wizardDialog;
            WizardStep = wizardStep;
            // Both children are created before InitializeComponent and kept for the control's
            // lifetime; UpdateUiState only changes which one is attached.
            PublishConfirmation = new BelbedorPublishConfirmationUC(wizardDialog, wizardStep);
            RefreshUC = new BelbedorImportConfirmationUC(WizardDialog);
            InitializeComponent();
        }

        public Task ImportEntities(Action<string> updateBusybox)
        {
            return RefreshUC.ImportEntities(updateBusybox);
        }

        internal async Task<bool> UpdateUiState(bool _isPublish, List<(string lastCommitId, BELBEDORChannelInfo channelInfo)> channelTuples, bool useParamBindingOverride)
        {
            var wasSuccessful = true;
            // Clearing first keeps exactly one child in dp_Main, since the same two instances are
            // added again on every call.
            dp_Main.Children.Clear();
            if (_isPublish)
            {
                // Only the channel info goes to the publish page; the commit ids in the tuples are
                // not used on this path, and the result stays true.
                var channels = channelTuples.Select(c => c.channelInfo).ToList();
                PublishConfirmation.InitializeUiState(channels);
                dp_Main.Children.Add(PublishConfirmation);
            }
            else
            {
                // The import result decides the return value; the import page is attached even
                // when it reports failure.
                wasSuccessful = await RefreshUC.Import(channelTuples);
                dp_Main.Children.Add(RefreshUC);
            }
            return wasSuccessful;
        }

        internal void ResetUiState()
        {
            dp_Main.Children.Clear();
        }
    }
}
