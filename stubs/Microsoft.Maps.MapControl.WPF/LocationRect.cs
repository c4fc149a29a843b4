// Plain stand-in for the Bing Maps WPF control, written for this project: the bounding box of some locations.
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.Maps.MapControl.WPF
{
    public class LocationRect
    {
        public LocationRect(IEnumerable<Location> locations)
        {
            var list = locations.ToList();
            North = list.Max(l => l.Latitude);
            South = list.Min(l => l.Latitude);
            East = list.Max(l => l.Longitude);
            West = list.Min(l => l.Longitude);
        }

        private double North { get; set; }

        private double South { get; set; }

        private double East { get; set; }

        private double West { get; set; }

        public Location Center
        {
            get { return new Location((North + South) / 2, (East + West) / 2); }
        }
    }
}
