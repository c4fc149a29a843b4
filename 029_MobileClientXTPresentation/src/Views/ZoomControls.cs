using System.Windows;
using System.Windows.Controls;
using MobileClientXT.Applications.Views;

namespace MobileClientXT.Presentation.Views
{
    /// <summary>
    /// Zoom buttons (in, out, fit width, fit page) laid over a document view; they act on the <see cref="ZoomableView"/>.
    /// </summary>
    public class ZoomControls : UserControl
    {
        public ZoomControls()
        {
            var panel = new StackPanel { Orientation = Orientation.Horizontal };
            panel.Children.Add(CreateButton("+", "Vergrößern", () => ZoomableView.ZoomIn()));
            panel.Children.Add(CreateButton("-", "Verkleinern", () => ZoomableView.ZoomOut()));
            panel.Children.Add(CreateButton("\u2194", "Seitenbreite", () => ZoomableView.FitWidthToPresenter()));
            panel.Children.Add(CreateButton("\u25A1", "Ganze Seite", () => ZoomableView.FitSizeToPresenter()));
            Content = panel;
        }

        /// <summary>
        /// The view the buttons zoom.
        /// </summary>
        public IZoomableView ZoomableView { get; set; }

        private Button CreateButton(string content, string toolTip, System.Action zoom)
        {
            var button = new Button { Content = content, ToolTip = toolTip, MinWidth = 40, MinHeight = 40, Margin = new Thickness(2) };
            button.Click += (s, e) =>
            {
                if (ZoomableView != null)
                    zoom();
            };
            return button;
        }
    }
}
