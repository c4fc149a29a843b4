/*
 * Code-behind for a list of Betriebsbesuch records that forwards item activation to the view model
 * and keeps the grid's column settings. A double-click or the Return key on a list item runs the
 * view model's DefaultCommand with the item's content, but only when the command exists and
 * CanExecute allows it. Column settings are loaded on Loaded and saved both when the owner window
 * closes and on Unloaded. The key is the view's type name plus FbGlobal.Current. The owner window
 * is kept so that Unloaded can detach the Closing handler from the same window that Loaded
 * attached it to.
 */
namespace MobileClientXT.Presentation.Views.Betriebsbesuch
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using MobileClientXT.Applications.ViewModels.Betriebsbesuch;
    using MobileClientXT.Applications.Views.Betriebsbesuch;
    using MobileClientXT.Foundation;
    using MobileClientXT.Presentation.Services;

    public partial class ManageBetriebsBesuchView : UserControl, IManageBetriebsBesuchView
    {
        /// <summary>
        /// Window found on Loaded; remembered so that Unloaded unsubscribes from that same window.
        /// </summary>
        private Window owner;
        public ManageBetriebsBesuchView()
        {
            this.InitializeComponent();
        }

        private ManageBetriebsBesuchViewModel ViewModel => ViewHelper.GetMobilViewModel<ManageBetriebsBesuchViewModel>(this);
        private void HandleItemsDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (this.ViewModel.DefaultCommand != null &&
                this.ViewModel.DefaultCommand.CanExecute(((ListViewItem)sender).Content))
            {
                this.ViewModel.DefaultCommand.Execute(((ListViewItem)sender).Content);
            }
        }

        private void ItemKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key != Key.Return)
            {
                return;
            }

            // Return is marked handled even when the command cannot run, so the key does not reach
            // other handlers.
            e.Handled = true;

            if (this.ViewModel.DefaultCommand != null &&
                this.ViewModel.DefaultCommand.CanExecute(((ListViewItem)sender).Content))
            {
                this.ViewModel.DefaultCommand.Execute(((ListViewItem)sender).Content);
            }
        }

        private void btnAttachedDocuments_Click(object sender, RoutedEventArgs e)
        {
            this.SelectionPopup.IsOpen = true;
        }

        private void ManageBetriebsBesuchView_OnLoaded(object sender, RoutedEventArgs e)
        {

            CommonUtils.CanContinueLoading(this.GetType(), this.DataContext);

            GvBetriebsBesuch.LoadSettings(this.GetType().Name + FbGlobal.Current);

            this.owner = Window.GetWindow(this);

            if (this.owner != null)
            {
                // Saves settings when the window closes, which may happen without this control
                // raising Unloaded.
                this.owner.Closing += this.OnClosing;
            }


        }

        private void OnClosing(object sender, System.ComponentModel.CancelEventArgs cancelEventArgs)
        {
            this.GvBetriebsBesuch.SaveSettings(this.GetType().Name + FbGlobal.Current);
        }

        public void UpdateCommands()
        {
            // Collapsed rather than hidden, so the button takes no layout space while its command
            // cannot execute.
            this.btnToggleReapeat.Visibility = this.btnToggleReapeat.Command.CanExecute(null) ? Visibility.Visible : Visibility.Collapsed;
        }

        private void ManageBetriebsBesuchView_OnUnloaded(object sender, RoutedEventArgs e)
        {
            if (this.owner != null)
            {
                this.owner.Closing -= this.OnClosing;
            }
            this.GvBetriebsBesuch.SaveSettings(this.GetType().Name + FbGlobal.Current);
        }

        private void ButtonGridSettings_OnClick(object sender, RoutedEventArgs e)
        {
            this.GvBetriebsBesuch.ShowColumnConfigWindow(Window.GetWindow(this), this.GetType().Name + FbGlobal.Current);
        }

    }
}
