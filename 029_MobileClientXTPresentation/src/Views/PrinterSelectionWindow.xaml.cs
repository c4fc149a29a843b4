/*
 * Shows a modal printer selection dialog. ShowDialog(owner) sets the owner, sizes and scales the
 * window from the user's UI scale factor, and starts a timer that calls DispatcherService.Refresh
 * once, about a second later. It then blocks until OK or Abort sets DialogResult and closes the
 * window.
 */
using System.Windows.Interop;
using System.Windows.Threading;
using MobileClientXT.Applications.Views;
using MobileClientXT.Foundation;
using MobileClientXT.Persistence.Services;
using MobileClientXT.Presentation.Services;
using System;
using System.Windows;
using MobileClientXT.Applications.ViewModels;

namespace MobileClientXT.Presentation.Views
{
    /// <summary>
    /// Interaction logic for PrintWindow.xaml
    /// </summary>
    public partial class PrinterSelectionWindow : IPrinterSelectionWindow
    {
        private readonly IConfigurationService configurationService;
        /// <summary>
        /// Unscaled window size; ScaleUiByFactor multiplies both values by the user's factor.
        /// </summary>
        private readonly int orgHeight = 500;
        private readonly int orgWidth = 800;
        private DispatcherTimer dispatcherTimer;

        #region Datamembers

        private PrinterSelectionViewModel ViewModel
        {
            get { return this.GetMobilViewModel<PrinterSelectionViewModel>(); }
        }

        #endregion

        public PrinterSelectionWindow(IConfigurationService configurationService)
        {
            InitializeComponent();

            this.configurationService = configurationService;
        }

        #region IPrinterSelectionWindow 

        public bool? ShowDialog(object owner)
        {
            Owner = owner as Window;

            ScaleUiByFactor(configurationService.GetUserSettings().UIScaleFactor);

            // A new timer is created on every call and first fires after one second.
            dispatcherTimer = new DispatcherTimer();
            dispatcherTimer.Tick += dispatcherTimer_Tick;
            dispatcherTimer.Interval = new TimeSpan(0, 0, 0, 1);
            dispatcherTimer.Start();

            // The base ShowDialog blocks until the window closes, so DialogResult is then true
            // from OK, false from Abort and null if the window was closed another way.
            ShowDialog();
            return DialogResult;
        }

        private void dispatcherTimer_Tick(object sender, EventArgs e)
        {
            // Disabling on the first tick makes the refresh run only once per showing.
            dispatcherTimer.IsEnabled = false;
            DispatcherService.Refresh(this);
        }

        public IntPtr GetWindowHandle()
        {
            var r = new WindowInteropHelper(this);
            return r.Handle;
        }

        public void ScaleUiByFactor(float factor)
        {
            // With factor 1.5 the window becomes 750 high and 1200 wide, each capped by the work
            // area, so on a 1024-wide work area the width shrinks to 1024.
            Height = Math.Min(orgHeight * factor, SystemParameters.WorkArea.Height); ;
            Width = Math.Min(orgWidth * factor, SystemParameters.WorkArea.Width); ;

            // The content is scaled by the full factor, whatever cap was applied to the window
            // size above.
            uiScaler.ScaleX = factor;
            uiScaler.ScaleY = factor;
        }

        #endregion

        private void BtnAbort_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            Close();
        }

        private void BtnOk_OnClick(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
            Close();
        }

        private void PrinterSelectionWindow_OnLoaded(object sender, RoutedEventArgs e)
        {
            CommonUtils.CanContinueLoading(this.GetType(), DataContext);
        }
    }
}
