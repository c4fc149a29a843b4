using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;

namespace MobileClientXT.UI.Shared.UIElements
{
    /// <summary>
    /// Fehlerhinweis einer Formularansicht: zeigt nach <see cref="Show"/> den Fehlertext des DataContext (Eigenschaft
    /// "Errors", sonst "InfoMessage"), wenn es einen gibt; ein Klick blendet ihn wieder aus.
    /// </summary>
    public class ErrorInfoControl : Border
    {
        private readonly TextBlock errorText = new TextBlock { TextWrapping = TextWrapping.Wrap, Foreground = Brushes.Firebrick };

        public ErrorInfoControl()
        {
            Visibility = Visibility.Collapsed;
            Background = new SolidColorBrush(Color.FromArgb(0xEE, 0xFF, 0xF0, 0xF0));
            BorderBrush = Brushes.Firebrick;
            BorderThickness = new Thickness(1);
            Padding = new Thickness(8);
            Child = errorText;
            // Die Betriebsansicht meldet ihre Fehler in "Errors", die Dokumentationsansichten in "InfoMessage".
            var text = new PriorityBinding();
            text.Bindings.Add(new Binding("Errors"));
            text.Bindings.Add(new Binding("InfoMessage"));
            errorText.SetBinding(TextBlock.TextProperty, text);
        }

        /// <summary>
        /// Zeigt den Hinweis, wenn ein Fehlertext vorliegt.
        /// </summary>
        public void Show()
        {
            Visibility = string.IsNullOrEmpty(errorText.Text) ? Visibility.Collapsed : Visibility.Visible;
        }

        protected override void OnMouseDown(MouseButtonEventArgs e)
        {
            base.OnMouseDown(e);
            Visibility = Visibility.Collapsed;
        }
    }
}
