// Plain stand-in for the Bing Maps WPF control, written for this project: holds center, zoom level, mode and
// layers, raises ViewChangeOnFrame when the view changes and LoadingError once loaded (it has no map data).
using System;
using System.Windows;
using System.Windows.Controls;

namespace Microsoft.Maps.MapControl.WPF
{
    public class MapEventArgs : EventArgs
    {
    }

    public class LoadingErrorEventArgs : EventArgs
    {
        public LoadingErrorEventArgs(Exception loadingException)
        {
            LoadingException = loadingException;
        }

        public Exception LoadingException { get; private set; }
    }

    public class Map : Grid
    {
        private double zoomLevel = 1;

        public Map()
        {
            Center = new Location(0, 0);
            Mode = new RoadMode();
            Loaded += (s, e) => LoadingError?.Invoke(this, new LoadingErrorEventArgs(new NotSupportedException("This build has no map control; no map data is loaded.")));
        }

        public event EventHandler<LoadingErrorEventArgs> LoadingError;

        public event EventHandler<MapEventArgs> ViewChangeOnFrame;

        public Location Center { get; private set; }

        public MapMode Mode { get; set; }

        public double ZoomLevel
        {
            get { return zoomLevel; }
            set
            {
                zoomLevel = value;
                ViewChangeOnFrame?.Invoke(this, new MapEventArgs());
            }
        }

        public void SetView(Location center, double zoomLevel)
        {
            Center = center;
            ZoomLevel = zoomLevel;
        }

        public void SetView(LocationRect boundingRectangle)
        {
            SetView(boundingRectangle.Center, zoomLevel);
        }
    }
}
