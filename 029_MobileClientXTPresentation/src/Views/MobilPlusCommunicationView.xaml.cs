using System.Windows;
using System.Windows.Controls;
using MobileClientXT.Applications.ViewModels;
using MobileClientXT.Applications.Views;
using MobileClientXT.Foundation;
using MobileClientXT.Presentation.Services;
using MobileClientXT.UI.Shared.UIElements;

namespace MobileClientXT.Presentation.Views
{
    /// <summary>
    /// Interaction logic for MobilPlusCommunicationView.xaml
    /// </summary>
    public partial class MobilPlusCommunicationView : UserControl, IModalContentView
    {
        public MobilPlusCommunicationView()
        {
            this.InitializeComponent();
        }

        private MobilPlusCommunicationViewModel ViewModel
        {
            get { return ViewHelper.GetMobilViewModel<MobilPlusCommunicationViewModel>(this); }
        }

        private ModalContentPresenter modalPresenter { get { return this.ViewModel.ModalContentPresenter as ModalContentPresenter; } }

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

        private void MobilPlusCommunicationView_OnLoaded(object sender, RoutedEventArgs e)
        {
            CommonUtils.CanContinueLoading(this.GetType(), this.DataContext);
        }
    }
}
