/*
 * Checklist view with start and stop wait, reporting its viewport width.
 */
using System.Waf.Applications;

namespace MobileClientXT.Applications.Views.Kontrolle
{
    public interface IDocumentKontrolleBaseChecklistView : IView
    {
        void StartWait();
        void StopWait();
        int GetViewPortWidth();
    }
}
