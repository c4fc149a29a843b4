/*
 * A detail view that toggles its wait indicator and refreshes, optionally closing an expander.
 */
using MobileClientXT.Applications.Services;
using MobileClientXT.Domain;
using System.Waf.Applications;

namespace MobileClientXT.Applications.Views
{
    public interface IBetriebDetailView : IView
    {
        void StartStopWait();
        void UpdateView(bool closeExpander = false);
    }
}
