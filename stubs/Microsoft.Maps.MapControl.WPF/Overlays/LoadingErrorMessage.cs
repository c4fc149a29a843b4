// Plain stand-in for the Bing Maps WPF control, written for this project: the type of the control's built-in
// loading error message (the stand-in never shows one; the view looks for it and hides it).
using System.Windows.Controls;

namespace Microsoft.Maps.MapControl.WPF.Overlays
{
    public class LoadingErrorMessage : Control
    {
    }
}
