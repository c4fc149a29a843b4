/*
 * Code-behind for a grid of Kontrolle items. Double-click or Return on an item runs the view
 * model's DefaultCommand, and a support context menu offers unlocking the selected item. On load
 * it configures the grid columns and header and restores the saved layout. It saves that layout
 * when the owning window starts closing and again on unload. Saving and loading share one key, the
 * type name joined with FbGlobal.Current, so each FbGlobal.Current value keeps its own column
 * layout.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using MobileClientXT.Applications.Services;
using MobileClientXT.Applications.ViewModels;
using MobileClientXT.Applications.Views.Kontrolle;
using MobileClientXT.Foundation;
using MobileClientXT.Persistence.Services;
using MobileClientXT.Presentation.Services;
using MobileClientXT.UI.Shared.Behaviors;

namespace MobileClientXT.Presentation.Views.Kontrolle
{
    /// <summary>
    /// Interaction logic for ManageKontrolleBaseView.xaml
    /// </summary>
    public partial class ManageKontrolleBaseView : UserControl, IManageKontrolleBaseView
    {
        /// <summary>
        /// Queried only for two switches: whether the risk assessment date column is enabled, and
        /// whether support mode is active.
        /// </summary>
        private readonly IConfigurationService licenseService;
        /// <summary>
        /// Window hosting this control, captured on load so OnUnloaded can detach the Closing
        /// handler attached there; stays null if loading stopped early.
        /// </summary>
        private Window owner;
        private I18N i18N;
        public ManageKontrolleBaseView(IConfigurationService licenseService)
        {
            InitializeComponent();
            this.licenseService = licenseService;
            // Localizer whose dictionary supplies the two alternative headers of the Aktenzeichen
            // column.
            i18N = new I18N("Client:Presentation.Views.Kontrolle.ManageKontrolleBaseViewRes");
        }
        /// <summary>
        /// Resolved from DataContext on every access; the as-cast gives null when DataContext is
        /// not an IManagementBaseViewModel.
        /// </summary>
        private IManagementBaseViewModel ViewModel
        {
            get { return DataContext as IManagementBaseViewModel; }
        }

        private void HandleItemsDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // The default command runs only if one is set and it accepts a null parameter.
            if (ViewModel.DefaultCommand != null && ViewModel.DefaultCommand.CanExecute(null))
                ViewModel.DefaultCommand.Execute(null);
        }
        private void ItemKeyUp(object sender, KeyEventArgs e)
        {
            // Only Return triggers the default command; marking the event handled stops it from
            // bubbling to parent elements.
            if (e.Key != Key.Return) return;
            e.Handled = true;
            if (ViewModel.DefaultCommand != null && ViewModel.DefaultCommand.CanExecute(null))
                ViewModel.DefaultCommand.Execute(null);
        }
        private void btnAttachedDocuments_Click(object sender, RoutedEventArgs e)
        {
            SelectionPopup.IsOpen = true;
        }
        private void OnLoaded(object sender, System.Windows.RoutedEventArgs e)
        {
            // Stop before touching ViewModel or the grid when CommonUtils.CanContinueLoading
            // rejects this type and DataContext.
            if (!CommonUtils.CanContinueLoading(GetType(), DataContext))
                return;

            VisibleForFbBehavior.SetVisibilityForAllElements(this);

            // The parameter for this command is not set here; ctxSupport_ContextMenuOpening sets
            // it to the selected item each time the menu opens.
            mnuUnlock.Command = ViewModel.SetStateOpenCommand;
            
            gvKontrollen.SetEnableColumn(licenseService.IsRisikoBeurteilungEnabled(), "RiskAssessmentResult.Datum");
            // For example, when FbGlobal.Current equals Arge, the header shows the localized
            // "PruefberichtNr" text, otherwise "Aktenzeichen".
            gvcAktenzeichen.Header = FbGlobal.Current == FbGlobal.MobilFachbereich.Arge ? i18N.Loc("PruefberichtNr") : i18N.Loc("Aktenzeichen");
            gvKontrollen.LoadSettings(GetType().Name + FbGlobal.Current);
            // Newest UpdatedOn first.
            gvKontrollen.SetDefaultSorting("UpdatedOn", System.ComponentModel.ListSortDirection.Descending);

            owner = Window.GetWindow(this);
            // Saves the layout on window close, in addition to the save in OnUnloaded.
            owner.Closing += OnClosing;
        }
        private void OnClosing(object sender, CancelEventArgs cancelEventArgs)
        {
            gvKontrollen.SaveSettings(GetType().Name + FbGlobal.Current);
        }
        private void OnUnloaded(object sender, System.Windows.RoutedEventArgs e)
        {
            // Detaching keeps the window from calling back into this control after it has been
            // unloaded.
            if (owner != null) owner.Closing -= OnClosing;
            gvKontrollen.SaveSettings(GetType().Name + FbGlobal.Current);
        }

        private void ctxSupport_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            FrameworkElement fe = e.Source as FrameworkElement;
            ListView theListView = fe as ListView;
            object lvi = theListView.SelectedItem;
            mnuUnlock.CommandParameter = lvi;
            // Unlock is offered only for a selected item whose State is Edited.
            mnuUnlock.IsEnabled = lvi != null && (lvi as Domain.Transferable).State == Domain.MutableState.Edited;
            // Because the event is marked handled, WPF does not open the menu by itself; it opens
            // only when support mode is active.
            fe.ContextMenu.IsOpen = licenseService.IsSupportModeActive();
            e.Handled = true;
        }
        private void UnPauseSync(object sender, RoutedEventArgs e)
        {
            var button = sender as ToggleButton;
            // Runs the toggle's bound command with false as its parameter, if a command is bound.
            if (button?.Command != null)
                button.Command.Execute(false);
        }

        private void ButtonGridSettings_OnClick(object sender, RoutedEventArgs e)
        {
            gvKontrollen.ShowColumnConfigWindow(Window.GetWindow(this), GetType().Name + FbGlobal.Current);
        }


    }
}
