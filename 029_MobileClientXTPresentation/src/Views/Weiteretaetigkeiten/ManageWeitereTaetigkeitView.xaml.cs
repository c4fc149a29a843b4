/*
 * Code-behind for a list view whose entries are shown in the gvWeitereTaetigkeiten grid. A
 * double-click or the Return key runs the view model's DefaultCommand when it exists and can
 * execute. On load the view binds the unlock menu item to SetStateOpenCommand, subscribes to the
 * owning window's Closing event and restores the grid layout. It saves that layout on unload and
 * on window close, under a key built from the view's type name and FbGlobal.Current. The context
 * menu opens only in support mode, and its unlock entry is enabled only for a selected item whose
 * State is DestinationDataReceipted.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using MobileClientXT.Applications.ViewModels.Weiteretaetigkeiten;
using MobileClientXT.Applications.Views.Weiteretaetigkeiten;
using MobileClientXT.Foundation;
using MobileClientXT.Persistence.Services;
using MobileClientXT.Presentation.Services;

namespace MobileClientXT.Presentation.Views.Weiteretaetigkeiten
{
    /// <summary>
    /// Interaction logic for ManageWeitereTaetigkeitView.xaml
    /// </summary>
    public partial class ManageWeitereTaetigkeitView : UserControl, IManageWeitereTaetigkeitView
    {
        /// <summary>
        /// Window captured on load so that the Closing handler can be detached again on unload.
        /// </summary>
        private Window owner;
        private readonly IConfigurationService configurationService;

        public ManageWeitereTaetigkeitView(IConfigurationService configurationService)
        {
            InitializeComponent();
            this.configurationService = configurationService;
        }

        private ManageWeitereTaetigkeitViewModel ViewModel
        {
            get{ return this.GetMobilViewModel<ManageWeitereTaetigkeitViewModel>(); }
        }

        private void HandleItemsDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (ViewModel.DefaultCommand != null && ViewModel.DefaultCommand.CanExecute(null))
            {
                ViewModel.DefaultCommand.Execute(null);
            }
        }

        private void ItemKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key != Key.Return) return;

            // Marked handled so the Return key press does not bubble further up to parent
            // handlers.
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

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            if (!CommonUtils.CanContinueLoading(GetType(), DataContext))
            {
                return;
            }

            // Only the command is set here; its parameter is assigned each time the context menu
            // opens.
            mnuUnlock.Command = ViewModel.SetStateOpenCommand;

            owner = Window.GetWindow(this);
            // Subscribing here stores the layout when the window closes, in addition to when the
            // view is unloaded.
            owner.Closing += OnClosing;

            // The key joins the type name with FbGlobal.Current, so each value of FbGlobal.Current
            // keeps its own saved layout.
            gvWeitereTaetigkeiten.LoadSettings(GetType().Name + FbGlobal.Current);
            // Default order is UpdatedOn descending, so the most recently updated entries come
            // first.
            gvWeitereTaetigkeiten.SetDefaultSorting("UpdatedOn", ListSortDirection.Descending);
        }

        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            // owner stays null when loading stopped early, so there is nothing to detach.
            if (owner != null)
            {
                owner.Closing -= OnClosing;
            }

            gvWeitereTaetigkeiten.SaveSettings(GetType().Name + FbGlobal.Current);
        }

        private void OnClosing(object sender, CancelEventArgs cancelEventArgs)
        {
            gvWeitereTaetigkeiten.SaveSettings(GetType().Name + FbGlobal.Current);
        }

        void ctxSupport_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            var fe = e.Source as FrameworkElement;
            var lv = fe as System.Windows.Controls.ListView;
            var item = lv.SelectedItem;

            mnuUnlock.CommandParameter = item;
            // Unlock targets the ListView's selected item; with no selection the entry is
            // disabled.
            mnuUnlock.IsEnabled = item != null && (item as MobileClientXT.Domain.Transferable).State ==
                                  MobileClientXT.Domain.MutableState.DestinationDataReceipted;

            fe.ContextMenu.IsOpen = configurationService.IsSupportModeActive();
            // Handling the event keeps WPF from opening the menu itself, so outside support mode
            // it stays closed.
            e.Handled = true;
        }

        private void ButtonGridSettings_OnClick(object sender, RoutedEventArgs e)
        {
            // The column dialog gets the same settings key that is used for loading and saving.
            gvWeitereTaetigkeiten.ShowColumnConfigWindow(Window.GetWindow(this), GetType().Name + FbGlobal.Current);
        }
    }
}
