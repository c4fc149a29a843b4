using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace MobileClientXT.Presentation.Adorners
{
    /// <summary>
    /// Busy overlay laid over a view while it loads or stores data: a translucent cover with an
    /// indeterminate progress bar and a progress message.
    /// </summary>
    public class LoadingWait : UserControl
    {
        private readonly ProgressBar progressBar;

        public LoadingWait()
        {
            TextBlockProgressMessage = new TextBlock
            {
                HorizontalAlignment = HorizontalAlignment.Center,
                Margin = new Thickness(0, 8, 0, 0),
                TextWrapping = TextWrapping.Wrap
            };
            progressBar = new ProgressBar { Width = 200, Height = 16, IsIndeterminate = false };
            var panel = new StackPanel { HorizontalAlignment = HorizontalAlignment.Center, VerticalAlignment = VerticalAlignment.Center };
            panel.Children.Add(progressBar);
            panel.Children.Add(TextBlockProgressMessage);
            Content = new Grid
            {
                Background = new SolidColorBrush(Color.FromArgb(0x80, 0xFF, 0xFF, 0xFF)),
                Children = { panel }
            };
            IsVisibleChanged += (s, e) => progressBar.IsIndeterminate = IsVisible;
        }

        /// <summary>
        /// The progress message under the progress bar.
        /// </summary>
        public TextBlock TextBlockProgressMessage { get; private set; }

        /// <summary>
        /// Starts the progress animation.
        /// </summary>
        public void Start()
        {
            progressBar.IsIndeterminate = true;
        }
    }
}
