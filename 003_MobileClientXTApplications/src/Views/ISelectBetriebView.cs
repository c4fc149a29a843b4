/*
 * Empty view contract deriving from IView, adding no properties or methods.
 */
using System.Waf.Applications;

namespace MobileClientXT.Applications.Views
{
    public interface ISelectBetriebView : IView
    {
    }
}
