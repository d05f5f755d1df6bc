// Stand-in for the host application's API (the desktop modelling host is not available): the host's
// WPF helpers, controls and dialogs the add-in uses (wizard, dialog header, busy and viewpoint dialogs,
// exception handler, entity creation action), as plain WPF with no look and feel of their own.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Syrerio.Genesys.Client;
using Syrerio.Genesys.Logging;

namespace Syrerio.Genesys.Windows.Common
{
    /// <summary>A dialog that hosts wizard pages.</summary>
    public interface ISubmodelWizard
    {
        IProject Project { get; }
        bool NextButtonIsEnabled { get; set; }
    }

    public enum SubmodelScope
    {
        RequirementsViewpoint
    }

    /// <summary>Reports expected failures to the user and to the log.</summary>
    public static class ExceptionHandler
    {
        public static void HandleExpectedException(string message)
        {
            HandleExpectedException(message, null, null);
        }

        public static void HandleExpectedException(string message, string caption, Window owner)
        {
            Logger.LogMessage(message, caption ?? nameof(ExceptionHandler), LogLevel.Warn, LogCategory.Application);
            if (owner != null)
            {
                MessageBox.Show(owner, message, caption ?? string.Empty, MessageBoxButton.OK, MessageBoxImage.Warning);
            }
            else
            {
                MessageBox.Show(message, caption ?? string.Empty, MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        public static void HandleExpectedException(Exception exception, string message)
        {
            Logger.LogException(exception, LogCategory.Application);
            HandleExpectedException(message + Environment.NewLine + exception.Message);
        }

        public static void HandleExpectedArgumentOutOfRangeException(ArgumentOutOfRangeException exception)
        {
            Logger.LogException(exception, LogCategory.Application);
            HandleExpectedException(exception.Message);
        }
    }

    /// <summary>The user's font settings.</summary>
    public static class Globals
    {
        public static FontFamily UserFontFamilyResource => SystemFonts.MessageFontFamily;
        public static FontStyle UserFontStyleResource => SystemFonts.MessageFontStyle;
        public static FontWeight UserFontWeightResource => SystemFonts.MessageFontWeight;
        public static FontStretch UserFontStretchResource => FontStretches.Normal;
        public static double UserFontSizeResource => SystemFonts.MessageFontSize;
    }

    public static class WindowExtensions
    {
        public static void SetDialogStyle(this Window window)
        {
            window.ShowInTaskbar = false;
            window.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            window.FontFamily = Globals.UserFontFamilyResource;
            window.FontSize = Globals.UserFontSizeResource;
        }
    }
}

namespace Syrerio.Genesys.Windows.Common.Controls
{
    public class WizardStepEventArgs : EventArgs
    {
        public WizardStepEventArgs(int step, int prevStep)
        {
            Step = step;
            PrevStep = prevStep;
        }

        public int Step { get; }
        public int PrevStep { get; }
    }

    /// <summary>Shows one page at a time with Back, Next (Finish on the last page) and Cancel. Back and
    /// Next raise WizardStepChange once the new page is shown; SetContent shows a page without it.</summary>
    public class WizardControl : UserControl
    {
        public delegate void WizardStepChangedEventHandler(WizardStepEventArgs e);
        public delegate void WizardFinishedEventHandler();

        public event WizardStepChangedEventHandler WizardStepChange;
        public event WizardFinishedEventHandler WizardFinished;

        public Button btnNext;
        private readonly Button _btnBack;
        private readonly List<UserControl> _pages;
        private readonly string _finishText;
        private readonly ContentControl _content = new ContentControl();
        private int _step;

        public WizardControl(string title, List<UserControl> pages, string finishText, Window owner)
        {
            _pages = pages;
            _finishText = finishText;

            _btnBack = new Button { Content = "< Back", MinWidth = 75, Margin = new Thickness(4) };
            btnNext = new Button { MinWidth = 75, Margin = new Thickness(4) };
            var btnCancel = new Button { Content = "Cancel", MinWidth = 75, Margin = new Thickness(4), IsCancel = true };
            _btnBack.Click += (s, e) => { if (!Halt && _step > 0) GoTo(_step - 1); };
            btnNext.Click += (s, e) => Next();
            btnCancel.Click += (s, e) => owner?.Close();

            var buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
            buttons.Children.Add(_btnBack);
            buttons.Children.Add(btnNext);
            buttons.Children.Add(btnCancel);

            var titleText = new TextBlock { Text = title, FontWeight = FontWeights.Bold, Margin = new Thickness(4) };
            var panel = new DockPanel();
            DockPanel.SetDock(titleText, Dock.Top);
            DockPanel.SetDock(buttons, Dock.Bottom);
            panel.Children.Add(titleText);
            panel.Children.Add(buttons);
            panel.Children.Add(_content);
            Content = panel;

            SetContent(0);
            Loaded += OnFirstLoaded;
        }

        /// <summary>While set, Back and Next do nothing.</summary>
        public bool Halt { get; set; }

        public void SetContent(int step)
        {
            _step = step;
            _content.Content = _pages[step];
            _btnBack.IsEnabled = step > 0;
            btnNext.Content = step == _pages.Count - 1 ? _finishText : "Next >";
        }

        private void Next()
        {
            if (Halt)
            {
                return;
            }
            if (_step == _pages.Count - 1)
            {
                WizardFinished?.Invoke();
            }
            else
            {
                GoTo(_step + 1);
            }
        }

        private void GoTo(int step)
        {
            var prevStep = _step;
            SetContent(step);
            WizardStepChange?.Invoke(new WizardStepEventArgs(step, prevStep));
        }

        private void OnFirstLoaded(object sender, RoutedEventArgs e)
        {
            Loaded -= OnFirstLoaded;
            WizardStepChange?.Invoke(new WizardStepEventArgs(_step, -1));
        }
    }

    /// <summary>The description text at the top of a dialog.</summary>
    public class DialogHeader : UserControl
    {
        private readonly TextBlock _description = new TextBlock { TextWrapping = TextWrapping.Wrap, Margin = new Thickness(10) };

        public DialogHeader()
        {
            Content = new Border { BorderBrush = SystemColors.ActiveBorderBrush, BorderThickness = new Thickness(0, 0, 0, 1), Child = _description };
        }

        public string HeaderDescription
        {
            get => _description.Text;
            set => _description.Text = value;
        }
    }
}

namespace Syrerio.Genesys.Windows.Common.Dialogs
{
    /// <summary>A modeless "please wait" window, shown on creation and closed on Dispose.</summary>
    public class BusyDialog : Window, IDisposable
    {
        private readonly TextBlock _caption = new TextBlock { TextWrapping = TextWrapping.Wrap, Margin = new Thickness(10), MaxWidth = 400 };

        public BusyDialog(Window owner, string caption, string title, bool canCancel = true)
        {
            Owner = owner;
            Title = title;
            WindowStartupLocation = owner != null ? WindowStartupLocation.CenterOwner : WindowStartupLocation.CenterScreen;
            SizeToContent = SizeToContent.WidthAndHeight;
            ResizeMode = ResizeMode.NoResize;
            ShowInTaskbar = false;
            _caption.Text = caption;

            var panel = new StackPanel();
            panel.Children.Add(_caption);
            panel.Children.Add(new ProgressBar { IsIndeterminate = true, Height = 16, Margin = new Thickness(10) });
            if (canCancel)
            {
                var cancel = new Button { Content = "Cancel", MinWidth = 75, Margin = new Thickness(10), HorizontalAlignment = HorizontalAlignment.Right };
                cancel.Click += (s, e) => { IsCanceled = true; cancel.IsEnabled = false; };
                panel.Children.Add(cancel);
            }
            Content = panel;
            Show();
        }

        public bool IsCanceled { get; private set; }

        public void UpdateCaption(string caption)
        {
            Dispatcher.Invoke(() => _caption.Text = caption);
        }

        public void Dispose()
        {
            Dispatcher.Invoke(Close);
        }
    }

    /// <summary>Lets the user pick one of the project's viewpoints.</summary>
    public class ViewpointSelectionDialog : Window
    {
        public ViewpointSelectionDialog(IProject project, Window owner, string label, string title)
        {
            Owner = owner;
            Title = title;
            Width = 400;
            Height = 300;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;

            var list = new ListBox { ItemsSource = project.GetViewpoints().ToList(), DisplayMemberPath = nameof(IViewpoint.Name), Margin = new Thickness(10, 0, 10, 0) };
            var ok = new Button { Content = "OK", MinWidth = 75, Margin = new Thickness(4), IsDefault = true, IsEnabled = false };
            var cancel = new Button { Content = "Cancel", MinWidth = 75, Margin = new Thickness(4), IsCancel = true };
            list.SelectionChanged += (s, e) => ok.IsEnabled = list.SelectedItem != null;
            ok.Click += (s, e) =>
            {
                SelectedViewpoint = (IViewpoint)list.SelectedItem;
                DialogResult = true;
            };

            var buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right, Margin = new Thickness(6) };
            buttons.Children.Add(ok);
            buttons.Children.Add(cancel);
            var header = new Label { Content = label, Margin = new Thickness(6, 6, 6, 0) };
            var panel = new DockPanel();
            DockPanel.SetDock(header, Dock.Top);
            DockPanel.SetDock(buttons, Dock.Bottom);
            panel.Children.Add(header);
            panel.Children.Add(buttons);
            panel.Children.Add(list);
            Content = panel;
        }

        public IViewpoint SelectedViewpoint { get; private set; }
    }
}

namespace Syrerio.Genesys.Windows.Common.Dialogs.ImportExport.Helpers
{
    /// <summary>One line of an import/export results list.</summary>
    public class ConflictMessageItem
    {
        public enum ConflictType
        {
            Warning,
            Error
        }

        public ConflictMessageItem(ConflictType type, string conflictMessage)
        {
            Type = type;
            ConflictMessage = conflictMessage;
        }

        public ConflictType Type { get; }
        public string ConflictMessage { get; }
    }
}

namespace Syrerio.Genesys.Windows.Common.Actions
{
    public class CreateEntityActionArguments
    {
        public CreateEntityActionArguments(IFolder folder, string name, bool selectCreatedEntity)
        {
            Folder = folder;
            Name = name;
            SelectCreatedEntity = selectCreatedEntity;
        }

        public IFolder Folder { get; }
        public string Name { get; }
        public bool SelectCreatedEntity { get; }
    }

    /// <summary>Creates an entity in a folder; Execute returns the new entity.</summary>
    public class CreateEntityAction
    {
        public CreateEntityAction(object viewModel)
        {
            ViewModel = viewModel;
        }

        public object ViewModel { get; }

        public object Execute(object view, CreateEntityActionArguments arguments)
        {
            return arguments.Folder.Project.CreateEntity(arguments.Folder, arguments.Name);
        }
    }
}

namespace Syrerio.Genesys.Windows.Common.Extensions
{
    public static class ViewExtensions
    {
        /// <summary>The window that shows the element.</summary>
        public static Window GetView(this FrameworkElement element)
        {
            return Window.GetWindow(element);
        }
    }
}

// Namespaces the add-in imports without using any of their members.
namespace Syrerio.Genesys.Windows.Common.Exceptions { internal static class NamespaceAnchor { } }
namespace Syrerio.Genesys.Windows.Common.InputValidators { internal static class NamespaceAnchor { } }
namespace Syrerio.Genesys.Windows.Common.Utilities { internal static class NamespaceAnchor { } }
namespace Syrerio.Genesys.Windows.Common.Utilities.FileRead { internal static class NamespaceAnchor { } }
namespace Syrerio.Genesys.Windows.Common.Utilities.FileWrite { internal static class NamespaceAnchor { } }
namespace Syrerio.Genesys.Windows.Common.ViewModel { internal static class NamespaceAnchor { } }

namespace Syrerio.Genesys.Connector.Common
{
    public static class ExceptionHandler
    {
        public static void HandleExpectedException(Exception exception, string message)
        {
            Syrerio.Genesys.Windows.Common.ExceptionHandler.HandleExpectedException(exception, message);
        }
    }
}
