/*
 * A view that can show the BetriebsBesuch assignment.
 */
using System.Waf.Applications;

namespace MobileClientXT.Applications.Views.Betriebsbesuch
{
    public interface IEditBetriebsBesuchView : IView
    {
        void ShowBetriebsBesuchZuordnung();
    }
}
