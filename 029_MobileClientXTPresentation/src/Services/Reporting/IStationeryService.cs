namespace MobileClientXT.Presentation.Services.Reporting
{
    using DevExpress.XtraReports.UI;

    using MobileClientXT.Domain;
    using MobileClientXT.Domain.Reports;

    /// <summary>
    ///   Stationery (letterhead) for the reports: registers the stationery documents, fills and renders them
    ///   and lays them under the rendered reports.
    /// </summary>
    internal interface IStationeryService
    {
        void RegisterStationeryDocuments();

        ReportMargins RenderStationery(string stationeryId, object data);

        byte[] AssignStationery(byte[] pdfReport, ReportMargins margins = null);

        void SetMargins(XtraReport report, ReportMargins margins = null);

        string GetStationeryIdByReportType(AttachedDocumentClass documentClass);
    }
}
