/*
 * Represents a business visit that gathers activities and widens its own start and end times to
 * cover them. StartTime and EndTime stay consistent: the end never comes before the start,
 * whichever of the two is set last. AddOrUpdateTaetigkeit replaces any existing link for the same
 * activity id, registers a new link as Added, then adjusts the visit times. ProvideEmailSettings
 * takes recipients from the activity that owns a manufacturer letter, or otherwise from the
 * department user settings, and returns null when sending mail is not allowed.
 */
using MobileClientXT.Domain.Settings;
using MobileClientXT.Foundation;
using NLog;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MobileClientXT.Domain {
    /// <summary>
    /// Objektklasse um einen Betriebsbesuch zu repräsentieren.
    /// Kapselt die StartTime vor unsachgerechter Manipulation.
    /// Drückt die EndeZeit immer auf Größer StartTime.
    /// </summary>
    public class BetriebsBesuch : Transferable, IAttachedDocumentEmailSettingsProvider {
        private static Logger logger = LogManager.GetCurrentClassLogger();

        #region Constructors
        public BetriebsBesuch() {
            TaetigkeitList = new List<BetriebsBesuchAssociatedTaetigkeit>();
            // A new visit starts at its creation time, with mail sending allowed by default.
            StartTime = DateTime.Now;
            IsEmailVersand = true;
        }
        #endregion

        #region Properties
        public Account Account { get; set; }
        public String Name { get; set; }
        public String Nummer { get; set; }
        public Betrieb Betrieb { get; set; }
        public String Remark { get; set; }
        private DateTime startTime;
        public DateTime StartTime {
            get { return startTime; }
            set {
                startTime = value;
                // Moving the start past the end drags the end along; for example, with the end at
                // 10:00, a new start of 11:00 also sets the end to 11:00.
                if (endTime.HasValue && endTime.Value < startTime) {
                    endTime = startTime;
                }
            }
        }

        private DateTime? endTime;
        public DateTime? EndTime {
            get {
                return endTime;
            }
            set {
                if (value.HasValue) {
                    // An end earlier than the start is clamped to the start, and null clears the
                    // end.
                    endTime = (value.Value > startTime) ? value.Value : startTime;
                }
                else {
                    endTime = null;
                }
            }

        }
        public Boolean IsEmailVersand { get; set; }
        public List<BetriebsBesuchAssociatedTaetigkeit> TaetigkeitList { get; set; }

        #endregion
        #region Methods

        /// <summary>
        /// Fügt eine Tätigkeit dem Betriebsbesuch hinzu
        /// </summary>
        /// <param name="taetigkeit">Tätigkeit, die dem BB hinzugefügt werden soll</param>
        /// <param name="allowMehrtaegig">Flag, ob die Tätigkeit mehrtätig/im anderen Fachbereich liegen darf oder nicht</param>
        public void AddOrUpdateTaetigkeit(TaetigkeitBase taetigkeit, Boolean allowMehrtaegig = false) {
            // Activities without an id are ignored, because links are matched by id.
            if (taetigkeit == null || String.IsNullOrEmpty(taetigkeit.Id)) {
                return;
            }

            // Only the first link with this id is removed, so the list keeps one entry per
            // activity as long as it held no duplicates before.
            var existingTaetigkeit = TaetigkeitList.FirstOrDefault(at => at.TaetigkeitId == taetigkeit.Id);

            if (existingTaetigkeit != null) {
                TaetigkeitList.Remove(existingTaetigkeit);
            }

            var betriebsBesuchAssociatedTaetigkeit = new BetriebsBesuchAssociatedTaetigkeit {
                TaetigkeitBase = taetigkeit,
                BetriebsBesuch = this,
            };
            // Gives the link a new id and marks it Added with fresh timestamps; this happens on an
            // update too, not only on a first add.
            betriebsBesuchAssociatedTaetigkeit.InitializeAndAdd();

            TaetigkeitList.Add(betriebsBesuchAssociatedTaetigkeit);

            // A start within the first second of the day is treated as having no time and never
            // moves the visit start; 00:00:00 is skipped, while 00:00:01 counts.
            if (TimeSpan.FromSeconds(1).CompareTo(taetigkeit.StartTime.TimeOfDay) <= 0) {
                // In multi-day mode the full date and time are compared, and the start can only
                // move earlier.
                if (allowMehrtaegig) {
                    if (taetigkeit.StartTime < StartTime) {
                        StartTime = taetigkeit.StartTime;
                    }
                }
                else if (taetigkeit.StartTime.TimeOfDay.CompareTo(StartTime.TimeOfDay) < 0 || TaetigkeitList.Count == 1) {
                    StartTime = CommonUtils.SetDate(StartTime, taetigkeit.StartTime).Value;
                }
            }
            if (taetigkeit.EndTime != null) {
                // In single-day mode the candidate end comes from CommonUtils.SetDate over the
                // current end and the activity end. The visit end only grows, a null end is simply
                // set, and the setter still clamps the end to the start.
                var newEndDateTimeToCompare = allowMehrtaegig ? taetigkeit.EndTime : CommonUtils.SetDate(EndTime, taetigkeit.EndTime);
                if (EndTime != null) {
                    if (newEndDateTimeToCompare > EndTime) {
                        EndTime = newEndDateTimeToCompare;
                    }
                }
                else {
                    EndTime = newEndDateTimeToCompare;
                }
            }
            else {
                // Activity without an end: if it starts after the visit end, the end is extended
                // to the activity's start.
                var newStartDateTimeToCompare = allowMehrtaegig ? (DateTime?)taetigkeit.StartTime : CommonUtils.SetDate(StartTime, taetigkeit.StartTime);
                // If the visit has no end yet, an open-ended activity leaves it null.
                if (EndTime != null) {
                    if (newStartDateTimeToCompare.Value > EndTime.Value) {
                        EndTime = newStartDateTimeToCompare;
                    }
                }
            }
        }

        /// <summary>
        /// Provide Email-Settings-Collection to send a BetriebsBesuch with all of its AttachedDocuments as the attachement
        /// </summary>
        /// <param name="userSettings">Settings object of the current user</param>
        /// <param name="attachedDocument">AttachedDocument, that can individually change the collection (e.g. send mail to Hersteller</param>
        /// <param name="sendDocument2AllRecipiens">[OBSOLETE] Signal to send this document to all recipients, that are provided for the document class</param>
        /// <returns>Single Email-Settings-Object</returns>
        public List<EmailSettings> ProvideEmailSettings(UserSettings userSettings, AttachedDocument attachedDocument, Boolean sendDocument2AllRecipiens = false) {
            List<EmailSettings> emailSettings;

            // Only a manufacturer letter is routed to an activity: the first linked activity whose
            // attachments contain this document supplies the recipients. Any other document class
            // uses the visit's own settings.
            var taetigkeitBase = attachedDocument.Class == AttachedDocumentClass.adcHerstellerAnschreiben ?
                TaetigkeitList.Where(t => t.TaetigkeitBase != null && t.TaetigkeitBase.AttachedDocuments.Any(att => att.Equals(attachedDocument))).Select(bba => bba.TaetigkeitBase).FirstOrDefault()
                : null;

            if (taetigkeitBase != null) {
                var provider = taetigkeitBase as IAttachedDocumentEmailSettingsProvider;
                // An owning activity that cannot supply settings throws instead of falling back to
                // the visit's settings.
                if (provider == null) {

                    throw new NotSupportedException(
                        String.Format("The current object of type {0} does not implement the interface ''IAttachedDocumentEmailSettingsProvider", taetigkeitBase.GetType().FullName));
                }
                emailSettings = provider.ProvideEmailSettings(userSettings, attachedDocument, sendDocument2AllRecipiens: false);
            }
            else {
                emailSettings = new List<EmailSettings>();
                // The default recipient is the business email, which is null when Betrieb is null.
                // CC follows the department setting. Without custom department text, subject and
                // body are fixed key strings and the entry is marked localizable.
                var newEmailSettings = new EmailSettings {
                    Address = Betrieb?.Email,
                    IsCc = userSettings.GetFachbereichUserSettings().IsBetriebsBesuchEmailCc,
                    IsLocalizable = !userSettings.GetFachbereichUserSettings().IsBetriebsBesuchEmail,
                };
                newEmailSettings.SetFurtherRecipients(userSettings.GetFachbereichUserSettings().FurtherRecipientsBetriebsBesuch);

                if (userSettings.GetFachbereichUserSettings().IsBetriebsBesuchEmail) {
                    newEmailSettings.Subject = userSettings.GetFachbereichUserSettings().EmailSubjectBetriebsBesuch;
                    newEmailSettings.Body = userSettings.GetFachbereichUserSettings().EmailBodyBetriebsBesuch;
                }
                else {
                    newEmailSettings.Subject = "SendMail_Subject_BetriebsBesuch";
                    newEmailSettings.Body = "SendMail_Body_BetriebsBesuch";
                }

                emailSettings.Add(newEmailSettings);
            }

            // The settings are built even when sending is not allowed; the caller then gets null
            // instead of the list, and only a log entry records why.
            if (!IsEmailVersand) logger.Info("Emailversand ist nicht genehmigt");
            return IsEmailVersand ? emailSettings : null;
        }
        #endregion
    }
}
