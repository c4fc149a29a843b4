/*
 * Code-behind for a risk remark editor. Handwriting recognised by the ink control is written into
 * the view model's Remark, and the add-remark checkbox follows whether the text box holds text.
 */
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using MobileClientXT.Applications.ViewModels.Risikobeurteilung;
using MobileClientXT.Applications.Views.Risikobeurteilung;
using MobileClientXT.Persistence.Services;
using System.Windows.Threading;
using System.Globalization;

namespace MobileClientXT.Presentation.Views.Risikobeurteilung
{
    /// <summary>
    /// Interaction logic for RiskRemarkView.xaml
    /// </summary>
    public partial class RiskRemarkView : UserControl, IRiskRemarkView
    {
        RiskRemarkViewModel ViewModel
        {
            get { return this.DataContext as RiskRemarkViewModel; }
        }

        public RiskRemarkView(IConfigurationService configuration)
        {
            this.InitializeComponent();

            // Each recognised text from the ink control replaces Remark through SetText.
            this.inkRemarks.SetWriting = SetText;
            // The culture name from the user settings sets the ink control's culture, and a name
            // .NET does not know makes this constructor throw.
            CultureInfo userCulture = new CultureInfo(configuration.GetUserSettings().Culture);

            // The writing toggle starts unchecked and hidden.
            this.chkWriting.IsChecked = false;
            this.chkWriting.Visibility = Visibility.Hidden;
            this.inkRemarks.Culture = userCulture;
        }

        private void SetText(string s)
        {
            // The text is dropped if no RiskRemarkViewModel is bound yet.
            if (ViewModel != null)
                ViewModel.Remark = s;
        }

        private void ChkWritingChecked(object sender, RoutedEventArgs e)
        {
            // Turning the toggle on loads the current remark into the ink control.
            if (this.chkWriting.IsChecked == true)
                this.inkRemarks.Writing = this.ViewModel.Remark;
        }

        private void TxtRiskRemarksTextChanged(object sender, TextChangedEventArgs e)
        {
            // For example, text "x" ticks chkAddRemark, and clearing the box to "" unticks it.
            this.chkAddRemark.IsChecked = !(string.IsNullOrEmpty(this.txtRiskRemarks.Text));
        }
    }
}
