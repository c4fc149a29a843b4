/*
 * Extends the user's Fachbereich settings with two more email groups, Hyg-Probenahme and
 * Nrkp-Probenahme, shaped like the base groups. The base constructor runs first, and this
 * constructor then turns custom text off and CC on for both groups. Their attachment flags and
 * text fields keep the language defaults of false and null.
 */
namespace MobileClientXT.Domain.Settings
{
    /// <summary>
    /// Fachbereichsspezfische Einstellungen des Benutzers
    /// </summary>
    public class LmFachbereichUserSettings : FachbereichUserSettings
    {
        #region ctor

        public LmFachbereichUserSettings()
        {
            IsHygProbenahmeEmail = false;
            IsHygProbenahmeEmailCC = true;

            IsNrkpProbenahmeEmail = false;
            IsNrkpProbenahmeEmailCC = true;
        }

        #endregion

        #region Attributes

        public bool IsHygProbenahmeEmail { get; set; }
        public bool IsHygProbenahmeEmailCC { get; set; }
        /// <summary>
        /// These attachment flags are not set in the constructor and stay false until assigned.
        /// </summary>
        public bool IsHygProbenahmeAttachImagesToEmails { get; set; }
        public bool IsHygProbenahmeAttachAllFilesToEmails { get; set; }
        public string FurtherRecipientsHygProbenahme { get; set; }
        public string EmailSubjectHygProbenahme { get; set; }
        public string EmailBodyHygProbenahme { get; set; }

        public bool IsNrkpProbenahmeEmail { get; set; }
        public bool IsNrkpProbenahmeEmailCC { get; set; }
        public bool IsNrkpProbenahmeAttachImagesToEmails { get; set; }
        public bool IsNrkpProbenahmeAttachAllFilesToEmails { get; set; }
        public string FurtherRecipientsNrkpProbenahme { get; set; }
        public string EmailSubjectNrkpProbenahme { get; set; }
        public string EmailBodyNrkpProbenahme { get; set; }

        #endregion
    }
}
