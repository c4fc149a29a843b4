/*
 * Code-behind for the attachment edit view. It lets callers move focus to the document presenter,
 * shows the InfoBoard when the next area is pressed, and runs CommonUtils.CanContinueLoading with
 * the DataContext on Loaded.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using MobileClientXT.Applications.ViewModels.Probenahme;
using MobileClientXT.Applications.Views.Probenahme;
using MobileClientXT.Foundation;
using MobileClientXT.Presentation.Services;

namespace MobileClientXT.Presentation.Views.Probenahme
{
    public partial class EditProbenahmeAttachmentView : IEditProbenahmeAttachmentView
    {
        public EditProbenahmeAttachmentView()
        {
            InitializeComponent();
        }

        private EditProbenahmeAttachmentViewModel ViewModel
        {
            // Resolved through the GetMobilViewModel extension rather than a direct DataContext
            // cast.
            get { return this.GetMobilViewModel<EditProbenahmeAttachmentViewModel>(); }
        }

        public void FocusDocument()
        {
            activityDocumentPresenter.Focus();
        }

        /// <summary>
        /// Uses the preview (tunnelling) event, so the board opens before child controls handle the
        /// press.
        /// </summary>
        private void gridNext_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            InfoBoard.Show();
        }

        private void EditProbenahmeAttachmentView_OnLoaded(object sender, RoutedEventArgs e)
        {
            CommonUtils.CanContinueLoading(GetType(), DataContext);
        }
    }
}
