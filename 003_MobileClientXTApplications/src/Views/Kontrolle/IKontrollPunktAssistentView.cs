/*
 * Assistant view whose one member invalidates the filter text.
 */
using System.Waf.Applications;
namespace MobileClientXT.Applications.Views.Kontrolle
  {
    public interface IKontrollPunktAssistentView : IView
      {
        void InvalidateFilterText();
      }
  }
