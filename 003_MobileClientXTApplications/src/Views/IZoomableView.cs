/*
 * Zoom contract shared by the frame, print and risk checklist views, with ZoomLevel naming
 * standard, original, fit-width and fit-size; zoom can step in or out, take a scale or a level, or
 * fit the presenter.
 */
using System.Waf.Applications;

namespace MobileClientXT.Applications.Views
{
    public enum ZoomLevel
    {
        standard,
        original,
        fitWidth,
        fitSize,
    }

    public interface IZoomableView
    {
        void ZoomIn();

        void ZoomOut();
        void SetZoom(double scale);
        void SetZoomLevel(ZoomLevel zoom);
        void Zoom(double scale);
        void FitWidthToPresenter();
        void FitSizeToPresenter();

    }
}
