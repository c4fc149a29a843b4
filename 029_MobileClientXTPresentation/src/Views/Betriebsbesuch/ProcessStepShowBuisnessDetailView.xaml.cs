/*
 * Provides the WPF user control for the business-detail process step, exported through MEF under
 * its view interface. When the control loads, it asks the view model's commands whether they can
 * run. For each of three main buttons, it then either shows a small option button beside it or
 * collapses that option button. Clicking an option button opens the matching popup. The view model
 * is looked up from the control on every read, so it must be attached before Loaded fires.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Waf.Applications;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using MobileClientXT.Applications.ViewModels.Betriebsbesuch;
using MobileClientXT.Applications.Views.Betriebsbesuch;
using MobileClientXT.Persistence.Services;
using MobileClientXT.Presentation.Services;
using MobileClientXT.UI.Shared.UIElements;

namespace MobileClientXT.Presentation.Views.Betriebsbesuch
{
    /// <summary>
    /// Interaktionslogik für ProcessStepShowBuisnessDetailView.xaml
    /// </summary>
    [Export(typeof(IProcessStepShowBuisnessDetailView))]
    [SuppressMessage("ReSharper", "RedundantExtendsListEntry"), SuppressMessage("ReSharper", "RedundantExtendsListEntry")]
    public partial class ProcessStepShowBuisnessDetailView : UserControl, IProcessStepShowBuisnessDetailView
    {
        private readonly IConfigurationService configurationService;

        /// <summary>
        /// MEF calls this constructor and supplies the configuration service; InitializeComponent
        /// builds the XAML tree so the named buttons and popups exist before Loaded runs.
        /// </summary>
        [ImportingConstructor]
        public ProcessStepShowBuisnessDetailView(IConfigurationService configurationService)
        {
            this.configurationService = configurationService;
            InitializeComponent();
        }

        private ProcessStepShowBuisnessDetailViewModel ViewModel
        {
            get { return ViewHelper.GetMobilViewModel<ProcessStepShowBuisnessDetailViewModel>(this); }
        }

        /// <summary>
        /// CanExecute is checked only once here, so the option buttons do not appear or disappear
        /// if a command's state changes later.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            Keyboard.Focus(btnNewSampleDocument);

            var kontrollDocCanExecute = ViewModel.DocumentNonConductableKontrolleCommand.CanExecute(null);
            btnKontrollOption.Visibility = kontrollDocCanExecute
                ? Visibility.Visible
                : Visibility.Collapsed;

            // With the option button shown, only the left corners keep radius 5 and the right
            // corners are 0, so the main button joins the option button; otherwise all four
            // corners are rounded.
            btnNeueKontrolle.SetValue(CustomButton.CustomCornerRadiusProperty,
                kontrollDocCanExecute
                    ? new CornerRadius(5, 0, 0, 5)
                    : new CornerRadius(5));


            // Either the HYG or the NRKP sample command being runnable is enough to offer the
            // sampling options.
            var dosierungsDokumentCanExecute = ViewModel.CreateNewHygSampleDocumentCommand.CanExecute(null) ||
                                               ViewModel.CreateNewNrkpSampleDocumentCommand.CanExecute(null);
            btnProbenahmeOption.Visibility = dosierungsDokumentCanExecute
                ? Visibility.Visible
                : Visibility.Collapsed;

            btnNewSampleDocument.SetValue(CustomButton.CustomCornerRadiusProperty,
                dosierungsDokumentCanExecute
                    ? new CornerRadius(5, 0, 0, 5)
                    : new CornerRadius(5));

            btnNewSampleDocument.Focus();

            var probenplanCanExecute = ViewModel.ShowNrkpProbenplanCommand.CanExecute(null) ||
                                       ViewModel.ShowHygProbenplanCommand.CanExecute(null);
            btnProbenplanOption.Visibility = probenplanCanExecute
                ? Visibility.Visible
                : Visibility.Collapsed;

            btnProbenplan.SetValue(CustomButton.CustomCornerRadiusProperty,
                probenplanCanExecute
                    ? new CornerRadius(5, 0, 0, 5)
                    : new CornerRadius(5));
        }

        /// <summary>
        /// Opening the popup is all this handler does; the choices it offers come from the popup's
        /// own content.
        /// </summary>
        private void BtnKontrollOption_OnClick(object sender, RoutedEventArgs e)
        {
            KontrollePopup.IsOpen = true;
        }

        private void BtnProbenahmeOption_OnClick(object sender, RoutedEventArgs e)
        {
            ProbenahmePopup.IsOpen = true;
        }

        private void BtnProbenplanOption_OnClick(object sender, RoutedEventArgs e)
        {
            ProbenplanPopup.IsOpen = true;
        }

    }
}
