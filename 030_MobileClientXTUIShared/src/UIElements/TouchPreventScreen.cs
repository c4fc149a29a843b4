using System.Windows.Controls;
using System.Windows.Media;

namespace MobileClientXT.UI.Shared.UIElements
{
    /// <summary>
    /// Unsichtbare Fläche über Bedienelementen: sie fängt Maus- und Touch-Eingaben ab, solange sie sichtbar ist,
    /// damit die Ansicht darauf reagieren kann (PreviewMouseDown, z.B. Fehlerliste zeigen statt Weiter).
    /// </summary>
    public class TouchPreventScreen : Border
    {
        public TouchPreventScreen()
        {
            Background = Brushes.Transparent;
        }
    }
}
