using System.Windows.Controls;

namespace MobileClientXT.UI.Shared.UIElements
{
    /// <summary>
    /// Optionsfeld der Formulare; der ControlStylingService gibt ihm den eckigen Formular- bzw. Druckstil.
    /// </summary>
    public class FormRadioButton : RadioButton
    {
    }
}
