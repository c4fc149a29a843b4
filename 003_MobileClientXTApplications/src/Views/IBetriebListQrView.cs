/*
 * A list view whose only extra member toggles a wait indicator.
 */
using System.Waf.Applications;

namespace MobileClientXT.Applications.Views
{
    public interface IBetriebListQrView : IView
    {
        void StartStopWait();
    }
}
