/*
 * Holds the outcome of one risk assessment: the point results of two calculation methods, the
 * chosen risk class and Betriebsart, the individual positions and an optional remark. The setters
 * of the catalog-entry properties copy names, deadline and base points into separate plain
 * properties, and those copies keep their last values when a later assignment fails the setter's
 * null checks. ProvideEmailSettings builds the mail for the assessed Betrieb from the user's
 * Fachbereich settings, and GetCopyCount supplies the print copy count.
 */
using System;
using System.Collections.Generic;
using MobileClientXT.Domain.Settings;
using NLog;
using MobileClientXT.Domain.Catalogs;

namespace MobileClientXT.Domain
{
    public class RiskAssessmentResult : RiskAssessmentBase, IAttachedDocumentEmailSettingsProvider, ITypeSpecificPrintSettingsProvider
    {
        /// <summary>
        /// Backing fields for the three properties whose setters also fill dependent Bezeichnung,
        /// deadline or points properties.
        /// </summary>
        private RisikoKlassenCatalogEntry risikoKlassenCatalogEntry;
        private RisikoKlassenCatalogEntry calcMethod2CatalogEntry;
        private Betriebsart risikoBetriebsart;

        private static Logger logger = LogManager.GetCurrentClassLogger();

        public RiskAssessmentResult()
        {
            // Starts with an empty position list, an OPEN state and a fresh DeadLine, so
            // RisikoKlassenCatalogEntryDeadLine is not null before any risk class is chosen; email
            // sending starts out allowed.
            RiskAssessmentPositions = new List<RiskAssessmentPositon>();
            State = MutableState.OPEN;
            RisikoKlassenCatalogEntryDeadLine = new DeadLine();
            IsEmailVersand = true;
        }

        #region Attributes

        public override string Bezeichnung
        {
            get
            {
                // Formats the date as two-digit day and month and a four-digit year, separated by
                // dots, after the fixed German prefix.
                return string.Format("Risikobeurteilung vom {0:dd.MM.yyyy}", Datum);
            }
        }

        /// <summary>
        /// Risikobeurteilungsart
        /// </summary>
        public RisikoBeurteilungsartenCatalogEntry RisikoBeurteilungsartenCatalogEntry { get; set; }

        /// <summary>
        /// risiko klasse
        /// </summary>   
        public RisikoKlassenCatalogEntry RisikoKlassenCatalogEntry
        {
            get
            {
                return risikoKlassenCatalogEntry;
            }
            set
            {
                risikoKlassenCatalogEntry = value;

                // Name and deadline are copied only when the entry and its DeadLine are both set.
                // Assigning null, or an entry without a deadline, leaves the earlier Bezeichnung
                // and deadline in place, and the name is not copied either.
                if (risikoKlassenCatalogEntry != null && risikoKlassenCatalogEntry.DeadLine != null)
                {
                    RisikoKlassenCatalogEntryBezeichnung = risikoKlassenCatalogEntry.Name;
                    RisikoKlassenCatalogEntryDeadLine = risikoKlassenCatalogEntry.DeadLine;
                }
            }
        }

        public string RisikoKlassenCatalogEntryBezeichnung { get; set; }


        /// <summary>
        /// deadline
        /// </summary>
        public DeadLine RisikoKlassenCatalogEntryDeadLine { get; set; }


        /// <summary>
        /// Punktergebnis
        /// </summary>
        public double PointResult { get; set; }


        /// <summary>
        /// Punkteergebnis nach der alternativen Berechnungsmethode
        /// </summary>
        public double PointResultOfMethod2 { get; set; }

        /// <summary>
        /// Beschreibung des Ergebnisses der alternativen Berechnungsmethode
        /// </summary>
        public string ResultDescriptionOfMethod2 { get; set; }

        /// <summary>
        /// Risikoklasse des Punktergebnisse nach der alternativen Berechnungsmethode
        /// </summary>
        public RisikoKlassenCatalogEntry CalcMethod2CatalogEntry
        {
            get
            {
                return calcMethod2CatalogEntry;
            }
            set
            {
                calcMethod2CatalogEntry = value;

                // Unlike the other two setters, this one also clears its copy: null gives an empty
                // description.
                ResultDescriptionOfMethod2 = calcMethod2CatalogEntry != null ? calcMethod2CatalogEntry.Name : "";
            }
        }

        /// <summary>
        /// Ausgewählte Betriebsart
        /// </summary>
        public Betriebsart RisikoBetriebsart
        {
            get
            {
                return risikoBetriebsart;
            }
            set
            {
                risikoBetriebsart = value;

                // Needs the Betriebsart, its Id and its catalog entry to be set; otherwise the
                // previously copied Bezeichnung and Punkte stay unchanged.
                if (value != null && value.Id != null && value.BetriebsartenCatalogEntry != null)
                {
                    RisikoBetriebsartBezeichnung = value.BetriebsartenCatalogEntry.Name;
                    RisikoBetriebsartPunkte = value.RisikoBasisPunkte;
                }
            }
        }

        /// <summary>
        /// Bezeichnung 
        /// </summary>
        public string RisikoBetriebsartBezeichnung { get; set; }


        /// <summary>
        /// basis punkte
        /// </summary>
        public double RisikoBetriebsartPunkte { get; set; }


        /// <summary>
        /// Datum der Risikobeurteilung
        /// </summary>
        public DateTime Datum { get; set; }

        public List<RiskAssessmentPositon> RiskAssessmentPositions { get; set; }

        public KontrolleBase Kontrolle { get; set; }

        /// <summary>
        /// Bemerkung
        /// </summary>
        public string RiskRemark { get; set; }

        public bool IsRemarkIncluded
        {
            // Both a null remark and an empty remark count as not included.
            get { return !string.IsNullOrEmpty(RiskRemark); }
        }

        #endregion

        /// <summary>
        /// Builds one EmailSettings addressed to the Betrieb's email, or to null when there is no
        /// Betrieb. userSettings must not be null, because its Fachbereich settings are read for
        /// every field. IsLocalizable is the inverse of the custom-text flag, which matches the
        /// fixed key strings chosen below when no custom text is used.
        /// </summary>
        public List<EmailSettings> ProvideEmailSettings(UserSettings userSettings, AttachedDocument attatchedDocument, bool sendDocument2AllRecipiens = false)
        {
            var emailSettings = new EmailSettings()
            {
                Address = Betrieb != null ? Betrieb.Email : null,
                IsCc = userSettings.GetFachbereichUserSettings().IsRisikobeurteilungEmailCC,
                IsLocalizable = !userSettings.GetFachbereichUserSettings().IsRisikobeurteilungEmail
            };

            emailSettings.SetFurtherRecipients(userSettings.GetFachbereichUserSettings().FurtherRecipientsRisikobeurteilung);


            // The images flag and the all-files flag are checked on their own, so when both are
            // set, SetFurtherAttachmentInfo is called twice: first without a file-type list, then
            // with afGeneric.
            if (userSettings.GetFachbereichUserSettings().IsRisikobeurteilungAttachImagesToEmails)
            {
                emailSettings.SetFurtherAttachmentInfo(this.Id, null, true);
            }

            if (userSettings.GetFachbereichUserSettings().IsRisikobeurteilungAttachAllFilesToEmails)
            {
                emailSettings.SetFurtherAttachmentInfo(this.Id, new[] { AttachedFileType.afGeneric }, true);
            }

            // Custom subject and body are used only when the user has enabled own risk-assessment
            // email text; the fixed strings are used in every other case.
            if (userSettings.GetFachbereichUserSettings().IsRisikobeurteilungEmail)
            {
                emailSettings.Subject = userSettings.GetFachbereichUserSettings().EmailSubjectRisikobeurteilung;
                emailSettings.Body = userSettings.GetFachbereichUserSettings().EmailBodyRisikobeurteilung;
            }
            else
            {
                emailSettings.Subject = "SendMail_Subject_Riskassessment";
                emailSettings.Body = "SendMail_Body_Riskassessment";
            }

            // The settings are built in full before this check. When sending is not allowed, the
            // method logs and returns null, not an empty list, so callers must handle null.
            if (!IsEmailVersand)
            {
                logger.Info("Emailversand ist nicht genehmigt (Taetigkeit: {0})", Bezeichnung);
            }

            if (IsEmailVersand)
            {
                return new List<EmailSettings>() { emailSettings };
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Returns the user's risk-assessment copy count unchanged and does not read any state of
        /// this result.
        /// </summary>
        public int GetCopyCount(UserSettings userSettings)
        {
            return userSettings.CopyCountRisikobeurteilung;
        }
    }
}
