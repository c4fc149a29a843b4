// Plain stand-in for the Bing Maps WPF control, written for this project: a layer of elements placed at
// locations. With no map drawn, the elements are only held (at the layer's origin).
using System.Windows;
using System.Windows.Controls;

namespace Microsoft.Maps.MapControl.WPF
{
    public struct PositionOrigin
    {
        public static readonly PositionOrigin Center = new PositionOrigin();
    }

    public class MapLayer : Canvas
    {
        public void AddChild(UIElement element, Location location, PositionOrigin origin)
        {
            Children.Add(element);
        }
    }
}
