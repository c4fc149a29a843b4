/*
 * Declares how styles are applied to an object: through a supplied setter delegate, or as fixed
 * input or print style.
 */
namespace MobileClientXT.ExtensionInterface.Shared
{
    public delegate void StyleSetterDelegate(object obj);

    public interface IControlStylingService
    {
        void SetStyles(object obj, StyleSetterDelegate styleSetterDelegate);

        void SetInputStyle(object obj);

        void SetPrintStyle(object obj);
    }
}
