using System.Windows;
using System.Windows.Controls;
using MobileClientXT.Applications.ViewModels.Betriebe;
using MobileClientXT.Applications.Views;
using MobileClientXT.Foundation;
using MobileClientXT.UI.Shared.UIElements;

namespace MobileClientXT.Presentation.Views.Betriebe
{
    /// <summary>
    /// Interaction logic for BetriebListQrView.xaml
    /// </summary>
    public partial class BetriebListQrView : UserControl, IBetriebListQrView, IModalContentView
    {
        public BetriebListQrView()
        {
            this.InitializeComponent();
        }

        private BetriebListQrViewModel ViewModel
        {
            get { return this.DataContext as BetriebListQrViewModel; }
        }

        private ModalContentPresenter modalPresenter { get { return this.ViewModel.ModalContentPresenter as ModalContentPresenter; } }

        /// <summary>
        /// Each call flips the wait indicator, so callers pair start and stop calls.
        /// </summary>
        public void StartStopWait()
        {
            LoadingWait.Visibility = LoadingWait.Visibility == Visibility.Visible ? Visibility.Hidden : Visibility.Visible;
        }

        #region IModalView

        public void BeforeShow()
        {
            // The modal host keeps the size another modal view gave it; this view is centred at its own size.
            Grid modalGrid = this.modalPresenter.ModalContent as Grid;
            if (modalGrid != null)
            {
                modalGrid.Width = double.NaN;
                modalGrid.HorizontalAlignment = HorizontalAlignment.Center;
                modalGrid.VerticalAlignment = VerticalAlignment.Center;
            }
        }

        public void Close()
        {
            this.modalPresenter.IsModal = false;
        }
        #endregion

        private void AbortClick(object sender, RoutedEventArgs e)
        {
            this.ViewModel.Abort();
        }

        private void PreviousClick(object sender, RoutedEventArgs e)
        {
            this.ViewModel.Previous();
        }

        private void NextClick(object sender, RoutedEventArgs e)
        {
            this.ViewModel.Next();
        }

        private void PlayStopClick(object sender, RoutedEventArgs e)
        {
            this.ViewModel.PlayStop();
        }

        private void BetriebListQrView_OnLoaded(object sender, RoutedEventArgs e)
        {
            CommonUtils.CanContinueLoading(this.GetType(), this.DataContext);
        }
    }
}
