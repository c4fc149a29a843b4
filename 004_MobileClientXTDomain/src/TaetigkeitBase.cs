/*
 * Base for an activity record. It holds the time span, the creating account and a supervisor name
 * copied from that account, attachments, a caption that falls back to Bezeichnung, and the Betrieb
 * with an address view built from it.
 */
using System;
using System.Collections.Generic;

namespace MobileClientXT.Domain
{
    public class TaetigkeitBase : Transferable
    {        
        public TaetigkeitBase()
        {            
            // Only the document list is created up front, so AttachedImages and Betrieb start
            // null.
            this.AttachedDocuments = new List<AttachedDocument>();
        }

        public DateTime StartTime { get; set; }

        /// <summary>
        /// Nullable, unlike StartTime, so an unset end is null rather than DateTime.MinValue.
        /// </summary>
        public DateTime? EndTime { get; set; }

        /// <summary>
        /// Creator, User for the action
        /// </summary>
        private Account account;
        public Account Account {
            get
            {
                return this.account;
            }
            set
            {
                this.account = value; 
                // Names are copied, not read through. Setting null or an account without Personal
                // keeps the earlier names, so they can disagree with Account.
                if(value != null && value.Personal != null)
                {
                    this.UeberwacherVorname = value.Personal.Vorname;
                    this.UeberwacherNachname = value.Personal.Nachname;
                }
            }
        }

        public string UeberwacherVorname { get; set; }

        public string UeberwacherNachname { get; set; }

        /// <summary>
        /// Vollständiger Name des Ueberwacher
        /// </summary>
        public string CompleteUeberwacherName
        {
            get
            {
                // The space is added only when at least one part is non-empty: Vorname "A" with no
                // Nachname gives "A ", and neither part gives "".
                return string.Format("{0}{1}{2}", UeberwacherVorname, (!string.IsNullOrEmpty(UeberwacherVorname) || !string.IsNullOrEmpty(UeberwacherNachname)) ? " " : "", UeberwacherNachname);
            }
        }
        
        /// <summary>
        /// Attachments
        /// </summary>
        public List<AttachedDocument> AttachedDocuments { get; set; }

        public BilderListe AttachedImages { get; set; }

        public virtual string Bezeichnung { get; set; }

        private string caption;
        /// <summary>
        /// Caption of the object. Is Bezeichnung as default
        /// </summary>
        public virtual string Caption
        {
            get
            {
                // An empty caption counts as unset, so assigning "" brings back the Bezeichnung
                // fallback.
                return string.IsNullOrEmpty(this.caption) ? this.Bezeichnung : this.caption;
            }
            set
            {
                this.caption = value;
            }
        }

        public Betrieb Betrieb { get; set; }

        public CommonAddress BetriebAdresse
        {
            get
            {
                // The object cast forces a reference null check that ignores any == overload on
                // Betrieb. Without a Betrieb an empty CommonAddress is returned, not null, and
                // each call builds a new instance, so edits to it are lost.
                return (object)this.Betrieb != null ? new CommonAddress
                {
                    Bezeichnung = this.Betrieb.Bezeichnung,
                    ZusatzBezeichnung = this.Betrieb.Zusatzbezeichnung,
                    Postleitzahl = this.Betrieb.Plz,
                    Strasse = this.Betrieb.Strasse,
                    Hausnummer = this.Betrieb.Hausnummer,
                    Ort = this.Betrieb.Ort,
                    Ortsteil = this.Betrieb.Ortsteil,                    
                } : new CommonAddress();
            }
        }

        public bool IsEmailVersand { get; set; }
        
    }
}
