using System.Windows;

namespace MobileClientXT.UI.Shared.Behaviors
{
    /// <summary>
    /// Angehängte Eigenschaften, die der ControlStylingService beim Umschalten zwischen Eingabe- und Druckansicht liest:
    /// HideOnPrint blendet ein Element im Druck aus, DisableStyling lässt seinen Style unverändert.
    /// </summary>
    public static class ControlStylingBehavior
    {
        public static readonly DependencyProperty HideOnPrintProperty =
            DependencyProperty.RegisterAttached("HideOnPrint", typeof(bool?), typeof(ControlStylingBehavior), new PropertyMetadata(null));

        public static bool? GetHideOnPrint(DependencyObject obj)
        {
            return (bool?)obj.GetValue(HideOnPrintProperty);
        }

        public static void SetHideOnPrint(DependencyObject obj, bool? value)
        {
            obj.SetValue(HideOnPrintProperty, value);
        }

        public static readonly DependencyProperty DisableStylingProperty =
            DependencyProperty.RegisterAttached("DisableStyling", typeof(bool), typeof(ControlStylingBehavior), new PropertyMetadata(false));

        public static bool GetDisableStyling(DependencyObject obj)
        {
            return (bool)obj.GetValue(DisableStylingProperty);
        }

        public static void SetDisableStyling(DependencyObject obj, bool value)
        {
            obj.SetValue(DisableStylingProperty, value);
        }
    }
}
