/*
 * Code-behind for the Probenahme edit view. FocusDocument moves keyboard focus to the activity
 * document presenter, a press on the next area shows the info board, and loading runs the shared
 * check.
 */
using System.Waf.Applications;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using MobileClientXT.Applications.ViewModels.Probenahme;
using MobileClientXT.Applications.Views.Probenahme;
using MobileClientXT.Foundation;
using MobileClientXT.Presentation.Services;

namespace MobileClientXT.Presentation.Views.Probenahme
{
    public partial class EditProbenahmeView : IEditProbenahmeView
    {
        public EditProbenahmeView()
        {
            InitializeComponent();
        }

        EditProbenahmeViewModel ViewModel
        {
            get { return ((IView)this).GetMobilViewModel<EditProbenahmeViewModel>(); }
        }

        public void FocusDocument()
        {
            activityDocumentPresenter.Focus();
        }

        /// <summary>
        /// Uses the tunnelling preview mouse-down, so the info board opens before child elements of
        /// the next area receive the press.
        /// </summary>
        private void gridNext_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            InfoBoard.Show();
        }

        private void EditProbenahmeView_OnLoaded(object sender, RoutedEventArgs e)
        {
            CommonUtils.CanContinueLoading(GetType(), DataContext);
        }
    }
}
