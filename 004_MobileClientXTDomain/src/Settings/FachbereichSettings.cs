using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using NLog;
using static MobileClientXT.Foundation.FbGlobal;

namespace MobileClientXT.Domain.Settings
{
    /// <summary>
    /// Fachbereichsspezifische Einstellungen
    /// </summary>
    public abstract class FachbereichSettings
    {
        private static Logger logger = LogManager.GetCurrentClassLogger();

        #region Methods

        /// <summary>
        /// Ermittelt die Id des Fachbereichs
        /// </summary>
        /// <returns>Id des Fachbereichs</returns>
        public abstract string GetId();

        /// <summary>
        /// Liefert die ServerInterfaceDefinition für die Betriebe
        /// </summary>
        /// <returns>ServerInterfaceDefinition</returns>
        public abstract ServerInterfaceDefinition GetDefaultBetriebeServerExportDefintion();

        /// <summary>
        /// Liefert die ServerInterfaceDefinition für die Textbausteine
        /// </summary>
        /// <returns>ServerInterfaceDefinition</returns>
        public abstract ServerInterfaceDefinition GetDefaultTextBausteineServerExportDefintion();

        /// <summary>
        /// Liefert die ServerInterfaceDefinition für den Probenplan
        /// </summary>
        /// <returns>ServerInterfaceDefinition</returns>
        public abstract ServerInterfaceDefinition GetDefaultProbenplanServerExportDefintion();

        /// <summary>
        /// Liefert die ServerInterfaceDefinition für den Nrkp-Probenplan
        /// </summary>
        /// <returns>ServerInterfaceDefinition</returns>
        public abstract ServerInterfaceDefinition GetDefaultNrkpProbenplanServerExportDefintion();

        /// <summary>
        /// Liefert die ServerInterfaceDefinition für den Hyg-Probenplan
        /// </summary>
        /// <returns>ServerInterfaceDefinition</returns>
        public abstract ServerInterfaceDefinition GetDefaultHygProbenplanServerExportDefinition();

        /// <summary>
        /// Liefert die ServerInterfaceDefinition für die Favoriten
        /// </summary>
        /// <returns>ServerInterfaceDefinition</returns>
        public abstract ServerInterfaceDefinition GetDefaultBetriebsFavoritenServerExportDefintion();

        /// <summary>
        /// Liefert die ServerInterfaceDefinition für die Benutzerdaten
        /// </summary>
        /// <returns>ServerInterfaceDefinition</returns>
        public abstract ServerInterfaceDefinition GetDefaultBenutzerdatenServerExportDefintion();

        /// <summary>
        /// Liefert die ServerInterfaceDefinition für die Checklisten
        /// </summary>
        /// <returns>ServerInterfaceDefinition</returns>
        public abstract ServerInterfaceDefinition GetDefaultChecklistDefinitionServerExportDefintion();

        /// <summary>
        /// Liefert die ServerInterfaceDefinition für die Vademekum Dokumente
        /// </summary>
        /// <returns>ServerInterfaceDefinition</returns>
        public abstract ServerInterfaceDefinition GetDefaultVademekumDokumenteServerExportDefintion();

        /// <summary>
        /// Liefert die ServerInterfaceDefinitions für die Kataloge
        /// </summary>
        /// <returns>Liste mit ServerInterfaceDefinition</returns>
        public abstract List<ServerInterfaceDefinition> GetDefaultCatalogServerExportDefintions();

        /// <summary>
        /// Liefert die ServerInterfaceDefinitions für den Export auf den Server
        /// </summary>
        /// <returns>Liste mit ServerInterfaceDefinition</returns>
        public abstract List<ServerInterfaceDefinition> GetServerExportDefinitions();

        /// <summary>
        /// Liefert die ServerInterfaceDefinition für den Rechtsnormen-Katalog
        /// </summary>
        /// <returns>ServerInterfaceDefinition</returns>
        public abstract ServerInterfaceDefinition GetRechtsnormenDownloadDefinition();

        /// <summary>
        /// Liefert die ServerInterfaceDefinition für den Rechtsnormen-Texte-Katalog
        /// </summary>
        /// <returns>ServerInterfaceDefinition</returns>
        public abstract ServerInterfaceDefinition GetRechtsnormenTexteDownloadDefinition();

        /// <summary>
        /// Liefert die ServerInterfaceDefinition für den Rechtsnormen-Texte-Verstoss-Katalog
        /// </summary>
        /// <returns>ServerInterfaceDefinition</returns>
        public abstract ServerInterfaceDefinition GetRechtsnormenTexteVerstossDownloadDefinition();

        /// <summary>
        /// Liefert die ServerInterfaceDefinition für den Rechtsnormen-Texte-Verweis-Katalog
        /// </summary>
        /// <returns>ServerInterfaceDefinition</returns>
        public abstract ServerInterfaceDefinition GetRechtsnormenTexteVerweisDownloadDefinition();

        public abstract MobilFachbereich GetInternalFachbereich();

        /// <summary>
        /// Liefert true wenn die Hauptbetriebsart relevant ist
        /// </summary>
        /// <returns>True wenn Hauptbetriebsart relevant ist</returns>
        public abstract bool IsHauptbetriebsartRelevant();

        #endregion

        #region ctor

        /// <summary>
        /// Defaults that apply until a loaded configuration overrides them. Flags not set here
        /// start as false.
        /// </summary>
        protected FachbereichSettings()
        {
            RiskAssessmentCalculation = RiskAssessmentCalculation.Standard;
            AnzeigeOwiKennzeichen = false;
            IsVerstossZeitraumVisible = true;
            IsGesetzVisible = false;
            IsAnmerkungKontrollbericht = true;

            IsSetAllKontrollbereicheCheckedEnabled = true;
            IsChangeSaveName = false;
            IsShowUeberwacherInProbenplan = false;

            IsBetriebsBesuchMehrtaegigEnabled = false;
            IsEmailDsgvo = false;
        }

        #endregion

        #region Attributes


        /// <summary>
        /// Anzeige Owi Kennzeichen
        /// </summary>
        public bool AnzeigeOwiKennzeichen { get; set; }


        /// <summary>
        /// Gesetz anzeigen
        /// </summary>
        public bool IsGesetzVisible { get; set; }


        /// <summary>
        /// Zeitraum anzeigen
        /// </summary>
        public bool IsVerstossZeitraumVisible { get; set; }


        /// <summary>
        /// Ueberwacher im Probenplan anzeigen
        /// </summary>
        public bool IsShowUeberwacherInProbenplan { get; set; }


        /// <summary>
        /// Offene Teilproben zaehlen
        /// </summary>
        public bool IsOpenTeilprobenCount { get; set; }


        /// <summary>
        /// Lizensierte Prozessbundles
        /// </summary>
        [XmlArray("LicensedProcessBundles")]
        public LicensedProcessBundle[] LicensedProcessBundles { get; set; }


        /// <summary> 
        /// Lizensierte Betriebsdetails
        /// </summary>
        [XmlArray("LicensedBetriebsDetails")]
        public LicensedBetriebsDetail[] LicensedBetriebsDetails { get; set; }


        /// <summary>
        /// Lizensierte Betriebsfilter
        /// </summary>
        [XmlArray("LicensedBetriebsFilters")]
        public LicensedBetriebsFilter[] LicensedBetriebsFilters { get; set; }


        /// <summary>
        /// Lizensierte Reportids BetriebsListe
        /// </summary>
        [XmlArray("BetriebsListeReports")]
        [XmlArrayItem("BetriebsListeReport")]
        public string[] BetriebsListeReports { get; set; }


        /// <summary>
        /// Erweiterung Probenahme
        /// </summary>
        public string ProbenahmeForm { get; set; }


        /// <summary>
        /// Erweiterung Hyg-Probenahme
        /// </summary>
        public string HygProbenahmeForm { get; set; }

        /// <summary>
        /// Erweiterung Nrkp-Probenahme
        /// </summary>
        public string NrkpProbenahmeForm { get; set; }


        /// <summary>
        /// Lizensierte Anhänge der Probenahme
        /// </summary>
        [XmlArrayItem("ProbenahmeAttachment")]
        [XmlArray("ProbenahmeAttachments")]
        public string[] ProbenahmeAttachments { get; set; }

        /// <summary>
        /// Lizensierte Reportids Probenahme
        /// </summary>
        [XmlArray("ProbenahmeReports")]
        [XmlArrayItem("ProbenahmeReport")]
        public string[] ProbenahmeReports { get; set; }


        /// <summary>
        /// Lizensierte Reportids Kontrolle
        /// </summary>
        [XmlArray("KontrolleReports")]
        [XmlArrayItem("KontrolleReport")]
        public string[] KontrolleReports { get; set; }


        /// <summary>
        /// Lizensierte Erweiterung Kontrolle
        /// </summary>
        [XmlArrayItem("KontrolleExtension")]
        [XmlArray("KontrolleExtensions")]
        public LicensedKontrolleExtension[] KontrolleExtensions { get; set; }


        /// <summary>
        /// Lizensierte Anhänge der Kontrolle
        /// </summary>
        [XmlArrayItem("KontrolleAttachment")]
        [XmlArray("KontrolleAttachments")]
        public string[] KontrolleAttachments { get; set; }


        /// <summary>
        /// Prozessschritterweiterung
        /// </summary>
        [XmlArray("KontrolleProcessStepElements")]
        public KontrolleProcessStepElement[] KontrolleProcessStepElements { get; set; }


        /// <summary>
        /// Prozessschritterweiterung Nachbearbeitung
        /// </summary>
        [XmlArray("PostProcessSteps")]
        public PostProcessStep[] PostProcessSteps { get; set; }


        /// <summary>
        /// Lizensierte Reportids Weitere Taetigkeiten
        /// </summary>
        [XmlArray("WeitereTaetigkeitReports")]
        [XmlArrayItem("WeitereTaetigkeitReport")]
        public string[] WeitereTaetigkeitReports { get; set; }

        /// <summary>
        /// Lizensierte Reportids Risikobeurteilung
        /// </summary>
        [XmlArray("RisikobeurteilungReports")]
        [XmlArrayItem("RisikobeurteilungReport")]
        public string[] RisikobeurteilungReports { get; set; }


        /// <summary>
        /// Art der Risikoberechnung
        /// </summary>
        public RiskAssessmentCalculation RiskAssessmentCalculation { get; set; }


        /// <summary>
        /// Risikobemerkung aktiv
        /// </summary>
        public bool RiskRemarkEnabled { get; set; }


        /// <summary>
        /// Art der Kontrollbarometerberechnung
        /// </summary>
        public KontrollBarometerCalculation KontrollBarometerCalculation { get; set; }


        /// <summary>
        /// Anzeige und Pflichtfeld Anmerkung Kontrollbericht
        /// </summary>
        public bool IsAnmerkungKontrollbericht { get; set; }


        /// <summary>
        /// Maßnahmeanzeige aktiv
        /// </summary>
        public bool IsMassnahmeAnzeigeReport { get; set; }


        /// <summary>
        /// Button 'Alle' bei der Checklistenauswahl aktiv
        /// </summary>
        public bool IsSetAllKontrollbereicheCheckedEnabled { get; set; }


        /// <summary>
        /// Prozessschritt Kontrollpunkt-Assistent aktiv
        /// </summary>
        public bool IsKontrollpunktAssistentEnabled { get; set; }


        /// <summary>
        /// Änderung änderbare Name
        /// </summary>
        public bool IsChangeSaveName { get; set; }


        /// <summary>
        /// mehrtagige Betriebsbesuche erstellen aktiv
        /// </summary>
        public bool IsBetriebsBesuchMehrtaegigEnabled { get; set; }


        /// <summary>
        /// Pflichtfelder (in Display-Reihenfolge)
        /// </summary>
        [XmlArrayItem("MandatoryField")]
        [XmlArray("MandatoryFields")]
        public string[] MandatoryFields { get; set; }


        /// <summary>
        /// Kontrollbetrieb- und Kontrolleerfassung Anmerkung Kontrollbericht sync
        /// </summary>
        public bool IsKontrolleSyncAnmerkungKontrollbericht { get; set; }


        /// <summary>
        /// Email-Adresse des Betriebs wenn DSGVO im Vorgang enthalten ist
        /// </summary>
        public bool IsEmailAdresseKontrollbericht { get; set; }


        /// <summary>
        /// Erzeugung Email auch bei DSGVO
        /// </summary>
        public bool IsEmailDsgvo { get; set; }


        /// <summary>
        /// Ermittelt alle lizensierten ReportIds
        /// </summary>
        /// <returns>Liste mit lizensierten Report-ids</returns>
        public ICollection<string> GetAllLicensedReportIds()
        {
            // Concatenates the report Ids of all areas in a fixed order. Null arrays are skipped
            // and duplicates are kept.
            var result = new List<string>();

            if (this.BetriebsListeReports != null)
            {
                result.AddRange(this.BetriebsListeReports);
            }

            if (this.ProbenahmeReports != null)
            {
                result.AddRange(this.ProbenahmeReports);
            }

            if (this.KontrolleReports != null)
            {
                result.AddRange(this.KontrolleReports);
            }

            if (this.RisikobeurteilungReports != null)
            {
                result.AddRange(this.RisikobeurteilungReports);
            }

            if (this.WeitereTaetigkeitReports != null)
            {
                result.AddRange(this.WeitereTaetigkeitReports);
            }

            return result;
        }


        /// <summary>
        /// Ermittelt alle lizensierten Erweiterungen
        /// </summary>
        /// <returns>Liste mit lizensierten Erweiterungen (ExtensionIds)</returns>
        public ICollection<string> GetAllLicensedExtensionIds()
        {
            var result = new List<string>();

            // An empty form name counts as not licensed and is left out.
            if (!string.IsNullOrEmpty(this.ProbenahmeForm))
            {
                result.Add(this.ProbenahmeForm);
            }

            if (!string.IsNullOrEmpty(this.HygProbenahmeForm))
            {
                result.Add(this.HygProbenahmeForm);
            }

            if (!string.IsNullOrEmpty(this.NrkpProbenahmeForm))
            {
                result.Add(this.NrkpProbenahmeForm);
            }

            if (this.ProbenahmeAttachments != null)
            {
                result.AddRange(this.ProbenahmeAttachments);
            }

            if (this.KontrolleAttachments != null)
            {
                result.AddRange(this.KontrolleAttachments);
            }

            return result;
        }

        /// <summary>
        /// Null or empty names are never mandatory. The match is exact and case-sensitive.
        /// </summary>
        public bool GetIsMandatoryField(string name)
        {
            if (string.IsNullOrEmpty(name) || MandatoryFields == null)
            {
                return false;
            }

            return MandatoryFields.Contains(name);
        }

        /// <summary>
        /// Log-Meldungen zum Fachbereich / In den Fachbereichs relevante global relevante Einstellungen  
        /// </summary>
        public void PrintFachbereichInfo(LicenseSettings ls)
        {
            // Writes the interface list of this department to the log as a table of Id and
            // version.
            logger.Info("Fachbereich: '" + GetInternalFachbereich() + "' Serverinterfaces");
            string fachbereichInfo = "";

            try
            {
                // Serverinterfaces des Fachbereichs
                fachbereichInfo += this.GetServerExportDefinitions().Aggregate(fachbereichInfo, (current, sid) => current + string.Format("\n{0}\t{1}", sid.InterfaceIdentifier, sid.Version));

                // Lizensierte Datenakzeptanz
                if (ls != null)
                {
                    var generalInterfaceDef = ls.GetDefaultGeneralSettingsServerExportDefintion();
                    // The header is put in front after the rows are built. The general settings
                    // interface is added last when license settings are given.
                    fachbereichInfo = "\nId\tVersion" + fachbereichInfo + string.Format("\n{0}\t{1}", generalInterfaceDef.InterfaceIdentifier, generalInterfaceDef.Version);
                }
                else
                {
                    fachbereichInfo = "\nId\tVersion" + fachbereichInfo;
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                // Logged even when building the text failed, in which case it may be partial or
                // empty.
                logger.Info(fachbereichInfo);
            }
        }

        #endregion
    }
}
