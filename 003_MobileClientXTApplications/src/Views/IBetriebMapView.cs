/*
 * A map view that places markers and centres on the selection.
 */
using MobileClientXT.Applications.Services;
using System.Waf.Applications;

namespace MobileClientXT.Applications.Views
{
    public interface IBetriebMapView : IView
    {
        void SetMapMarker();
        void CenterSelection();
    }
}
