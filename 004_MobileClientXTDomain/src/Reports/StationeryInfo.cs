using System.Xml.Serialization;

namespace MobileClientXT.Domain.Reports
{
    /// <summary>
    /// Berschreibung einer Schablone für bestimmte Reports.
    /// </summary>
    public class StationeryInfo
    {
        /// <summary>
        /// Mapping-XML-Datei für OpenXML
        /// </summary>
        public string LinqMapping { get; set; }

        /// <summary>
        /// Page margins for this stationery; each null margin means no value was set.
        /// </summary>
        public ReportMargins Margins { get; set; }

        /// <summary>
        /// Array der zugeordneten Reporttypen
        /// </summary>
        [XmlArray("AssignedReportTypes")]
        public AttachedDocumentClass[] AssignedReportTypes { get; set; }
    }
}
