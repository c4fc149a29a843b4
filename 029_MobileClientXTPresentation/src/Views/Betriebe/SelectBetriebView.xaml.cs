/*
 * Code-behind for the Betrieb selection view that handles the print-list button. When the view
 * model offers report entries, a single entry is printed at once by running its command, and two
 * or more open the selection popup so the user can choose.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using MobileClientXT.Applications.ViewModels.Betriebe;
using MobileClientXT.Applications.Views;
using MobileClientXT.Presentation.Services;

namespace MobileClientXT.Presentation.Views.Betriebe
{
    /// <summary>
    /// Interaction logic for SelectBetriebView.xaml
    /// </summary>
    public partial class SelectBetriebView : ISelectBetriebView
    {
        public SelectBetriebView()
        {
            InitializeComponent();
        }

        private SelectBetriebViewModel ViewModel
        {
            get { return ViewHelper.GetMobilViewModel<SelectBetriebViewModel>(this); }
        }

        private void BtnPrintBetriebsList_OnClick(object sender, RoutedEventArgs e)
        {
            // A null or empty report list makes the click do nothing.
            if (ViewModel.PrintBetriebListReports != null && ViewModel.PrintBetriebListReports.Any())
            {
                // we want to automatically print if there is only one report available
                if (ViewModel.PrintBetriebListReports.Count() == 1)
                {
                    // Each entry pairs a command (Item1) with the argument it is executed with
                    // (Item2).
                    var cmd = ViewModel.PrintBetriebListReports.ElementAt(0).Item1;
                    cmd.Execute(ViewModel.PrintBetriebListReports.ElementAt(0).Item2);
                }
                else
                {
                    SelectionPopup.IsOpen = true;   // we need to show the print popup
                }
            }
        }
    }
}
