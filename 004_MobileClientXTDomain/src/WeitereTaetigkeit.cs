/*
 * A further activity of the TAM department, carrying permit and construction details, staff, fees
 * and signatures. It supplies its print copy count and builds its e-mail settings from the
 * department user settings. The recipient comes from the company, or from the authority when no
 * company is set. E-mail sending is on by default.
 */
using System;
using System.Collections.Generic;
using NLog;
using MobileClientXT.Domain.Catalogs;
using MobileClientXT.Domain.Reports;
using MobileClientXT.Domain.Settings;

namespace MobileClientXT.Domain
{
    #region TAM Tabakwaren

    public class WeitereTaetigkeit : TaetigkeitBase, ITypeSpecificPrintSettingsProvider, IAttachedDocumentEmailSettingsProvider
    {
        /// <summary>
        /// Only the signature list and report properties are created here. Merkblaetter and the two
        /// personnel lists stay null until assigned.
        /// </summary>
        public WeitereTaetigkeit()
        {
            GivenSignature = new List<Unterschrift>();
            ReportProperties = new Dictionary<string, List<ReportInfoTag>>();
            IsEmailVersand = true;
        }

        public String Beschreibung { get; set; }
        public Betriebsart Betriebsart { get; set; }
        public String Aktenzeichen { get; set; }
        public Boolean IsGebuehrenRelevant { get; set; }
        public Boolean IsGebuehrBezahlt { get; set; }
        public Double? Gebuehr { get; set; }
        public List<MerkblaetterCatalogEntry> Merkblaetter { get; set; }
        public WeitereTaetigkeitsArtenCatalogEntry WeitereTaetigkeitArt { get; set; }
        public String BetriebsPersonal { get; set; }
        public String BegleitPersonal { get; set; }
        
        public List<BehoerdenPersonalCatalogEntry> BehoerdenPersonalList { get; set; }
        public List<BetriebsPersonal> BetriebsPersonalList { get; set; }

        public BetriebsPersonal Verantwortlicher { get; set; }
        public BetriebsPersonal Anwesender { get; set; }

        public String BauVorhaben { get; set; }

        public String BemerkungBauVorhaben { get; set; }

        public String BauHerr { get; set; }

        public String BemerkungBauHerr { get; set; }

        public String BauOrt { get; set; }

        public String BemerkungBauOrt { get; set; }

        public String AktenzeichenBauAmt { get; set; }

        public String BemerkungAktenzeichenBauAmt { get; set; }

        public Dictionary<string, List<ReportInfoTag>> ReportProperties { get; set; }

        public Boolean IsSignatureProvided { get; set; }
        public List<Unterschrift> GivenSignature { get; set; }

        /// <summary>
        /// Always one copy; the user settings are not consulted.
        /// </summary>
        public Int32 GetCopyCount(UserSettings userSettings)
        {
            return 1;
        }

        private static readonly Logger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// The attachment document and sendDocument2AllRecipiens are not used. The result is a list
        /// with one entry, or null when sending is not allowed.
        /// </summary>
        public List<EmailSettings> ProvideEmailSettings(UserSettings userSettings, AttachedDocument attatchedDocument, bool sendDocument2AllRecipiens = false)
        {
            // With a Betrieb the company e-mail is used, otherwise the authority e-mail of the
            // account. IsLocalizable is the inverse of IsWeitereTaetigkeitEmail, so the built-in
            // subject and body keys below are flagged as localizable.
            var emailSettings = new EmailSettings()
            {
                Address = (Betrieb != null ) ? Betrieb.Email : userSettings.GetFachbereichUserSettings().Account.Behoerde.Email,
                IsCc = userSettings.GetFachbereichUserSettings().IsWeitereTaetigkeitEmailCC,
                IsLocalizable = !userSettings.GetFachbereichUserSettings().IsWeitereTaetigkeitEmail
            };

            emailSettings.SetFurtherRecipients(userSettings.GetFachbereichUserSettings().FurtherRecipientsWeitereTaetigkeit);

            // Both attachment options can apply. The first passes null file types, the second
            // restricts to afGeneric, and each is set on the same settings object.
            if (userSettings.GetFachbereichUserSettings().IsWeitereTaetigkeitAttachImagesToEmails)
                emailSettings.SetFurtherAttachmentInfo(Id, null, true);

            if (userSettings.GetFachbereichUserSettings().IsWeitereTaetigkeitAttachAllFilesToEmails)
                emailSettings.SetFurtherAttachmentInfo(Id, new [] { AttachedFileType.afGeneric }, true);

            // Configured subject and body are used only when the custom e-mail flag is on.
            // Otherwise fixed resource keys are set.
            if (userSettings.GetFachbereichUserSettings().IsWeitereTaetigkeitEmail)
            {
                emailSettings.Subject = userSettings.GetFachbereichUserSettings().EmailSubjectWeitereTaetigkeit;
                emailSettings.Body = userSettings.GetFachbereichUserSettings().EmailBodyWeitereTaetigkeit;
            }
            else
            {
                emailSettings.Subject = "SendMail_Subject_WeitereTaetigkeit";
                emailSettings.Body = "SendMail_Body_WeitereTaetigkeit";
            }

            // The settings above are still built in full before this check; only the return value
            // depends on it.
            if (!IsEmailVersand)
            {
                logger.Info("Emailversand ist nicht genehmigt (Taetigkeit: {0})", Bezeichnung);
            }

            // Returns null rather than an empty list, so callers must check for null.
            return (IsEmailVersand)
                    ? new List<EmailSettings> { emailSettings }
                    : null;
        }
    }
    #endregion
}
