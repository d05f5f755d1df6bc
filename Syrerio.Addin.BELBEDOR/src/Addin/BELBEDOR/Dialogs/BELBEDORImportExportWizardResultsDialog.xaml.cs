/*
 * Shows the outcome of a wizard run that either published or imported entities and relationships.
 * The constructor fills the labels, counts, viewpoint, options and header text, and wraps each
 * error string as an error item in the Conflicts list. The copy button later reads that list and
 * the shown text boxes to build a plain-text summary for the clipboard. Any failure in copying is
 * logged and reported in a message box.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using Syrerio.Genesys.Logging;
using Syrerio.Genesys.Windows.Common;
using Syrerio.Genesys.Windows.Common.Controls;
using Syrerio.Genesys.Windows.Common.Dialogs.ImportExport.Helpers;
using Syrerio.Genesys.Windows.Common.Utilities;
using Syrerio.Genesys.Windows.Common.Utilities.FileRead;
using Syrerio.Genesys.Windows.Common.Utilities.FileWrite;
using Syrerio.Genesys.Windows.Common.ViewModel;
using Syrerio.Addin.BELBEDOR.Resources;
using Grid = System.Windows.Controls.Grid;
using TextBox = System.Windows.Controls.TextBox;

namespace Syrerio.Addin.BELBEDOR.Dialogs
{
    /// <summary>
    /// Interaction logic for BELBEDORImportExportWizardResultsDialog.xaml
    /// </summary>
    public partial class BELBEDORImportExportWizardResultsDialog : Window 
    {
        /// <summary>
        /// Filled only by the constructor, in the order of the errors given, and read by the copy
        /// handler. It starts empty, so copying with no errors gives just the header lines.
        /// </summary>
        private List<ConflictMessageItem> Conflicts { get; set; } = new List<ConflictMessageItem>();

        public BELBEDORImportExportWizardResultsDialog(IList<string> errors, string lastStepCompleted, bool wasUserCancelled, bool usedContextEntities, Int32 entCreated, Int32 relCreated
                                                  , string vpName , bool isPublish)
        {
            // Must run before any named control such as lb_entityCount is touched, since those
            // fields are assigned by the XAML load.
            InitializeComponent();

            //Initialize the font resources on the loading of this Window.
            FontFamily = Globals.UserFontFamilyResource;
            FontStyle = Globals.UserFontStyleResource;
            FontWeight = Globals.UserFontWeightResource;
            FontStretch = Globals.UserFontStretchResource;
            FontSize = Globals.UserFontSizeResource;
            if (isPublish)
            {
                lb_entityCount.Content = ConnectorPrireVexStrings.BELBEDORExportWizardResultsDialog_Label_PublishedEntities;
                lb_relationshipCount.Content = ConnectorPrireVexStrings.BELBEDORExportWizardResultsDialog_Label_PublishedRelationships;
            }
            else
            {
                lb_entityCount.Content = ConnectorPrireVexStrings.BELBEDORExportWizardResultsDialog_Label_ImportedEntities;
                lb_relationshipCount.Content = ConnectorPrireVexStrings.BELBEDORExportWizardResultsDialog_Label_ImportedRelationships;
                // In import mode the step name is cleared, so the header gets only a newline and
                // no step text, or a cancellation message formatted with an empty step.
                lastStepCompleted = "";
            }
            resultsHeader.HeaderDescription = ConnectorPrireVexStrings.BELBEDORExportWizardResultsDialog_DialogResults_Export;
            tb_createdEntityCount.Text = entCreated.ToString();
            tb_createdRelationshipCount.Text = relCreated.ToString();
            tb_selectedViewpoint.Text = vpName;
            // A null error list shows "0" instead of throwing.
            tb_conflictsCount.Text = errors?.Count.ToString() ?? "0";
            var stepMsg = lastStepCompleted;
            if (wasUserCancelled)
                stepMsg = String.Format(ConnectorPrireVexStrings.BELBEDORExportWizardResultsDialog_DialogResults_UserCancellation, lastStepCompleted);
            // Appends the step line under the fixed description; for example, a cancelled publish
            // after step "Mapping" shows the description, a line break, then the cancellation text
            // built from "Mapping".
            resultsHeader.HeaderDescription = $"{resultsHeader.HeaderDescription}{Environment.NewLine}{stepMsg}";

            if (usedContextEntities)
            {
                // When context entities were not used, the options box keeps whatever text it
                // already had.
                tb_selectedOptions.Text = ConnectorPrireVexStrings.BELBEDORExportWizardResultsDialog_Option_IncludedContextEntities;
            }
            if (errors != null)
            {
                foreach (var err in errors)
                {
                    Conflicts.Add(new ConflictMessageItem(ConflictMessageItem.ConflictType.Error, err));
                    // The list view is bound to Conflicts only when there is at least one error;
                    // with null or empty input its DataContext stays unset.
                    lv_conflicts.DataContext = Conflicts;
                }
            }

        }

        private void btn_copyConflicts_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                StringBuilder sb = new StringBuilder();

                // Values come from the text boxes, so the copy matches what the window displays.
                sb.AppendFormat("{0} {1}{2}", ConnectorPrireVexStrings.BELBEDORExportWizardResultsDialog_Label_SelectedViewpoints,
                    tb_selectedViewpoint.Text, Environment.NewLine);
                sb.AppendFormat("{0} {1}{2}", ConnectorPrireVexStrings.DoorsImportExportWizardResultsDialog_Label_SelectedOptions,
                    tb_selectedOptions.Text, Environment.NewLine);

                sb.AppendLine();
                sb.AppendLine(ConnectorPrireVexStrings.BELBEDORExportWizardResultsDialog_Label_Issues);
                sb.AppendLine("------------------------------------");
                sb.AppendLine();

                foreach (ConflictMessageItem conflict in Conflicts)
                {
                    sb.AppendLine(conflict.ConflictMessage);
                }

                // Setting the clipboard can throw when it is unavailable, which the catch below
                // handles.
                Clipboard.SetText(sb.ToString());
            }
            catch (Exception exception)
            {
                // The error is logged first and then shown to the user, so the dialog stays open
                // after a failed copy.
                Logger.LogException(exception, LogCategory.Connector);

                MessageBox.Show(exception.Message, ConnectorPrireVexStrings.ExceptionDialog_Error_Copy, MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
    }

}
