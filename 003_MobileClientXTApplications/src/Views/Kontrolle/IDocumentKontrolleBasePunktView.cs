/*
 * View that shows the Kontrollpunkte assistant, closes it with a flag saying whether a point was
 * added, and shows a prefill popup.
 */
using System.Waf.Applications;
namespace MobileClientXT.Applications.Views.Kontrolle
  {
    public interface IDocumentKontrolleBasePunktView : IView
      {
        void ShowKontrollPunkteAssistent();
        void CloseKontrollPunkteAssistent(bool kpAdded);

        void ShowPrefillPopup();
      }
  }
