/*
 * Code-behind for a WPF user control that serves as the Probenahme attachments configuration view.
 * It builds its XAML content and, on load, hands its own type and DataContext to the shared
 * loading check.
 */
using System.Waf.Applications;
using System.Windows;
using System.Windows.Controls;
using MobileClientXT.Applications.ViewModels.Probenahme;
using MobileClientXT.Applications.Views.Probenahme;
using MobileClientXT.Foundation;
using MobileClientXT.Presentation.Services;

namespace MobileClientXT.Presentation.Views.Probenahme
{
    /// <summary>
    /// Interaktionslogik für ConfigureProbenahmeAttachmentsView.xaml
    /// </summary>
    public partial class ConfigureProbenahmeAttachmentsView : UserControl, IConfigureProbenahmeAttachmentsView
    {
        public ConfigureProbenahmeAttachmentsView()
        {
            InitializeComponent();
        }

        private ConfigureProbenahmeAttachmentsViewModel ViewModel
        {
            // Gets the typed view model through a lookup on this control cast to IView, not from a
            // stored field.
            get { return ((IView)this).GetMobilViewModel<ConfigureProbenahmeAttachmentsViewModel>(); }
        }

        private void ConfigureProbenahmeAttachmentsView_OnLoaded(object sender, RoutedEventArgs e)
        {
            CommonUtils.CanContinueLoading(GetType(), DataContext);
        }
    }
}
