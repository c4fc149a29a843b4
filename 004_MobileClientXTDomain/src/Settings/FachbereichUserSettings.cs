/*
 * Per-user email preferences for each Fachbereich activity, grouped as Kontrolle, Probenahme,
 * Hersteller, Risikobeurteilung, Betriebsbesuch and Weitere Tätigkeiten, plus some Kontrolle
 * preselections. Most groups have the same shape: a flag for custom email text, a CC flag,
 * attachment flags, further recipients, subject and body. The protected constructor sets defaults
 * that subclasses build on. RiskAssessmentResult.ProvideEmailSettings reads the Risikobeurteilung
 * group.
 */
namespace MobileClientXT.Domain.Settings
{
    /// <summary>
    /// Fachbereichsspezfische Einstellungen des Benutzers
    /// </summary>
    public abstract class FachbereichUserSettings
    {
        #region ctor

        /// <summary>
        /// Defaults are: custom email text off, CC on in every group except Hersteller, and all
        /// attachment flags off.
        /// </summary>
        protected FachbereichUserSettings()
        {
            IsKontrolleEmail = false;
            IsKontrolleEmailCC = true;
            IsKontrolleAttachImagesToEmails = false;
            IsKontrolleAttachAllFilesToEmails = false;

            IsProbenahmeEmail = false;
            IsProbenahmeEmailCC = true;
            IsProbenahmeAttachImagesToEmails = false;
            IsProbenahmeAttachAllFilesToEmails = false;

            IsHerstellerEmail = false;
            // Hersteller is the only group whose CC defaults to false.
            IsHerstellerEmailCC = false;
            IsHerstellerAttachImagesToEmails = false;
            IsHerstellerAttachAllFilesToEmails = false;
            IsHerstellerAttachProbenahmeToEmails = false;

            IsRisikobeurteilungEmail = false;
            IsRisikobeurteilungEmailCC = true;
            IsRisikobeurteilungAttachImagesToEmails = false;
            IsRisikobeurteilungAttachAllFilesToEmails = false;

            IsBetriebsBesuchEmail = false;
            IsBetriebsBesuchEmailCc = true;

            IsWeitereTaetigkeitEmail = false;
            IsWeitereTaetigkeitEmailCC = true;
            IsWeitereTaetigkeitAttachImagesToEmails = false;
            IsWeitereTaetigkeitAttachAllFilesToEmails = false;

            // Creates Account so it is not null after construction unless it is later replaced.
            Account = new Account();
        }

        #endregion

        #region Attributes

        // Kontolleinstellungen
        public Account Account { get; set; }
        /// <summary>
        /// These Kontrolle settings are not set in the constructor, so they start as null or false.
        /// </summary>
        public string PreselectKontrollartCode { get; set; }
        public string AktenzeichenMask { get; set; }
        public bool IsKontrolleEmail { get; set; }
        public bool IsKontrolleEmailCC { get; set; }
        public bool IsKontrolleAttachImagesToEmails { get; set; }
        public bool IsKontrolleAttachAllFilesToEmails { get; set; }
        /// <summary>
        /// The free-text recipient fields are stored as raw strings, and no format is checked here.
        /// </summary>
        public string FurtherRecipientsKontrolle { get; set; }
        public string EmailSubjectKontrolle { get; set; }
        public string EmailBodyKontrolle { get; set; }
        public bool IsStoreReportSettings { get; set; }
        public bool AlternativeVerstossErfassung { get; set; }

        // Probenahmeinstellungen
        public bool IsProbenahmeEmail { get; set; }
        public bool IsProbenahmeEmailCC { get; set; }
        public bool IsProbenahmeAttachImagesToEmails { get; set; }
        public bool IsProbenahmeAttachAllFilesToEmails { get; set; }
        public string FurtherRecipientsProbenahme { get; set; }
        public string EmailSubjectProbenahme { get; set; }
        public string EmailBodyProbenahme { get; set; }

        // Herstellereinstellungen
        public bool IsHerstellerEmail { get; set; }
        public bool IsHerstellerEmailCC { get; set; }
        public bool IsHerstellerAttachImagesToEmails { get; set; }
        public bool IsHerstellerAttachAllFilesToEmails { get; set; }
        /// <summary>
        /// Only the Hersteller group has this extra flag for attaching the Probenahme.
        /// </summary>
        public bool IsHerstellerAttachProbenahmeToEmails { get; set; }
        public string FurtherRecipientsHersteller { get; set; }
        public string EmailSubjectHersteller { get; set; }
        public string EmailBodyHersteller { get; set; }

        // Risikobeurteilungseinstellungen
        public bool IsRisikobeurteilungEmail { get; set; }
        /// <summary>
        /// Read as EmailSettings.IsCc for risk-assessment mails.
        /// </summary>
        public bool IsRisikobeurteilungEmailCC { get; set; }
        public bool IsRisikobeurteilungAttachImagesToEmails { get; set; }
        public bool IsRisikobeurteilungAttachAllFilesToEmails { get; set; }
        /// <summary>
        /// Passed unchanged to EmailSettings.SetFurtherRecipients by
        /// RiskAssessmentResult.ProvideEmailSettings.
        /// </summary>
        public string FurtherRecipientsRisikobeurteilung { get; set; }
        /// <summary>
        /// Subject and body are used only when IsRisikobeurteilungEmail is true; otherwise fixed
        /// key strings are sent and marked localizable.
        /// </summary>
        public string EmailSubjectRisikobeurteilung { get; set; }
        public string EmailBodyRisikobeurteilung { get; set; }

        // Betriebsbesucheinstellungen
        public bool IsBetriebsBesuchEmail { get; set; }
        /// <summary>
        /// The Betriebsbesuch group has no attachment flags, unlike the other groups.
        /// </summary>
        public bool IsBetriebsBesuchEmailCc { get; set; }
        public string FurtherRecipientsBetriebsBesuch { get; set; }
        public string EmailSubjectBetriebsBesuch { get; set; }
        public string EmailBodyBetriebsBesuch { get; set; }


        // Weitere Taetigkeiten
        public bool IsWeitereTaetigkeitEmail { get; set; }
        public bool IsWeitereTaetigkeitEmailCC { get; set; }
        public bool IsWeitereTaetigkeitAttachImagesToEmails { get; set; }
        public bool IsWeitereTaetigkeitAttachAllFilesToEmails { get; set; }
        public string FurtherRecipientsWeitereTaetigkeit { get; set; }
        public string EmailSubjectWeitereTaetigkeit { get; set; }
        public string EmailBodyWeitereTaetigkeit { get; set; }

        #endregion
    }

}
