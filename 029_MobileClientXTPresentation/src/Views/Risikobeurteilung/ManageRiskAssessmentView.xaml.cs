/*
 * Code-behind for a grid of risk assessments. Double-click or Return on an item runs the view
 * model's DefaultCommand, and a support context menu offers unlocking the selected item. On load
 * it restores the saved column layout and sets the default sort. It saves the layout when the
 * owning window starts closing and again on unload, under a key made of the type name joined with
 * FbGlobal.Current.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using MobileClientXT.Applications.ViewModels.Risikobeurteilung;
using MobileClientXT.Applications.Views.Risikobeurteilung;
using MobileClientXT.Foundation;
using MobileClientXT.Persistence.Services;
using MobileClientXT.Presentation.Services;

namespace MobileClientXT.Presentation.Views.Risikobeurteilung
{
    /// <summary>
    /// Interaction logic for ManageRiskAssessmentView.xaml
    /// </summary>
    public partial class ManageRiskAssessmentView : UserControl, IManageRiskAssessmentView
    {
        /// <summary>
        /// Read only for whether support mode is active, which decides if the context menu opens.
        /// </summary>
        private readonly IConfigurationService configurationService;
        /// <summary>
        /// Window captured on load so OnUnloaded can detach the Closing handler; null if loading
        /// stopped early.
        /// </summary>
        private Window owner;
        public ManageRiskAssessmentView(IConfigurationService configurationService)
        {
            InitializeComponent();
            this.configurationService = configurationService;
        }
        private ManageRiskAssessmentViewModel ViewModel
        {
            // Looked up through ViewHelper on each access, so it follows the current DataContext.
            get { return ViewHelper.GetMobilViewModel<ManageRiskAssessmentViewModel>(this); }
        }
        private void HandleItemsDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Runs only when a default command exists and accepts a null parameter.
            if (ViewModel.DefaultCommand != null && ViewModel.DefaultCommand.CanExecute(null))
            {
                ViewModel.DefaultCommand.Execute(null);
            }
        }
        private void ItemKeyUp(object sender, KeyEventArgs e)
        {
            // Only Return acts; handling it stops further bubbling.
            if (e.Key != Key.Return) return;
            e.Handled = true;
            if (ViewModel.DefaultCommand != null && ViewModel.DefaultCommand.CanExecute(null))
            {
                ViewModel.DefaultCommand.Execute(null);
            }
        }
        private void btnAttachedDocuments_Click(object sender, RoutedEventArgs e)
        {
            SelectionPopup.IsOpen = true;
        }
        private void OnLoaded(object sender, System.Windows.RoutedEventArgs e)
        {
            // Nothing is wired up when CommonUtils.CanContinueLoading rejects this type and
            // DataContext.
            if (!CommonUtils.CanContinueLoading(GetType(), DataContext))
                return;

            // The command parameter is set later, per opening, in ctxSupport_ContextMenuOpening.
            mnuUnlock.Command = ViewModel.SetStateOpenCommand;

            // The same key is used by SaveSettings and ShowColumnConfigWindow, so all three must
            // build it identically.
            gvRisikobeurteilungen.LoadSettings(GetType().Name + FbGlobal.Current);
            gvRisikobeurteilungen.SetDefaultSorting("UpdatedOn", System.ComponentModel.ListSortDirection.Descending);

            owner = Window.GetWindow(this);
            // Lets the layout be saved when the window closes as well as on unload.
            owner.Closing += OnClosing;
        }
        private void OnClosing(object sender, System.ComponentModel.CancelEventArgs cancelEventArgs)
        {
            gvRisikobeurteilungen.SaveSettings(GetType().Name + FbGlobal.Current);
        }
        private void OnUnloaded(object sender, System.Windows.RoutedEventArgs e)
        {
            // Detaches the handler so a window outliving this control no longer saves through it.
            if (owner != null) owner.Closing -= OnClosing;
            gvRisikobeurteilungen.SaveSettings(GetType().Name + FbGlobal.Current);
        }

        private void ctxSupport_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            FrameworkElement fe = e.Source as FrameworkElement;
            ListView theListView = fe as ListView;
            object lvi = theListView.SelectedItem;
            mnuUnlock.CommandParameter = lvi;
            // Unlock is enabled only for a selected item in Edited state.
            mnuUnlock.IsEnabled = lvi != null && (lvi as Domain.Transferable).State == Domain.MutableState.Edited;
            // Marking the event handled suppresses WPF's automatic opening, so the menu appears
            // only in support mode.
            fe.ContextMenu.IsOpen = configurationService.IsSupportModeActive();
            e.Handled = true;
        }

        private void ButtonGridSettings_OnClick(object sender, RoutedEventArgs e)
        {
            gvRisikobeurteilungen.ShowColumnConfigWindow(Window.GetWindow(this), GetType().Name + FbGlobal.Current);
        }



    }
}
