/*
 * Position management view that shows or hides a loading screen.
 */
using System.Waf.Applications;
namespace MobileClientXT.Applications.Views.Probenplan
  {
    public interface IManageProbenplanPositionView : IView
      {
        void ShowLoadingScreen(bool show);
      }
  }
