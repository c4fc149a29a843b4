using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;

namespace MobileClientXT.UI.Shared.UIElements
{
    /// <summary>
    /// Markierung auf der Betriebskarte an <see cref="Latitude"/>/<see cref="Longitude"/>: ein Punkt in der Farbe seiner
    /// <see cref="MarkerType"/> mit dem Infotext als Tooltip. Ein Klick ruft <see cref="DoIt"/> mit der Markierung.
    /// </summary>
    public class MapMarkerControl : UserControl
    {
        public enum MarkerType
        {
            Selection,
            Position,
            Betrieb
        }

        private const double BASE_SIZE = 20;

        private readonly Ellipse ellipse;

        public MapMarkerControl(double latitude, double longitude, string info = null, MarkerType markerType = MarkerType.Betrieb)
        {
            ellipse = new Ellipse
            {
                Width = BASE_SIZE,
                Height = BASE_SIZE,
                Stroke = Brushes.White,
                StrokeThickness = 2,
                Fill = markerType == MarkerType.Selection ? Brushes.OrangeRed
                    : markerType == MarkerType.Position ? Brushes.RoyalBlue
                    : Brushes.ForestGreen
            };
            Content = ellipse;
            Cursor = Cursors.Hand;
            if (markerType != MarkerType.Betrieb)
                Panel.SetZIndex(this, 1);

            SetLocation(latitude, longitude);
            SetInfo(info);
        }

        public Action<MapMarkerControl> DoIt { get; set; }

        /// <summary>
        /// Das Objekt, für das die Markierung steht (z.B. der Betrieb).
        /// </summary>
        public object AttachedObject { get; set; }

        public double Latitude { get; private set; }

        public double Longitude { get; private set; }

        public void SetLocation(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public void SetInfo(string info)
        {
            ToolTip = string.IsNullOrEmpty(info) ? null : info;
        }

        /// <summary>
        /// Größe relativ zur Grundgröße; null bedeutet 1.
        /// </summary>
        public void SetSize(double? factor)
        {
            ellipse.Width = ellipse.Height = BASE_SIZE * (factor ?? 1);
        }

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonUp(e);
            DoIt?.Invoke(this);
        }
    }
}
