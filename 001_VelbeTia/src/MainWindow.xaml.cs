/*
 * Dialog that lets the user pick a license and start or reset the demo copy. The buttons do no
 * work themselves: they record the chosen action in ClickResult and call the handler passed to
 * InitDialog, which reads that value, so InitDialog must run before any button is clicked.
 * SetProgress shows the name of the file being copied.
 */
namespace VelbeTia
{
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// 99 means no action yet, 0 is start and 1 is reset; the controller's copy worker reads
        /// this value.
        /// </summary>
        public int ClickResult = 99;

        public MainWindow()
        {
            InitializeComponent();
            this.Title = APP_TITLE;
            this.txtTitle.Text = APP_TITLE;

            LicenseList = new List<LicenseInfo>();
            rowContinueVisible = true;
        }

        private const string APP_TITLE = "GALSANIA Mobil XT Demo Starter";
        private bool rowContinueVisible;
        public void InitDialog(StarterProfile selected, RoutedEventHandler copyHandlerEventHandler)
        {
            this.copyHandler = copyHandlerEventHandler;
        }
        
        RoutedEventHandler copyHandler;

        private void btnStartDemo_Click(object sender, RoutedEventArgs e)
        {
            ClickResult = 0;
            copyHandler(this, e);
        }

        private void btnResetDemo_Click(object sender, RoutedEventArgs e)
        {
            ClickResult = 1;
            copyHandler(this, e);
        }

        private void btnCloseDemo_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        public LicenseInfo SelectedLicense { get; set; }
        public List<LicenseInfo> LicenseList { set; get; }
        /// <summary>
        /// Setting SelectedIndex to 0 also raises SelectionChanged, and an empty list makes
        /// LicenseList[0] throw ArgumentOutOfRangeException.
        /// </summary>
        public void SetLicenseList(List<LicenseInfo> list)
        {
            this.LicenseList = list;
            boxAuswahl.ItemsSource = LicenseList;
            boxAuswahl.SelectedIndex = 0;
            SelectedLicense = LicenseList[0];
        }

        private void boxAuswahl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var boxAuswahl = sender as ComboBox;

            // A selection that is not a LicenseInfo leaves SelectedLicense null.
            SelectedLicense = boxAuswahl.SelectedItem as LicenseInfo;
        }
        public void SetTargetExists(bool value) 
        {
        }
         
        public void SetProgress(int value, int maxValue, string fileName)
        {
            textProgress.Text = "Kopiere " + fileName;
        }
    }
}
