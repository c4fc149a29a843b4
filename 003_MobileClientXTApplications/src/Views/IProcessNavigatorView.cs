/*
 * Navigator view that turns high-contrast display on or off.
 */
using System.Waf.Applications;

namespace MobileClientXT.Applications.Views
{
    public interface IProcessNavigatorView : IView
    {
        void EnableHighContrast(bool enable);
    }
}
