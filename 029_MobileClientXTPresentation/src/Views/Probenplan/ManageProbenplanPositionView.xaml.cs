/*
 * Code-behind for a list view of Probenplan positions: it forwards keyboard, mouse, search and
 * popup events to the bound ManageProbenplanPositionViewModel and shows or hides grid columns from
 * view-model flags and license settings. On load it configures the columns, restores the saved
 * grid layout, focuses the search box and subscribes to the owning window's Closing event. The
 * layout is saved under a key built from the type name, FbGlobal.Current and an optional "Nrkp"
 * suffix. Load, close, unload and the column dialog all build the same key, so a layout saved in
 * one of them is read back by the others.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using MobileClientXT.Applications.ViewModels.Probenplan;
using MobileClientXT.Applications.Views.Probenplan;
using MobileClientXT.Domain;
using MobileClientXT.Foundation;
using MobileClientXT.Persistence.Services;
using MobileClientXT.UI.Shared.Behaviors;
using MobileClientXT.UI.Shared.UIElements.gv;
using MobileClientXT.Presentation.Services;

namespace MobileClientXT.Presentation.Views.Probenplan
{
    /// <summary>
    /// Interaction logic for ManageProbenplanPositionView.xaml
    /// </summary>
    public partial class ManageProbenplanPositionView : IManageProbenplanPositionView
    {
        private const string DICTIONARY = "Client:Presentation.Views.Probenplan.ManageProbenplanPositionViewRes";

        private readonly IConfigurationService licenseService;

        private Window owner;
                
        public ManageProbenplanPositionView(IConfigurationService licenseService)
        {
            InitializeComponent();
            this.licenseService = licenseService;

            // Item containers exist only after the generator reports ContainersGenerated, so
            // focusing the selected row has to wait for this event rather than happen in the
            // constructor.
            lvProbenplaene.ItemContainerGenerator.StatusChanged += this.FocusNow;
        }

        private ManageProbenplanPositionViewModel ViewModel { get { return ViewHelper.GetMobilViewModel<ManageProbenplanPositionViewModel>(this); } }

        private void FocusNow(object sender, EventArgs e)
        {
            // With no selection, or while containers are still being generated, nothing is
            // focused; the handler runs again on the next status change.
            if (lvProbenplaene.ItemContainerGenerator.Status == GeneratorStatus.ContainersGenerated && ViewModel.SelectedProbenplanPosition != null)
            {
                int index = lvProbenplaene.Items.IndexOf(ViewModel.SelectedProbenplanPosition);
                var lvItem = lvProbenplaene.ItemContainerGenerator.ContainerFromIndex(index) as ListBoxItem;

                // The selected item may have no realized container, for example when it is
                // scrolled out of a virtualized list, so a null container is skipped.
                if (lvItem != null)
                {
                    lvItem.Focus();
                }
            }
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
            // Return is marked handled even when the default command cannot run, so the key does
            // not travel further up the tree.
            e.Handled = true;
            if (ViewModel.DefaultCommand != null && ViewModel.DefaultCommand.CanExecute(null))
            {
                ViewModel.DefaultCommand.Execute(null);
            }
        }

        private void txtSearch_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            txtSearch.SelectAll();
            txtSearch.Focus();
        }

        private void HandleSearchTextKeyUp(object sender, KeyEventArgs e)
        {
            // Only Return pressed in a TextBox starts a search; every other key leaves the search
            // text untouched.
            if(e.Key != Key.Return || !(sender is TextBox))
                return;

            e.Handled = true;
            // SearchText is set first and the same text is then passed as the command parameter,
            // so both hold the typed value when the search runs.
            ViewModel.SearchText = ((TextBox) sender).Text;
            if (ViewModel.SearchCommand != null && ViewModel.SearchCommand.CanExecute(((TextBox)sender).Text))
            {
                ViewModel.SearchCommand.Execute(((TextBox)sender).Text);
            }
        }

        public void FocusFirstControl()
        {
            Keyboard.Focus(txtSearch);
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // If the loading check fails, the handler returns before columns, focus and the
            // Closing subscription are set up, and owner stays null.
            if (!CommonUtils.CanContinueLoading(this.GetType(), this.DataContext))
                return;

            if (gvProbenplaene != null)
            {
                // Each call shows or hides the column with the given binding path, using the value
                // in its first argument.
                gvProbenplaene.SetEnableColumn(licenseService.GetLicenseInfo().GetFachbereichSettings().IsShowUeberwacherInProbenplan, "Ueberwacher");
                gvProbenplaene.SetEnableColumn(ViewModel.IsLmPp, "ProduktartAggregatedSortHelper.Code");
                gvProbenplaene.SetEnableColumn(ViewModel.IsFmPp, "FuttermittelartAggregatedSortHelper.Code");
                gvProbenplaene.SetEnableColumn(ViewModel.IsFmPp, "BetriebsartKategorie.Name");
                gvProbenplaene.SetEnableColumn(!ViewModel.IsNrkpPp, "PreferedBetriebsarten[0].Name");
                gvProbenplaene.SetEnableColumn(!ViewModel.IsNrkpPp && !ViewModel.IsHygPp, "ProbenumfangMenge");
                gvProbenplaene.SetEnableColumn(!ViewModel.IsNrkpPp && !ViewModel.IsHygPp, "ProbenumfangAnzahl");
                gvProbenplaene.SetEnableColumn(!ViewModel.IsNrkpPp && !ViewModel.IsHygPp, "ProbenumfangGebinde.Name");
                gvProbenplaene.SetEnableColumn(!ViewModel.IsNrkpPp && !ViewModel.IsHygPp, "ProbenumfangEinheit.Name");
                gvProbenplaene.SetEnableColumn(ViewModel.IsNrkpPp, "Tierart.Name");
                gvProbenplaene.SetEnableColumn(ViewModel.IsNrkpPp || ViewModel.IsHygPp,"Materialien[0].Material.Name");
                gvProbenplaene.SetEnableColumn(!ViewModel.IsHygPp, "ProduktartAggregatedSortHelper.Code");
                
                // Columns are enabled before the saved layout is loaded. For example, with
                // IsNrkpPp true the key is the type name, then FbGlobal.Current, then "Nrkp".
                gvProbenplaene.LoadSettings(String.Concat(GetType().Name, FbGlobal.Current, ViewModel.IsNrkpPp ? "Nrkp" : ""));
            }

            this.FocusFirstControl();
            // Window.GetWindow returns null when the view is not hosted in a window.
            this.owner = Window.GetWindow(this);
            this.owner.Closing += this.OnClosing;
        }

        private void OnClosing(object sender, CancelEventArgs cancelEventArgs)
        {
            // Saving on Closing stores the layout even if the window closes without raising
            // Unloaded on this view.
            gvProbenplaene.SaveSettings(String.Concat(GetType().Name, FbGlobal.Current, ViewModel.IsNrkpPp ? "Nrkp" : ""));
        }

        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            // The Closing handler is removed here so the window does not keep a reference to this
            // view. The layout is saved again, even when owner was never set.
            if (owner != null) this.owner.Closing -= this.OnClosing;
            gvProbenplaene.SaveSettings(String.Concat(GetType().Name, FbGlobal.Current, ViewModel.IsNrkpPp ? "Nrkp" : ""));
        }

        private void FilterPopupOpenClick(object sender, RoutedEventArgs e)
        {
            popupFilterSelection.IsOpen = true;
        }

        private void FilterPopupCloseClick(object sender, RoutedEventArgs e)
        {
            popupFilterSelection.IsOpen = false;
            // Closing the popup through this button also tells the view model to store the chosen
            // filter settings.
            ViewModel.StoreFilterSettingsCommand.Execute(null);
            e.Handled = true;
        }

        private void PeriodUnchecked(object sender, RoutedEventArgs e)
        {
            var radioButton = sender as RadioButton;

            // Only a RadioButton that has actually become unchecked clears the date range.
            if (radioButton == null || radioButton.IsChecked == true) return;

            ViewModel.FromDate = null;
            ViewModel.ToDate = null;
        }


        private void btnPPDocumentsClick(object sender, RoutedEventArgs e)
        {
            // Each entry pairs a command (Item1) with its parameter (Item2). With no entries
            // nothing happens; one entry runs at once; two or more open a popup to choose from.
            if (ViewModel.ProbenplanDocuments != null && ViewModel.ProbenplanDocuments.Any())
            {
                if (ViewModel.ProbenplanDocuments.Count() == 1)
                {
                    var command = (ViewModel.ProbenplanDocuments.ElementAt(0)).Item1;
                    command.Execute((ViewModel.ProbenplanDocuments.ElementAt(0)).Item2);
                }
                else
                {
                    SelectionPopup.IsOpen = true;
                }
            }
        }

        private void ButtonGridSettings_OnClick(object sender, RoutedEventArgs e)
        {
            gvProbenplaene.ShowColumnConfigWindow(Window.GetWindow(this), String.Concat(GetType().Name, FbGlobal.Current, ViewModel.IsNrkpPp ? "Nrkp" : ""));
        }

        #region implementation of IManageProbenplanPositionView
        public void ShowLoadingScreen(bool show)
        {
            // Hidden keeps the overlay's layout space, and the list is disabled so it gets no
            // input while loading.
            LoadingWait.Visibility = show ? Visibility.Visible : Visibility.Hidden;
            lvProbenplaene.IsEnabled = !show;
        }
        #endregion
    }
}
