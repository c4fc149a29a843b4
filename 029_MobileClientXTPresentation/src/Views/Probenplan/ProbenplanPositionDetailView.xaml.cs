/*
 * Code-behind for the Probenplan position detail view: on load it runs the shared loading check
 * and then applies VisibleForFbBehavior to every element of the view.
 */
using System.Windows;
using System.Windows.Controls;
using MobileClientXT.Applications.ViewModels.Probenplan;
using MobileClientXT.Applications.Views.Probenplan;
using MobileClientXT.Foundation;
using MobileClientXT.Persistence.Services;
using MobileClientXT.UI.Shared.Behaviors;
using MobileClientXT.Presentation.Services;

namespace MobileClientXT.Presentation.Views.Probenplan
{
    /// <summary>
    /// Interaction logic for ProbenplanPositionDetailView.xaml
    /// </summary>
    public partial class ProbenplanPositionDetailView : IProbenplanPositionDetailView
    {
        public ProbenplanPositionDetailView()
        {
            InitializeComponent();
        }

        private ProbenplanPositionDetailViewModel ViewModel { get { return ViewHelper.GetMobilViewModel<ProbenplanPositionDetailViewModel>(this); } }
        
        private void ProbenplanPositionDetailView_OnLoaded(object sender, RoutedEventArgs e)
        {
            // The check's result is not used, so the visibility update below runs whether it
            // passes or not.
            CommonUtils.CanContinueLoading(this.GetType(), this.DataContext);
            
            VisibleForFbBehavior.SetVisibilityForAllElements(this);
        }
    }
}
