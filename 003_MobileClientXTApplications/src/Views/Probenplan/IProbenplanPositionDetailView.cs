/*
 * Empty view contract deriving from IView, with no members of its own.
 */
using System.Waf.Applications;

namespace MobileClientXT.Applications.Views.Probenplan
{
    public interface IProbenplanPositionDetailView : IView
    {
    }
}
