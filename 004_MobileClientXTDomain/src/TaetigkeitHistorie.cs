/*
 * Records an earlier activity for history lists: its type, name, plant data, info text and
 * attached documents. Four properties store their value through SetProperty with their own name,
 * while the rest are plain auto-properties. As an e-mail settings provider it yields one empty
 * EmailSettings, or null when sending is off.
 */
using System;
using System.Collections.Generic;
using MobileClientXT.Domain.Settings;
using NLog;

namespace MobileClientXT.Domain
{
    public class TaetigkeitHistorie : DomainType, IAttachedDocumentEmailSettingsProvider
    {
        #region Objects

        private static Logger logger = LogManager.GetCurrentClassLogger();

        #endregion Objects

        #region Constructors

        /// <summary>
        /// Only AttachedDocuments is created here. IsEmailVersand keeps the bool default false, so
        /// a new entry returns null from ProvideEmailSettings until it is set to true.
        /// </summary>
        public TaetigkeitHistorie()
        {
            AttachedDocuments = new List<AttachedDocument>();
        }

        #endregion Constructors

        #region Properties

        TaetigkeitType historieTaetigkeitType;
   
        public TaetigkeitType HistorieTaetigkeitType
        {
            get { return historieTaetigkeitType; }

            set
            {
                // The property name is passed as a string literal, so renaming the property means
                // renaming this argument too.
                SetProperty(ref historieTaetigkeitType, value, "HistorieTaetigkeitType");
            }
        }

        String bezeichnung;
        
        public String Bezeichnung
        {
            get { return bezeichnung; }

            set
            {
                SetProperty(ref bezeichnung, value, "Bezeichnung");
            }
        }

        public List<AttachedDocument> AttachedDocuments { get; set; }

        string betriebBezeichnung;
        
        public string BetriebBezeichnung
        {
            get { return betriebBezeichnung; }

            set
            {
                SetProperty(ref betriebBezeichnung, value, "BetriebBezeichnung");
            }
        }

        String info;
 
        public String Info
        {
            get { return info; }

            set
            {
                SetProperty(ref info, value, "Info");
            }
        }

        public string BetriebExternalId { get; set; }


        /// <summary>
        /// Emailversand sperren also kein Empfänger bekannt
        /// </summary>
        public bool IsEmailVersand { get; set; }
        #endregion Properties

       
        // ----------------------------------------------------------------
        // -------- Interface IAttachedDocumentEmailSettingsProvider---------
        // ----------------------------------------------------------------
        public List<EmailSettings> ProvideEmailSettings(UserSettings userSettings, AttachedDocument attachedDocument, bool sendDocument2AllRecipiens = false)
        {
            // The user settings and attached document are ignored. The single EmailSettings
            // carries no address, subject or body set here.
            if (!IsEmailVersand) 
                logger.Info(String.Format("Emailversand ist nicht genehmigt (Taetigkeit: {0})", Bezeichnung));
           return IsEmailVersand ? new List<EmailSettings> { new EmailSettings() } : null;
        }
    }
}
