using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace MobileClientXT.UI.Shared.UIElements
{
    /// <summary>
    /// Knopf mit einstellbaren Eckenradien (z.B. zwei Knöpfe, die zusammen wie ein geteilter Knopf aussehen).
    /// </summary>
    public class CustomButton : Button
    {
        public static readonly DependencyProperty CustomCornerRadiusProperty =
            DependencyProperty.Register("CustomCornerRadius", typeof(CornerRadius), typeof(CustomButton),
                new PropertyMetadata(new CornerRadius(0), (d, e) => ((CustomButton)d).ApplyCornerRadius()));

        public CustomButton()
        {
            Loaded += (sender, args) => ApplyCornerRadius();
        }

        public CornerRadius CustomCornerRadius
        {
            get { return (CornerRadius)GetValue(CustomCornerRadiusProperty); }
            set { SetValue(CustomCornerRadiusProperty, value); }
        }

        private void ApplyCornerRadius()
        {
            // Der Standard-Knopf zeichnet sich mit einem Border im Template; dessen Ecken werden angepasst.
            if (VisualTreeHelper.GetChildrenCount(this) > 0 && VisualTreeHelper.GetChild(this, 0) is Border border)
            {
                border.CornerRadius = CustomCornerRadius;
            }
        }
    }
}
