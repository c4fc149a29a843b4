/*
 * Code-behind for a view of measures whose visibility properties are read from the department
 * settings of the current license info. A list box handler selects the item that contains the
 * newly focused element.
 */
using System.CodeDom.Compiler;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using MobileClientXT.Applications.ViewModels.Kontrolle;
using MobileClientXT.Applications.Views.Kontrolle;
using MobileClientXT.Foundation;
using MobileClientXT.Persistence.Services;
using MobileClientXT.UI.Shared;
using MobileClientXT.UI.Shared.UIElements;

namespace MobileClientXT.Presentation.Views.Kontrolle {
    /// <summary>
    /// Interaction logic for DocumentMassnahmenView.xaml
    /// </summary>
    public partial class DocumentMassnahmenView : IDocumentMassnahmenView
    {
        private IConfigurationService configurationService;

        public DocumentMassnahmenView(IConfigurationService configurationService) {
            InitializeComponent();
            this.configurationService = configurationService;
        }

        private DocumentMassnahmenViewModel ViewModel {
            get {
                return this.DataContext as DocumentMassnahmenViewModel;
            }
        }

        public Visibility OwiVisibility {
            // Evaluated on every read, with no change notification, so a license change shows only
            // when the binding reads it again.
            get { return this.configurationService.GetLicenseInfo().GetFachbereichSettings().AnzeigeOwiKennzeichen ? Visibility.Visible : Visibility.Collapsed; }
        }

        public Visibility AnzeigeReportVisible
        {
            // Visible only when the department settings enable the report flag.
            get { return this.configurationService.GetLicenseInfo().GetFachbereichSettings().IsMassnahmeAnzeigeReport ? Visibility.Visible : Visibility.Collapsed; } 
        }

        public Visibility PersonalVisible { get; private set; }

        private void ListBox_PreviewGotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e) {
            // Focus can move to non-framework elements, and those are ignored.
            FrameworkElement target = e.NewFocus as FrameworkElement;

            if (target != null) {
                // Selecting the enclosing item makes editing a field inside a row select that row
                // too.
                ListBoxItem lbi = UIUtils.FindParent<ListBoxItem>(e.NewFocus as FrameworkElement);
                if (lbi != null && !lbi.IsSelected) lbi.IsSelected = true;
            }
        }

        private void DocumentMassnahmenView_OnLoaded(object sender, RoutedEventArgs e) {
            // The result is ignored, so nothing here depends on it.
            CommonUtils.CanContinueLoading(GetType(), this.DataContext);

        }
    }
}
