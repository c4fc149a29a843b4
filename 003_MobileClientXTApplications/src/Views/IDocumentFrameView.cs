/*
 * A zoomable frame that scrolls to top and toggles load animation.
 */
using System.Waf.Applications;

namespace MobileClientXT.Applications.Views
{
    public interface IDocumentFrameView : IView, IZoomableView
    {
        void ScrollToTop();
        void ShowLoadAnim(bool enable);
    }
}
