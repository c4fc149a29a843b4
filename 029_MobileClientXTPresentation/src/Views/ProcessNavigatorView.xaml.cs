/*
 * Code-behind for the process navigator that forwards Enter in a search box to the view model's
 * Betrieb search and switches three grids between high-contrast and default styling. On load it
 * sets visibility through VisibleForFbBehavior and re-applies the remembered contrast setting.
 * EnableHighContrast stores the choice and restyles GridBetriebsBesuch, GridProben and
 * GridTaetigkeiten, passing the inverted flag as the reset argument of ApplyHighContrast.
 */
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using MobileClientXT.Applications.ViewModels;
using MobileClientXT.Applications.Views;
using MobileClientXT.Foundation;
using MobileClientXT.Presentation.Services;
using MobileClientXT.UI.Shared.Behaviors;

namespace MobileClientXT.Presentation.Views
{
    /// <summary>
    /// Interaction logic for ProcessNavigatorView.xaml
    /// </summary>
    [Export(typeof(IProcessNavigatorView))]
    public partial class ProcessNavigatorView : IProcessNavigatorView
    {
        public ProcessNavigatorView()
        {
            InitializeComponent();
        }
        /// <summary>
        ///     Gets the view model.
        /// </summary>
        private ProcessNavigatorViewModel ViewModel
        {
            get { return ViewHelper.GetMobilViewModel<ProcessNavigatorViewModel>(this); }
        }

        /// <summary>
        /// Holds the last EnableHighContrast choice so UserControl_Loaded can re-apply it; it is
        /// false until enabled.
        /// </summary>
        private bool highContrast = false;

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            CommonUtils.CanContinueLoading(GetType(), DataContext);

            // Initialize all bindings in "For_Fb" elements
            VisibleForFbBehavior.SetVisibilityForAllElements(this);

            EnableHighContrast(highContrast);


        }

        #region START VIEW

        private void UIElement_OnKeyUp(object sender, KeyEventArgs e)
        {
            TextBox txt = sender as TextBox;
            if (txt == null) return;

            // Only the Return key triggers a search; other keys and senders that are not a TextBox
            // are ignored.
            if (e.Key != Key.Return) return;

            // The text is stored in BetriebSearchText before the command runs, and it is also
            // passed as the command parameter.
            ViewModel.BetriebSearchText = txt.Text;
            if (ViewModel.SearchBetriebeCommand.CanExecute(txt.Text))
            {
                ViewModel.SearchBetriebeCommand.Execute(txt.Text);
            }
        }

        private void ApplyHighContrast(Grid grid, bool reset = false)
        {

            BorderSearchBetrieb.BorderBrush = reset ? Brushes.DarkGray : Brushes.Black;
           
            foreach (var b in UIUtils.FindVisualChildren<Button>(grid))
            {
                var border = UIUtils.FindVisualChild<Border>(b);
                if (border == null) continue;
                border.BorderBrush = reset ? Brushes.DarkGray : Brushes.Black;
                // This pass covers every TextBlock in the whole grid and repeats for each button
                // that has a Border, so a grid without such buttons keeps its text unchanged.
                foreach (var tb in UIUtils.FindVisualChildren<TextBlock>(grid))
                {
                    tb.FontWeight = reset ? FontWeights.Normal : FontWeights.SemiBold;

                    if (!reset)
                    {
                        tb.Foreground = Brushes.Black;
                    }
                    else
                    {
                        // On reset only size-12 text turns gray again; other TextBlocks keep the
                        // black set by high contrast.
                        if (tb.FontSize == 12)
                        {
                            tb.Foreground = Brushes.Gray;
                        }
                    }
                }
            }
        }

       
    }

    public partial class ProcessNavigatorView : IProcessNavigatorView
    {
        public void EnableHighContrast(bool enable)
        {
            highContrast = enable;

            // Reset is the inverse of enable: true restores DarkGray borders and normal font
            // weight.
            ApplyHighContrast(GridBetriebsBesuch, !enable);
            ApplyHighContrast(GridProben, !enable);
            ApplyHighContrast(GridTaetigkeiten, !enable);
        }


        #endregion
    }
}
