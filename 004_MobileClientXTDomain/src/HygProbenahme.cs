/*
 * Represents a hygiene sample that is split into partial samples and carries examination goals. It
 * builds its own e-mail settings from LmFachbereichUserSettings and falls back to the base logic
 * when those are absent. Its print copy count comes from a hygiene-specific user setting.
 */
using System;
using System.Collections.Generic;
using MobileClientXT.Domain.Catalogs;
using System.Linq;
using MobileClientXT.Domain.Settings;

namespace MobileClientXT.Domain
{
    public class HygProbenahme : ProbenahmeBase
    {

        #region Constructors

        /// <summary>
        /// Starts both lists empty, so callers can add partial samples and goals without null
        /// checks.
        /// </summary>
        public HygProbenahme()
            : base()
        {
            Teilprobenahmen = new List<HygTeilProbenahme>();
            UntersuchungsZiele = new List<UntersuchungsZieleCatalogEntry>();
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Shallow copy: the clone shares Teilprobenahmen and UntersuchungsZiele with the original.
        /// </summary>
        public HygProbenahme Clone()
        {
            return (HygProbenahme)this.MemberwiseClone();
        }

        /// <summary>
        /// Yields null when the plan position is not a HygProbenplanPosition, although the declared
        /// return type is the base class.
        /// </summary>
        public ProbenplanPositionBase GetProbenplanPosition()
        {
            return (ProbenplanPosition as HygProbenplanPosition);
        }

        public List<HygTeilProbenahme> Teilprobenahmen { get; set; }

        public AnlieferOrteCatalogEntry AnlieferOrt { get; set; }

        public String TemperaturMessung { get; set; }

        public IList<UntersuchungsZieleCatalogEntry> UntersuchungsZiele { get; set; }

        /// <summary>
        /// Casts every focus entry, so Cast throws InvalidCastException if any entry is not a
        /// HygPSchwerpunkteCatalogEntry. The result is a new list.
        /// </summary>
        public List<HygPSchwerpunkteCatalogEntry> GetSchwerpunkte()
        {
            var list = Schwerpunkte.Cast<HygPSchwerpunkteCatalogEntry>();
            return list.ToList();
        }
        #endregion Properties

        #region Publics
 
        public override List<EmailSettings> ProvideEmailSettings(UserSettings userSettings, AttachedDocument attachedDocument, bool sendDocument2AllRecipiens = false)
        {

            var emailAnschreiben = new EmailSettings();

            emailAnschreiben.Address = Betrieb == null ? null : Betrieb.Email;

            var lmSettings = userSettings.GetFachbereichUserSettings() as LmFachbereichUserSettings;

            // Without LM department settings the base letter logic runs. The send-to-all flag is
            // not passed on, so there it takes its default of false.
            if (lmSettings == null)
            {
                return base.ProvideEmailSettings(userSettings, attachedDocument); // Labormodul = default
            }

            emailAnschreiben.IsCc = lmSettings.IsHygProbenahmeEmailCC;
            // A configured custom text is sent as is. Otherwise the subject and body set below are
            // resource keys meant for localization.
            emailAnschreiben.IsLocalizable = !lmSettings.IsHygProbenahmeEmail;
            emailAnschreiben.SetFurtherRecipients(lmSettings.FurtherRecipientsHygProbenahme);

            if (lmSettings.IsHygProbenahmeAttachImagesToEmails)
            {
                emailAnschreiben.SetFurtherAttachmentInfo(Id);
            }

            if (lmSettings.IsHygProbenahmeAttachAllFilesToEmails)
            {
                emailAnschreiben.SetFurtherAttachmentInfo(Id, new [] { AttachedFileType.afGeneric } );
            }

            if (lmSettings.IsHygProbenahmeEmail)
            {
                emailAnschreiben.Subject = lmSettings.EmailSubjectHygProbenahme;
                emailAnschreiben.Body = lmSettings.EmailBodyHygProbenahme;
            }
            else
            {
                emailAnschreiben.Subject = "SendMail_Subject_HygProbenahme";
                emailAnschreiben.Body = "SendMail_Body_HygProbenahme";
            }

            // Only one letter is produced, whatever document is attached. Null means e-mail
            // sending is switched off for this sample.
            return IsEmailVersand ? new List<EmailSettings>() { emailAnschreiben } : null;

        }

        public override int GetCopyCount(UserSettings userSettings)
        {
            return userSettings.CopyCountHygProbenahme;
        }
        #endregion Publics
    }
}
