/*
 * Code-behind for an attachment view. The Loaded handler hands its type and DataContext to
 * CommonUtils.CanContinueLoading. A checkbox handler forwards each toggle to the
 * AvailableAttachmentViewType that is bound to that checkbox.
 */
using System.Windows.Controls;
using MobileClientXT.Applications.ViewModels.Kontrolle;
using MobileClientXT.Applications.ViewTypes;
using MobileClientXT.Applications.Views.Kontrolle;
using MobileClientXT.Foundation;

namespace MobileClientXT.Presentation.Views.Kontrolle
{
    /// <summary>
    /// Interaktionslogik für DocumentKontrolleBaseAttachmentView.xaml
    /// </summary>
    public partial class DocumentKontrolleBaseAttachmentView : UserControl, IDocumentKontrolleAttachmentView
    {
        private DocumentKontrolleAttachmentViewModel ViewModel
        {
            get { return DataContext as DocumentKontrolleAttachmentViewModel; }
        }

        public DocumentKontrolleBaseAttachmentView()
        {
            InitializeComponent();
        }

        private void DocumentKontrolleBaseAttachmentView_OnLoaded(object sender, System.Windows.RoutedEventArgs e)
        {
            CommonUtils.CanContinueLoading(this.GetType(), this.DataContext);
        }

        private void ToggleSaveAttachment(object sender, System.Windows.RoutedEventArgs e)
        {
            CheckBox checkbox = (sender as CheckBox);
            // The checkbox's DataContext is the attachment row it belongs to. When that context is
            // not an AvailableAttachmentViewType, the as-cast yields null and no toggle happens.
            AvailableAttachmentViewType attachment = checkbox.DataContext as AvailableAttachmentViewType;
            if (attachment != null) attachment.ToggleSaveAttachment();
        }
    }
}
