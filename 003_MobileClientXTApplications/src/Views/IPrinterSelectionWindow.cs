/*
 * Printer selection dialog: ShowDialog over an owner returns a nullable bool result, and the
 * window handle is exposed as an IntPtr.
 */
using System;
using System.Windows;
using System.Windows.Media.Animation;
using MobileClientXT.Applications.ViewModels;
using System.Waf.Applications;
namespace MobileClientXT.Applications.Views
{
    public interface IPrinterSelectionWindow : IView
    {
        Nullable<bool> ShowDialog(object owner);
        IntPtr GetWindowHandle();
    }
}
