using System;
using System.Collections.Generic;

namespace MobileClientXT.Domain
{  
    /// <summary>
    /// Business list sent by e-mail to the user's own authority address.
    /// </summary>
    public class BetriebsListe : IAttachedDocumentEmailSettingsProvider
    {
        private readonly string userEmail;
        public BetriebsListe(Account user = null)
        {
            if (user != null)
            {
                // Throws if the account's Behoerde is null; with no account the address stays
                // null.
                userEmail = user.Behoerde.Email;
            }
        }

        #region Properties
        public List<string> VisibleColumns { get; set; }
        public List<Betrieb> Betriebe { get; set; }
        public String Filter { get; set; }

        /// <summary>
        /// Provide Email-Settings-Collection to send a BetriebsListe with all of BetriebsListe-Entries as the attachement
        /// [Hint] is not used, because it has it's own logic
        /// </summary>
        /// <param name="userSettings">Settings object of the current user</param>
        /// <param name="attatchedDocument">[Hint is not used, because it has it's own logic] AttachedDocument, that can individually change the collection (e.g. send mail to Hersteller</param>
        /// <param name="sendDocument2AllRecipiens">[OBSOLETE] Signal to send this document to all recipients, that are provided for the document class</param>
        /// <returns>Single Email-Settings-Object</returns>
        public List<EmailSettings> ProvideEmailSettings(Settings.UserSettings userSettings, AttachedDocument attatchedDocument, bool sendDocument2AllRecipiens = false)
        {
            // Always one entry whose subject and body are resource keys; the current filter text
            // is passed as Zusatz.
            return new List<EmailSettings>{new EmailSettings
            {
                Address = userEmail,
                IsLocalizable = true,
                Subject = "SendMail_Subject_Betriebsliste",
                Body = "SendMail_Body_Betriebsliste",
                Zusatz = this.Filter,
            }
    };
        }
        #endregion
    }
}
