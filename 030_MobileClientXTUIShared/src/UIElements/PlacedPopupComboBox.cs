using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace MobileClientXT.UI.Shared.UIElements
{
    /// <summary>
    /// Auswahlliste, deren Aufklappliste unter dem Feld in dessen Breite platziert wird (auch am Bildschirmrand).
    /// </summary>
    public class PlacedPopupComboBox : ComboBox
    {
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            if (GetTemplateChild("PART_Popup") is Popup popup)
            {
                popup.Placement = PlacementMode.Bottom;
                popup.PlacementTarget = this;
            }
        }
    }
}
