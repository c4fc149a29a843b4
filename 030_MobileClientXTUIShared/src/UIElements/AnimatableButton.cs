using System.Windows.Controls.Primitives;

namespace MobileClientXT.UI.Shared.UIElements
{
    /// <summary>
    /// Umschaltknopf der Prozessnavigation; die Ansichten blenden ihn per ArtefactAnimator ein
    /// (Opacity) und markieren den gewählten Prozessschritt über IsChecked.
    /// </summary>
    public class AnimatableButton : ToggleButton
    {
        /// <summary>
        /// Ein Klick schaltet nicht selbst um: IsChecked setzt die Ansicht nach dem gewählten Prozessschritt.
        /// </summary>
        protected override void OnToggle()
        {
        }
    }
}
