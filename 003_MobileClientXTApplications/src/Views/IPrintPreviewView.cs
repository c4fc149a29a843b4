/*
 * Preview view with wait control (toggle, start, stop), signature clearing and a report-options
 * panel switched with show defaulting to false.
 */
using System.Windows;
using System.Waf.Applications;

namespace MobileClientXT.Applications.Views
{
    public interface IPrintPreviewView : IView
    {
        void StartStopWait();
        void StartWait();
        void StopWait();
        void ClearSignatures();
        void SwitchReportOptionsPanel(bool show = false);
    }
}
