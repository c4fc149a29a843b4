using System.Windows;
using System.Windows.Controls;

namespace MobileClientXT.UI.Shared
{
    /// <summary>
    /// Zeigt zu einem Textfeld einen Hinweistext (Wasserzeichen), solange das Feld leer ist und keinen Fokus hat.
    /// </summary>
    public class WatermarkHelper
    {
        public void AddPair(TextBox textBox, TextBlock watermark)
        {
            if (textBox == null || watermark == null)
                return;

            watermark.IsHitTestVisible = false;
            RoutedEventHandler update = (sender, e) =>
                watermark.Visibility = string.IsNullOrEmpty(textBox.Text) && !textBox.IsKeyboardFocusWithin ? Visibility.Visible : Visibility.Collapsed;
            textBox.TextChanged += (sender, e) => update(sender, e);
            textBox.GotKeyboardFocus += (sender, e) => update(sender, e);
            textBox.LostKeyboardFocus += (sender, e) => update(sender, e);
            update(textBox, null);
        }
    }
}
