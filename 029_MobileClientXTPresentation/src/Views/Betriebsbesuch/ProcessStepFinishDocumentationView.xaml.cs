/*
 * Code-behind for a WPF user control that serves as the finish-documentation process step view. On
 * load it runs the shared loading check and then re-applies the current process through the
 * process service.
 */
using System.Waf.Applications;
using System.Windows;
using System.Windows.Controls;
using MobileClientXT.Applications.ViewModels.Betriebsbesuch;
using MobileClientXT.Applications.Views.Betriebsbesuch;
using MobileClientXT.ExtensionInterface.Shared;
using MobileClientXT.Foundation;
using MobileClientXT.Presentation.Services;

namespace MobileClientXT.Presentation.Views.Betriebsbesuch
{
    public partial class ProcessStepFinishDocumentationView : UserControl, IProcessStepFinishDocumentationView
    {
        public ProcessStepFinishDocumentationView()
        {
            InitializeComponent();
        }

        ProcessStepFinishDocumentationViewModel ViewModel
        {
            get { return ((IView)this).GetMobilViewModel<ProcessStepFinishDocumentationViewModel>(); }
        }

        private void ProcessStepFinishDocumentationView_OnLoaded(object sender, RoutedEventArgs e)
        {
            CommonUtils.CanContinueLoading(GetType(), DataContext);
            // Passes the service's current process back to SetProcess with the flag set to true,
            // after the loading check has run.
            MobilProcessService.SetProcess(MobilProcessService.Process, true);
        }
    }
}
