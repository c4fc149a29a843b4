/*
 * A modal content view that switches between search, edit and details, or shows any target view
 * with a heading.
 */
using MobileClientXT.Domain;
using System.Diagnostics.CodeAnalysis;

namespace MobileClientXT.Applications.Views
{
    public interface IBetriebCentralView : IModalContentView
    {
        void ShowSearch();
        void ShowEdit();
        void ShowDetails();
        void ShowSpecialView(object targetView, string processHeading);

    }
}
