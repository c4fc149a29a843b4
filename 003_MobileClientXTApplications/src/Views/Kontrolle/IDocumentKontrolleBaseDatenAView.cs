/*
 * View that enables or disables the Aktenzeichen mask, enabling by default.
 */
using System.Waf.Applications;

namespace MobileClientXT.Applications.Views.Kontrolle
{
    public interface IDocumentKontrolleBaseDatenAView : IView
    {
        void SetEnableAktenzeichenMask(bool enable = true);
    }
}
