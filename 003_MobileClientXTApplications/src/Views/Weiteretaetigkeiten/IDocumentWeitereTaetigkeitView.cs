/*
 * Declares a view contract, extending the WAF IView, for fading a documentation detail in and out,
 * recalculating bounds, preparing document rendering and marking a part button.
 */
using System.Waf.Applications;

namespace MobileClientXT.Applications.Views.Weiteretaetigkeiten
{
	public interface IDocumentWeitereTaetigkeitView : IView
	{
		void FadeInDocumentationDetail();

		void FadeOutDocumentationDetail();

		void RecalcBoundings();

		void PrepareForDocumentRender();

		void MarkSelectedPartButton();
	}
}
