/*
 * Holds one rendered report as PDF bytes and as preview-format bytes.
 */
namespace MobileClientXT.Applications.Services.Reporting
{
    public class ReportRenderResult
    {
        public byte[] PdfRenderResult { get; set; }
        public byte[] XtraReportPreviewFormatResult { get; set; } 
    }
}
