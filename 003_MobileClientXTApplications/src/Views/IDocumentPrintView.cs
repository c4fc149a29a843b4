/*
 * A zoomable print view that loads a document from bytes, either XtraReport format or PDF, scrolls
 * to an offset, toggles its action menu and disposes the document.
 */
using System.Waf.Applications;

namespace MobileClientXT.Applications.Views
{
    public interface IDocumentPrintView : IView, IZoomableView
    {
        void SetVerticalOffset(double offset);
        void SetActionButtonMenuVisibility(bool isVisible);
        void LoadXtraReportPreview(byte[] xtraReportFormatDocument);
        void LoadPdf(byte[] pdfDocument);
        void DisposeDocument();
    }
}
