/*
 * Holds one loaded report: its metadata, its XtraReport definition, the source file name and
 * whether a matching plugin was found. Id reads ReportInfo, so ReportInfo must be set first.
 */
using DevExpress.XtraReports.UI;
using Domain = MobileClientXT.Domain;

namespace MobileClientXT.Presentation.Services.Reporting
{
    public class LoadedReport
    {
        public string Id
        {
            get { return ReportInfo.Identifier; }
        }

        public Domain.Reports.ReportInfo ReportInfo { get; set; }

        public XtraReport ReportDefintion { get; set; }

        public string FileName { get; set; }

        public bool MatchingPluginFound { get; set; }
    }
}
