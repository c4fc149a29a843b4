/*
 * A list view whose grid (gvProben) runs the view model's DefaultCommand on the row the user
 * double-clicks or confirms with Return, passing that row's data item. On load it binds the unlock
 * menu entry to SetStateOpenCommand, shows or hides the Bezeichnung column by license, restores
 * saved grid settings and newest-first sorting, and hooks the host window's Closing event. Grid
 * settings are stored under the type name plus FbGlobal.Current, both on window close and on
 * unload; unload also unhooks Closing.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Composition;
using MobileClientXT.Applications.ViewModels;
using MobileClientXT.Applications.Views;
using MobileClientXT.Applications.Views.Probenahme;
using MobileClientXT.Foundation;
using MobileClientXT.Persistence.Services;
using MobileClientXT.UI.Shared.UIElements.gv;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using MobileClientXT.Persistence;
using MobileClientXT.Domain;

namespace MobileClientXT.Presentation.Views.Probenahme
{
	public partial class ManageProbenahmenBaseView : UserControl, IManageProbenahmeBaseView
	{
		#region Fields

		private readonly IConfigurationService licenseService;
		/// <summary>
		/// Host window found in OnLoaded, kept so OnUnloaded can remove the Closing handler added
		/// there.
		/// </summary>
		private Window owner;

		#endregion

		#region Constructors

		public ManageProbenahmenBaseView(IConfigurationService licenseService)
		{
			this.licenseService = licenseService;
			InitializeComponent();
		}

		#endregion

		#region Properties

		/// <summary>
		/// Read from DataContext on every access; null whenever DataContext is not an
		/// IManagementBaseViewModel.
		/// </summary>
		private IManagementBaseViewModel ViewModel
		{
			get { return DataContext as IManagementBaseViewModel; }
		}
		#endregion

		#region Methods

		private void HandleItemsDoubleClick(Object sender, MouseButtonEventArgs e)
		{
			// The ListViewItem's Content is the row's data item and goes to both CanExecute and
			// Execute.
			if (ViewModel.DefaultCommand != null && ViewModel.DefaultCommand.CanExecute(((ListViewItem)sender).Content))
			{
				ViewModel.DefaultCommand.Execute(((ListViewItem)sender).Content);
			}
		}

		private void ItemKeyUp(Object sender, KeyEventArgs e)
		{
			if (e.Key != Key.Return)
			{
				return;
			}

			// Return is consumed even when the command is absent or cannot run.
			e.Handled = true;

			if (ViewModel.DefaultCommand != null && ViewModel.DefaultCommand.CanExecute(((ListViewItem)sender).Content))
			{
				ViewModel.DefaultCommand.Execute(((ListViewItem)sender).Content);
			}
		}

		private void btnAttachedDocuments_Click(object sender, RoutedEventArgs e)
		{
			SelectionPopup.IsOpen = true;
		}

		private void OnLoaded(object sender, RoutedEventArgs e)
		{
			//prevents loading of the view at designtimes and if the viewmodel is only bound temporary at runtime
			if (!CommonUtils.CanContinueLoading(GetType(), DataContext))
			{
				return;
			}

			mnuUnlock.Command = ViewModel.SetStateOpenCommand;
			gvProben.SetEnableColumn(licenseService.IsProbenplanEnabled(), "ProbenplanPosition.Bezeichnung");
			// With FbGlobal.Current set to FM, as App startup does, the key is
			// "ManageProbenahmenBaseViewFM"; the other handlers use the same key.
			gvProben.LoadSettings(GetType().Name + FbGlobal.Current.ToString());
			gvProben.SetDefaultSorting("UpdatedOn", ListSortDirection.Descending);
			owner = Window.GetWindow(this);
			// Saving on window close covers the case where the control is never unloaded before
			// the window goes away.
			owner.Closing += OnClosing;
		}

		private void OnClosing(object sender, CancelEventArgs cancelEventArgs)
		{
			gvProben.SaveSettings(GetType().Name + FbGlobal.Current.ToString());
		}
		
		private void OnUnloaded(object sender, RoutedEventArgs e)
		{
			if (owner != null)
			{
				owner.Closing -= OnClosing;
			}

			gvProben.SaveSettings(GetType().Name + FbGlobal.Current.ToString());
		}

        private void ctxSupport_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            FrameworkElement ui = e.Source as FrameworkElement;
            var selectedItem = (ui as ListView).SelectedItem;

            mnuUnlock.CommandParameter = selectedItem;
            // Unlock is offered only for a selected Transferable whose State is Sent.
            mnuUnlock.IsEnabled = selectedItem != null && (selectedItem as Transferable).State == MutableState.Sent;

            // Setting Handled suppresses the default opening, so the menu appears only while
            // support mode is active.
            ui.ContextMenu.IsOpen = licenseService.IsSupportModeActive();
            e.Handled = true;
        }

		private void ButtonGridSettings_OnClick(object sender, RoutedEventArgs e)
		{
			gvProben.ShowColumnConfigWindow(Window.GetWindow(this), GetType().Name + FbGlobal.Current.ToString());
		}
		#endregion
	}
}
