/*
 * Probenahme edit view whose single member moves focus to the document.
 */
using MobileClientXT.Applications.Services;
using MobileClientXT.Domain;
using System.Waf.Applications;

namespace MobileClientXT.Applications.Views.Probenahme
{
    public interface IEditProbenahmeView : IView
    {
        void FocusDocument();
    }
}
