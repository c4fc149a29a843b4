using System;
using System.Linq;
using System.Xml.Serialization;
using MobileClientXT.Domain.Extensions;
using MobileClientXT.Foundation;

namespace MobileClientXT.Domain.Reports
{

    /// <summary>
    /// ReportInfo
    /// </summary>
    public class ReportInfo
           : ExtensionInfoBase
    {
        /// <summary>
        /// Beschreibung des Reports
        /// </summary>
        public ReportInfo()
        {
            // Starts as adcUnknown until the report definition sets a document class.
            DocumentClass = AttachedDocumentClass.adcUnknown;
        }

        /// <summary>
        /// report filename
        /// </summary>
        public string ReportFileName { get; set; }


        /// <summary>
        /// List of signees
        /// </summary>
        [XmlArray("Signees")]
        [XmlArrayItem("Signee")]
        public string[] Singnees { get; set; }

        /// <summary>
        /// Shall the report be associated with Checklists 
        /// </summary>
        public ReportChecklistSupport ChecklistSupport { get; set; }

        /// <summary>
        /// obsolete 
        /// </summary>
        public string SupportedChecklistDefinitionId { get; set; }

        /// <summary>
        /// Id's of supported Checklists
        /// </summary>
        [XmlArray("SupportedChecklistDefinitionIds")]
        [XmlArrayItem(ElementName = "Id", Type = typeof(string))]
        public string[] SupportedChecklistDefinitionIds { get; set; }

        /// <summary>
        /// Id's der Checklisten, die bezüglich dieses reports Kontrollpunkte vorschlagen.
        /// </summary>
        [XmlArray("PreselectReportByChecklist")]
        [XmlArrayItem(ElementName = "Id", Type = typeof(string))]
        public string[] PreselectReportByChecklist { get; set; }

        /// <summary>
        /// Preselect report if KontrollBereich is not empty
        /// </summary>
        public bool PreselectReportIfKontrollBereich { get; set; }

        /// <summary>
        /// Zweck des Reports (z.B. Probennahmeprotokoll oder Betriebsbericht)
        /// </summary>
        [Obsolete("Property Usage benutzen")]
        public int IntendedUsage
        {
            get { return (int) intendedUsage; }
            // Setting the obsolete int also sets Usage via a plain enum cast; an int with no
            // matching ReportUsage member is still stored. Setting Usage directly does not update
            // this value.
            set
            {
                intendedUsage = value;
                Usage = (ReportUsage) value;
            }
        }

        private int intendedUsage;


        /// <summary>
        /// My Tags
        /// </summary>
        [XmlArray("Tags")]
        [XmlArrayItem("Tag")]
        public ReportInfoTag[] Tags { get; set; }


        /// <summary>
        /// Liefert zu einem Schlüssel seinen Wert (wenn gefunden)
        /// </summary>
        /// <param name="key">to lookup</param>
        /// <returns>value OR (null)</returns>
        public string GetTag(string key)
        {
            // Returns the first match by exact, case-sensitive key; a found tag with null Value
            // yields "" so callers can tell "found but empty" from null for "not found". A tag
            // with null Key throws.
            return Tags == null || !Tags.Any()
                ? null
                : Tags.Where(infoTag => infoTag.Key.Equals(key))
                    .Select(infoTag => infoTag.Value ?? "")
                    .FirstOrDefault();
        }

        /// <summary>
        /// Liefert alle zur Gruppe gehörenden Tags OR null lieferts keine liefert 
        /// </summary>
        /// <param name="group">to search for</param>
        /// <returns>Eine Liste der Tags, die zu dieser Gruppe gehören.	</returns>
        public ReportInfoTag[] GetTags(string group)
        {
            // Null, not an empty array, when there are no tags or the group is null or empty;
            // matching is case-sensitive.
            return Tags == null || !Tags.Any() || string.IsNullOrEmpty(group)
                ? null
                : Tags.Where(infoTag => infoTag.Group != null && infoTag.Group.Equals(group)).ToArray();
        }


        /// <summary>
        /// Liefert alle vorhandenen Tag-Gruppen als string[]. 
        /// </summary>
        /// <returns></returns>
        public string[] GetTagGroups()
        {
            // Grouping by Group puts all tags without a group under a null key; the Where drops
            // exactly that group, so only named groups are returned. No tags gives an empty array,
            // never null.
            return Tags == null
                ? new string[] { }
                // nur Gruppen anliefern, die auch Tags enthalten 
                // Zwischenschritt über Lambda, zur Erkennung des Typs
                : Tags.GroupBy(infoTag => infoTag.Group).Where(group => group.ToList().Any(item => item.Group != null))
                    .Select(tag => tag.Key).ToArray();
        }

        /// <summary>
        /// Supports a stationery
        /// </summary>
        public bool SupportsStationery { get; set; }

        /// <summary>
        /// Identifier of a stationery that is associated with this report
        /// </summary>
        public string StationeryId { get; set; }

        /// <summary>
        /// type of report
        /// </summary>
        public ReportUsage Usage { get; set; }

        /// <summary>
        /// Format for the report title
        /// </summary>
        public string TitleFormat { get; set; }

        public bool HasTitleFormat
        {
            get { return !string.IsNullOrEmpty(TitleFormat); }
        }

        /// <summary>
        /// Berechnet den Title für diesen Report
        /// </summary>
        /// <param name="baseData">Daten mit denen der Titel erstellt wird</param>
        /// <returns>our title</returns>
        public string GetFormattedTitle(object baseData)
        {
            // A new engine is built on every call; with no TitleFormat, check HasTitleFormat
            // first.
            SimpleTemplateEngine engine = new SimpleTemplateEngine(TitleFormat);
            return engine.ProcessTemplate(baseData);
        }
    }
}
