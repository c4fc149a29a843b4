/*
 * Carries the data shared by all sample types: plant and responsible person, plan position,
 * shipping, lab and numbering data, plus an extendable property container. Several getters prefer
 * a linked object, such as a catalog entry or personnel record, over a stored text. The start time
 * can be edited as separate date and time parts, and each part keeps the other half. The e-mail
 * provider builds up to two letters: one to the plant and one to the manufacturer found among the
 * supply sources. Subclasses override the provider and the print copy count for each sample type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MobileClientXT.Domain.Catalogs;
using MobileClientXT.Domain.Rechtsnormen;
using MobileClientXT.Domain.Settings;
using MobileClientXT.Foundation.PropterySerialization;
using NLog;

namespace MobileClientXT.Domain
{
    public class ProbenahmeBase : TaetigkeitBase, IExtendedPropertiesProvider, IAttachedDocumentEmailSettingsProvider , ITypeSpecificPrintSettingsProvider
    {
        #region Constructors

        /// <summary>
        /// A new sample is open, starts now and may be e-mailed. Its lists for supply sources,
        /// focus entries and form attachments start empty, so none of them is null at first.
        /// </summary>
        public ProbenahmeBase()
        {
            extendedPropertiesContainer = new SerializedPropertyContainer();
            State = MutableState.OPEN;
            // Local clock time including milliseconds. The date and time setters below rebuild the
            // value without milliseconds.
            StartTime = DateTime.Now;
            BezugsQuellen = new List<BezugsQuelle>();
            Schwerpunkte = new List<PSchwerpunkteCatalogEntry>();
            FormAttachedDocuments = new List<String>();
            // ProvideEmailSettings returns null while this is false.
            IsEmailVersand = true;
        }


        #endregion Constructors

        #region Properties
        public VorgangCatalogEntry Vorgang { get; set; }

        /// <summary>
        /// Die Eigenschaft StartTime ist jetzt aus der Basisklasse von Taetigkeit,
        /// und wird in MC genutzt.
        /// </summary>
        [Obsolete("Property StartTime benutzen")]
        public DateTime EntnahmeDatum
        {
            get { return StartTime; }
            set { StartTime = value; }
        }

        /// <summary>
        /// Die Eigenschaft EndTime ist jetzt aus der Basisklasse von Taetigkeit,
        /// und wird in MC genutzt.
        /// </summary>
        [Obsolete("Property EndTime benutzen")]
        public DateTime? EndeDatum
        {
            get { return EndTime; }
            set { EndTime = value; }
        }

        public Betriebsart BetriebsArt { get; set; }

        /// <summary>
        /// Fallback text, used only when BetriebsArt is missing or has an empty name.
        /// </summary>
        string betriebsartBezeichnung;
        
        public string BetriebsartBezeichnung
        {
            get
            {
                if (BetriebsArt != null && !String.IsNullOrEmpty(BetriebsArt.Name) )
                {
                    return BetriebsArt.Name; // Katalog hat Vorrang
                }
                else
                {
                    return betriebsartBezeichnung;
                }
            }
            set { betriebsartBezeichnung = value; }
        }

        public BetriebsPersonal Verantwortlicher { get; set; }

        String verantwortlicherVorname;

        /// <summary>
        /// The stored names are returned only while no Verantwortlicher is linked. Once one is set,
        /// its own names are shown even if they are null, and values set here stay hidden.
        /// </summary>
        public String VerantwortlicherVorname
        {
            get
            {
                if (Verantwortlicher != null)
                {
                    return Verantwortlicher.Vorname;
                }
                else
                {
                    return verantwortlicherVorname;
                }
            }
            set { verantwortlicherVorname = value; }
        }

        String verantwortlicherNachname;

        public String VerantwortlicherNachname
        {
            get
            {
                if (Verantwortlicher != null)
                {
                    return Verantwortlicher.Nachname;
                }
                else
                {
                    return verantwortlicherNachname;
                }
            }
            set { verantwortlicherNachname = value; }
        }

        public List<PSchwerpunkteCatalogEntry> Schwerpunkte { get; set; }

        public DateTime? VersandDatum { get; set; }
        public Double? VersandTemperatur { get; set; }

        public VersandartenCatalogEntry VersandArt { get; set; }
        public String LoggerNummer { get; set; }

        public LagerCatalogEntry AufbewahrungBisVersand { get; set; }

        public UntersuchungsAemterCatalogEntry Labor { get; set; }

        public AnlieferOrteCatalogEntry LaborSachgebiet { get; set; }

        ProbenplanPositionBase probenplanPosition;
        public ProbenplanPositionBase ProbenplanPosition
        {
            get
            {
                return probenplanPosition;
            }
            // Besides storing the position, this copies its Bezeichnung into ProbenplanBezeichnung
            // when the name is non-empty. Setting null, or a position without a name, keeps the
            // previous ProbenplanBezeichnung, so the two can differ.
            set
            {
                probenplanPosition = value;

                if (probenplanPosition != null)
                {
                    if (!string.IsNullOrEmpty(probenplanPosition.Bezeichnung))
                    {
                        ProbenplanBezeichnung = probenplanPosition.Bezeichnung;
                    }
                }
            }
        }

        public string ProbenplanBezeichnung { get; set; }

        /// <summary>
        /// Write-only: the bytes are handed to the container's Data. There is no getter, so reading
        /// goes through ExtendedPropertiesContainer.
        /// </summary>
        public byte[] ExtendedPropertiesContainerData
        {
            set
            {
                extendedPropertiesContainer.Data = value;
            }
        }

        /// <summary>
        /// Created once in the constructor and never replaced, so references to it stay valid for
        /// the life of the sample.
        /// </summary>
        readonly SerializedPropertyContainer extendedPropertiesContainer;

        public SerializedPropertyContainer ExtendedPropertiesContainer
        {
            get
            {
                return extendedPropertiesContainer;
            }
        }

        public IList<BezugsQuelle> BezugsQuellen { get; set; }


        /// <summary>
        /// Probenahme Nummer und LaborNummer wurden hier aus dem TemplateDocument verschoben
        /// Nummer  ist die Probenahmenummer
        /// </summary>
        public String Nummer { get; set; }
        public string NachprobeZuNummer { get; set; }

        public String LaborNummer { get; set; }

        public ProbenartenCatalogEntry Probenart { get; set; }

        public String Bemerkung { get; set; }

        public String Beanstandungen { get; set; }

        public String StandAusgang { get; set; }

        // Zur Abwaertskompatizilitaet vorerst noch definiert
        [Obsolete("Property Betrieb benutzen")]
        public Betrieb EntnahmeBetrieb
        {
            get { return Betrieb; }
            set { Betrieb = value; }
        }

        // Zur Abwaertskompatizilitaet vorerst noch definiert
        [Obsolete("Property BetriebAddresse benutzen")]
        public CommonAddress EntnahmeBetriebAddresse
        {
            // Unlike EntnahmeBetrieb, this alias has no setter.
            get { return BetriebAdresse; }
        }

        /// <summary>
        /// Neue Properties, welche als Binding im UI verwendet werden. 
        /// Bei Selektion wird die gesamte Probenahme verändert und nicht nur die Property (IPageController&lt;ProbenahmeBase&gt;, welche im UI eine entsprechend Änderung auslöst.
        /// </summary>
        public DateTime TimeOfStartTime
        {
            get
            {
                return StartTime;
            }
            set
            { 
                // Keeps the date of StartTime and takes hour, minute and second from value. For
                // example, a start at 08:00 set to 14:30:15 becomes 14:30:15 on the same day.
                // Milliseconds are lost, and the new value has an unspecified DateTimeKind.
                StartTime = new DateTime(StartTime.Year, StartTime.Month, StartTime.Day, value.Hour, value.Minute, value.Second); 
            }
        }

        /// <summary>
        /// Punkt 4.16. im Probenblatt
        /// </summary>
        public DateTime DateOfStartTime
        {
            get
            {
                return StartTime;
            }
            set
            {
                // Mirror of the time setter: takes year, month and day from value and keeps the
                // current time of day to the second.
                StartTime = new DateTime(value.Year, value.Month, value.Day, StartTime.Hour, StartTime.Minute, StartTime.Second);
            }
        }


        public bool IsHerstellerInformiert { get; set; }

        public override string Caption
        {
            get
            {
                // {0:d} formats the start as a short date in the current culture. Without a sample
                // type, the fixed word Probenahme is used.
                return Probenart == null 
                    ? string.Format("Probenahme am {0:d}", StartTime) 
                    : string.Format("{0} am {1:d}", Probenart.Name, StartTime);
            }
        }

        public bool IsSignatureProvided { get; set; }

        // ----------------------------------------------------------------
        // -------- Interface IAttachedDocumentEmailSettingsProvider---------
        // ----------------------------------------------------------------
        public virtual List<EmailSettings> ProvideEmailSettings(UserSettings userSettings, AttachedDocument attachedDocument, bool sendDocument2AllRecipients = false)
        {
            // Collects at most two letters: one to the plant and one to the manufacturer.
            var emailSettings = new List<EmailSettings>();

            // Without an attached document the class counts as unknown. That case gets the plant
            // letter, and gets the manufacturer letter only when the send-to-all flag is set.
            var documentClass = attachedDocument != null ? attachedDocument.Class : AttachedDocumentClass.adcUnknown;

            // Every document except the manufacturer letter goes to the plant.
            if (documentClass != AttachedDocumentClass.adcHerstellerAnschreiben)
            {
                var erstAnschreiben = new EmailSettings();
                // The address stays null when no plant is linked, but the letter is still added.
                erstAnschreiben.Address = Betrieb == null ? null : Betrieb.Email;
                erstAnschreiben.IsCc = userSettings.GetFachbereichUserSettings().IsProbenahmeEmailCC;
                // A configured custom text is sent as is. Otherwise the subject and body are
                // resource keys for localization.
                erstAnschreiben.IsLocalizable = !userSettings.GetFachbereichUserSettings().IsProbenahmeEmail;
                erstAnschreiben.SetFurtherRecipients(userSettings.GetFachbereichUserSettings().FurtherRecipientsProbenahme);


                if (userSettings.GetFachbereichUserSettings().IsProbenahmeAttachImagesToEmails)
                {
                    erstAnschreiben.SetFurtherAttachmentInfo(Id);
                }


                // Both attachment switches can apply together; images are registered first, then
                // generic files.
                if (userSettings.GetFachbereichUserSettings().IsProbenahmeAttachAllFilesToEmails)
                {
                    erstAnschreiben.SetFurtherAttachmentInfo(Id, new AttachedFileType[] { AttachedFileType.afGeneric });
                }

                if (userSettings.GetFachbereichUserSettings().IsProbenahmeEmail)
                {
                    erstAnschreiben.Subject = userSettings.GetFachbereichUserSettings().EmailSubjectProbenahme;
                    erstAnschreiben.Body = userSettings.GetFachbereichUserSettings().EmailBodyProbenahme;
                }
                else
                {
                    erstAnschreiben.Subject = "SendMail_Subject_Probenahme";
                    erstAnschreiben.Body = "SendMail_Body_Probenahme";
                }

                emailSettings.Add(erstAnschreiben);
            }



            // The manufacturer letter is built for the manufacturer document itself. It is also
            // built for any other document except the sample form when sending to all recipients.
            // For example, the sample form with the flag set still yields only the plant letter.
            if (documentClass == AttachedDocumentClass.adcHerstellerAnschreiben ||
                (sendDocument2AllRecipients && documentClass != AttachedDocumentClass.adcProbenahmeForm))
            {
                var anschreibenHersteller = new EmailSettings("emailAdressatHersteller");

                // Nothing is added for the manufacturer when BezugsQuellen is null, even for the
                // manufacturer document. In that case the returned list is empty.
                if (BezugsQuellen != null)
                {

                    // Only the first supply source with the code Hersteller is used. If it has no
                    // source or no e-mail, the letter is still added without an address set here.
                    var bq = BezugsQuellen.FirstOrDefault(bq1 => bq1.BezugsQuellenArt.Code.Equals("Hersteller"));

                    if (bq != null && bq.Quelle != null)
                    {
                        if (!string.IsNullOrEmpty(bq.Quelle.Email))
                        {
                            anschreibenHersteller.Address = bq.Quelle.Email;
                        }
                    }

                    // These manufacturer settings are applied whether or not an address was found.
                    anschreibenHersteller.IsCc = userSettings.GetFachbereichUserSettings().IsHerstellerEmailCC;
                    anschreibenHersteller.IsLocalizable = !userSettings.GetFachbereichUserSettings().IsHerstellerEmail;
                    anschreibenHersteller.SetFurtherRecipients(userSettings.GetFachbereichUserSettings().FurtherRecipientsHersteller);
                    if (userSettings.GetFachbereichUserSettings().IsHerstellerAttachImagesToEmails)
                    {
                        anschreibenHersteller.SetFurtherAttachmentInfo(Id);
                    }
            

                    if (userSettings.GetFachbereichUserSettings().IsHerstellerAttachAllFilesToEmails)
                    {
                        anschreibenHersteller.SetFurtherAttachmentInfo(Id, new [] { AttachedFileType.afGeneric } );
                    }
                    
                    if (userSettings.GetFachbereichUserSettings().IsHerstellerEmail)
                    {
                        anschreibenHersteller.Subject = userSettings.GetFachbereichUserSettings().EmailSubjectHersteller;
                        anschreibenHersteller.Body = userSettings.GetFachbereichUserSettings().EmailBodyHersteller;
                    }
                    else
                    {
                        anschreibenHersteller.Subject = "SendMail_Subject_Hersteller";
                        anschreibenHersteller.Body = "SendMail_Body_Hersteller";
                    }

                    emailSettings.Add(anschreibenHersteller);
                }

            }
            // The letters are built before this check, so with sending disabled all lookups still
            // run, the note is logged, and null is returned.
            if (!IsEmailVersand)
                logger.Info(String.Format("Emailversand ist nicht genehmigt (Taetigkeit: {0})", Bezeichnung)); 

            return IsEmailVersand ? emailSettings : null;
        }

        /// <summary>
        /// Overridden per sample type; the hygiene sample reads its own copy count.
        /// </summary>
        public virtual int GetCopyCount(UserSettings userSettings)
        {
            return userSettings.CopyCountProbenahme;
        }

        // ----------------------------------------------------------------
        // ---------------- Interface ITypeSpecificSettings ---------------
        // ----------------------------------------------------------------
        public List<String> FormAttachedDocuments { get; set; }
        public String SelectedExtensionsAndReports{ get; set; }

        #endregion Properties
        /// <summary>
        /// One logger shared by all samples, used only for the disabled-sending note.
        /// </summary>
        private static Logger logger = LogManager.GetCurrentClassLogger();

    }
}
