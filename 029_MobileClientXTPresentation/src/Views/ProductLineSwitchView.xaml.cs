/*
 * Shows a modal list for switching the product line. Every close path clears IsModal on the
 * presenter taken from the view model. BeforeShow lays out that presenter's content before it is
 * displayed. Each switch button carries a tuple whose command runs with its MobilFachbereich while
 * a notice label is visible.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using MobileClientXT.Applications.ViewModels;
using MobileClientXT.Applications.Views;
using MobileClientXT.Foundation;
using static MobileClientXT.Foundation.FbGlobal;
using MobileClientXT.Presentation.Services;
using MobileClientXT.UI.Shared.UIElements;

namespace MobileClientXT.Presentation.Views
{
    /// <summary>
    /// Interaction logic for ProductLineSwitchView.xaml
    /// </summary>
    public partial class ProductLineSwitchView : UserControl, IModalContentView
    {
        public ProductLineSwitchView()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Null whenever the DataContext is not a ProductLineSwitchViewModel, so modalPresenter and
        /// every handler here need that view model bound first.
        /// </summary>
        private ProductLineSwitchViewModel ViewModel
        {
            get { return this.DataContext as ProductLineSwitchViewModel; }
        }

        private ModalContentPresenter modalPresenter { get { return this.ViewModel.ModalContentPresenter as ModalContentPresenter; } }

        private void CloseProductLineChoiceClick(object sender, RoutedEventArgs e)
        {
            this.modalPresenter.IsModal = false;
        }

        #region IModalView

        public void BeforeShow()
        {
            // The direct cast needs ModalContent to be a Grid or null, and the null check covers
            // only null; the grid is then pinned 400 units wide at the top right.
            Grid scrollViewerHolder = (Grid)this.modalPresenter.ModalContent;

            if (scrollViewerHolder != null)
            {
                scrollViewerHolder.Width = 400;
                scrollViewerHolder.HorizontalAlignment = HorizontalAlignment.Right;
                scrollViewerHolder.VerticalAlignment = VerticalAlignment.Top;
            }

            // The border is looked up by name inside the modal content, and if none is found its
            // background stays as it was.
            Border borderMarkerArrow = UIUtils.FindChild(this.modalPresenter.ModalContent, "borderMarkerArrow", typeof(Border)) as Border;
            if (borderMarkerArrow != null)
                borderMarkerArrow.Background = System.Windows.Media.Brushes.White;
        }

        public void Close()
        {
            this.modalPresenter.IsModal = false;
        }
        #endregion

        private void BtnSwitchProductLine_OnClick(object sender, RoutedEventArgs e)
        {
            // The modal is closed and the dispatcher is given a turn first, so the overlay is gone
            // from the screen before the switch command starts.
            this.modalPresenter.IsModal = false;
            DispatcherService.Refresh(this);
            DispatcherService.Yield(this);

            Button b = sender as Button;
            if (b != null)
            {
                // Item3 is the command parameter and Item4 the command, and a DataContext of any
                // other type skips the switch.
                Tuple<string, string, MobilFachbereich, System.Windows.Input.ICommand> p = b.DataContext as Tuple<string, string, MobilFachbereich, System.Windows.Input.ICommand>;
                if (p != null)
                {
                    if (p.Item4.CanExecute(p.Item3))
                    {
                        // The label is flushed to the screen before Execute, because Execute runs
                        // on this same thread.
                        this.lblSwitchProductLineInfo.Visibility = Visibility.Visible;
                        DispatcherService.Refresh(this.lblSwitchProductLineInfo);
                        DispatcherService.Yield(this.lblSwitchProductLineInfo);
                        p.Item4.Execute(p.Item3);
                    }
                }
            }

            // The label is hidden after every click, whether or not the command ran.
            this.lblSwitchProductLineInfo.Visibility = Visibility.Hidden;
        }

        private void ProductLineSwitchView_OnLoaded(object sender, RoutedEventArgs e)
        {
            CommonUtils.CanContinueLoading(this.GetType(), this.DataContext);
        }
    }
}
