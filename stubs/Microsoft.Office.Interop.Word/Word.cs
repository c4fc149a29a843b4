// Plain stand-in written for this project: the Word automation members that StationeryService calls
// (open a document, export it as PDF, close, quit). Not the COM interfaces of Word.
namespace Microsoft.Office.Interop.Word
{
    public enum WdExportFormat
    {
        wdExportFormatPDF = 17,
        wdExportFormatXPS = 18
    }

    public interface _Application
    {
        Documents Documents { get; }

        void Quit();
    }

    public interface Application : _Application
    {
    }

    public interface Documents
    {
        Document Open(object FileName);
    }

    public interface _Document
    {
        void ExportAsFixedFormat(string OutputFileName, WdExportFormat ExportFormat);

        void Close();
    }

    public interface Document : _Document
    {
    }
}
