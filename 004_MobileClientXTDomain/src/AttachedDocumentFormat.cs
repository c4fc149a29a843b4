
/*
 * Codes for attached document formats; adfPDF is implicitly 1, and 2 is unnamed.
 */
namespace MobileClientXT.Domain
{
    public enum AttachedDocumentFormat
    {
        adfXPS = 0,
        adfPDF,
        adfXtraReportPreviewFormat = 3,
        adfUnknown = 4,
    }
}
