/*
 * Code-behind for a user control that lists TerminViewType items in a ListBox. A handler wired
 * from the markup flips the clicked item's IsAbgeschlossen flag and makes that item the view
 * model's SelectedTermin. The Loaded handler passes the control type and DataContext to
 * CommonUtils.CanContinueLoading.
 */
using System.Windows;
using System.Windows.Controls;
using MobileClientXT.Applications.Views.Kontrolle;
using MobileClientXT.Applications.ViewModels.Kontrolle;
using MobileClientXT.Applications.ViewTypes;
using MobileClientXT.Foundation;

namespace MobileClientXT.Presentation.Views.Kontrolle
{
    /// <summary>
    /// Interaktionslogik für DocumentAbgeschlosseneTermineView.xaml
    /// </summary>
    public partial class DocumentAbgeschlosseneTermineView : UserControl, IDocumentAbgeschlosseneTermineView
    {
        private DocumentAbgeschlosseneTermineViewModel ViewModel
        {
            get { return DataContext as DocumentAbgeschlosseneTermineViewModel; }
        }

        public DocumentAbgeschlosseneTermineView()
        {
            InitializeComponent();
        }

        private void HandleTerminAbgeschlossen(object sender, System.EventArgs e)
        {
            // UIUtils.FindParent is asked for the ListBoxItem above the element that raised the
            // event, because the row's data item sits in that item's Content, not in the sender.
            ListBoxItem parent = UIUtils.FindParent<ListBoxItem>(sender as FrameworkElement);
            if (parent != null && parent.Content is TerminViewType)
            {
                TerminViewType termin = parent.Content as TerminViewType;
                // The flag is toggled rather than set, so each call inverts the current state; for
                // example, true becomes false.
                termin.IsAbgeschlossen = !termin.IsAbgeschlossen;
                ViewModel.SelectedTermin = termin;
            }
        }

        private void DocumentAbgeschlosseneTermineView_OnLoaded(object sender, System.Windows.RoutedEventArgs e)
        {
            CommonUtils.CanContinueLoading(this.GetType(), this.DataContext);
        }
    }
}
