// Plain stand-in for the Bing Maps WPF control, written for this project: the map styles (the view compares
// Mode.ToString() with the full type names).
namespace Microsoft.Maps.MapControl.WPF
{
    public abstract class MapMode
    {
    }

    public class RoadMode : MapMode
    {
    }

    public class AerialMode : MapMode
    {
        public AerialMode(bool labels)
        {
        }
    }
}
