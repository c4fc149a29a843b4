/*
 * Probenahme attachment view that can focus its document.
 */
using System.Waf.Applications;

namespace MobileClientXT.Applications.Views.Probenahme
{
    public interface IEditProbenahmeAttachmentView : IView
    {
        void FocusDocument();
    }
}
