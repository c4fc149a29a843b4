using System.Windows.Controls;

namespace MobileClientXT.UI.Shared.UIElements
{
    /// <summary>
    /// Baumansicht der Checklisten (RiskChecklistView); Größe und Zoom steuert die Ansicht.
    /// </summary>
    public class CustomTreeView : TreeView
    {
    }
}
