/*
 * Code-behind for a user control that implements IDocumentOutputSettingsView. Once it is loaded,
 * it tells the view model's ProcessSelected command to re-query whether it can execute. Loading
 * stops early when CommonUtils.CanContinueLoading rejects the control's type and DataContext.
 */
using System.Windows;
using System.Windows.Controls;
using MobileClientXT.Applications.ViewModels;
using MobileClientXT.Applications.Views;
using MobileClientXT.Foundation;
using MobileClientXT.Presentation.Services;
using System.Waf.Applications;

namespace MobileClientXT.Presentation.Views
{
    public partial class DocumentOutputSettingsView : UserControl, IDocumentOutputSettingsView
    {
        public DocumentOutputSettingsView()
        {
            InitializeComponent();
        }

        private DocumentOutputSettingsViewModel ViewModel
        {
            get { return this.GetMobilViewModel<DocumentOutputSettingsViewModel>(); }
        }

        private void UpdateProcessCommand(object sender, RoutedEventArgs e)
        {
            // ProcessSelected may still be null at this point, and then nothing is raised.
            if (ViewModel.ProcessSelected != null)
            {
                ViewModel.ProcessSelected.RaiseCanExecuteChanged();
            }
        }

        private void DocumentOutputSettingsView_OnLoaded(object sender, RoutedEventArgs e)
        {
            // If this check fails, the handler returns before touching ViewModel, so the command
            // update is skipped for that load.
            if (!CommonUtils.CanContinueLoading(GetType(), DataContext))
            {
                return;
            }
            UpdateProcessCommand(sender, e);
        }        
    }
}
