using System.Windows.Controls;

namespace MobileClientXT.UI.Shared
{
    /// <summary>
    /// Einstellungen für die Bedienung mit dem Finger auf Tablets.
    /// </summary>
    public static class TabletHelper
    {
        /// <summary>
        /// Lässt <paramref name="scrollViewer"/> mit dem Finger verschieben: Richtung, Abbremsen nach dem Loslassen
        /// (geräteunabhängige Pixel je ms²) und Verhältnis von Fingerweg zu Scrollweg.
        /// </summary>
        public static void SetPanning(ScrollViewer scrollViewer, PanningMode panningMode, double panningDeceleration, double panningRatio)
        {
            if (scrollViewer == null)
                return;

            scrollViewer.PanningMode = panningMode;
            scrollViewer.PanningDeceleration = panningDeceleration;
            scrollViewer.PanningRatio = panningRatio;
        }
    }
}
