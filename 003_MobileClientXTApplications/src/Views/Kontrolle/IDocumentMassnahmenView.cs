/*
 * Empty view contract; everything it offers comes from the inherited IView.
 */
using System.Waf.Applications;

namespace MobileClientXT.Applications.Views.Kontrolle
{
    public interface IDocumentMassnahmenView : IView
    {
    }
}
