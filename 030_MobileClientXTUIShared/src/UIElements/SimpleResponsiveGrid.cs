using System.Windows.Controls;

namespace MobileClientXT.UI.Shared.UIElements
{
    /// <summary>
    /// Raster der Formularansichten, dessen Spalten und Zeilen die Ansichten je nach Platz umstellen.
    /// </summary>
    public class SimpleResponsiveGrid : Grid
    {
    }
}
