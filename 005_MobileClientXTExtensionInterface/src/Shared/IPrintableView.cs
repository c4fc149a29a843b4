/*
 * Declares a view that yields a printable visual and switches between print and input style.
 */
using System.Windows;
using System.Windows.Media;

namespace MobileClientXT.ExtensionInterface.Shared
{
    public interface IPrintableView
    {
        Visual GetPrintableVisual();

        void SetPrintStyle();
        void SetInputStyle();
    }
}
