/*
 * Empty view contract that only inherits IDocumentKennzeichnungsKontrolleView and adds nothing.
 */
using MobileClientXT.Applications.Views.Kontrolle;

namespace MobileClientXT.Applications.Views.Kontrolle.Fm
{
    public interface IDocumentFmKennzeichnungsKontrolleView : IDocumentKennzeichnungsKontrolleView
    {
    }
}
