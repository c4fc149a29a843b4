/*
 * An edit view that refreshes, clears errors, shows its info board and scrolls the Abteilung into
 * view.
 */
using System.Waf.Applications;

namespace MobileClientXT.Applications.Views
{
    public interface IEditBetriebView : IView
    {
        void Refresh();
        void RemoveErrors();
        void ShowInfoBoard();
        void ScrollAbteilungIntoView();
    }
}
