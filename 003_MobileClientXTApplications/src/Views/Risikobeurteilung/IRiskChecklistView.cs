/*
 * Zoomable risk checklist view that clears errors and returns a WPF Visual to print.
 */
using System.Waf.Applications;
namespace MobileClientXT.Applications.Views.Risikobeurteilung
  {
    public interface IRiskChecklistView : IView, IZoomableView
      {
        void RemoveErrors();
        System.Windows.Media.Visual GetPrintableVisual();
      }
  }
