/*
 * Viewer dialog shown over an owner with an optional KontrollPunkteCatalogEntry filter, null by
 * default, plus UI scaling.
 */
using MobileClientXT.Domain.Catalogs;
using System.Waf.Applications;
namespace MobileClientXT.Applications.Views.Rechtsnormen
{
    public interface IRechtsnormenViewerView : IView
    {
        void ShowDialog(object owner, KontrollPunkteCatalogEntry filterKontrollPunkteCatalogEntry = null);
        void ScaleUIByFactor(float factor);
    }
}
