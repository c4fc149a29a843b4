/*
 * Kontrolle document view: fades documentation detail in and out, recalculates boundings, prepares
 * rendering, marks the selected part button and updates a render dummy.
 */
using System.Waf.Applications;

namespace MobileClientXT.Applications.Views.Kontrolle
{
    public interface IDocumentKontrolleView : IView
    {
        void FadeInDocumentationDetail();
        void FadeOutDocumentationDetail();
        void RecalcBoundings();
        void PrepareForDocumentRender();
        void MarkSelectedPartButton();

        void UpdateRenderDummy();
    }
}
