/*
 * Models a person working at a business, editable and validated through IDataErrorInfo. A
 * DataErrorSupport helper requires a salutation, unless an ExternalId exists, and a non-blank
 * surname; DisableValidation turns both checks off. The catalog salutation Anrede2 also writes its
 * name into the plain Anrede text, which KompletterName uses. The edit flag cannot be cleared
 * while any error remains.
 */
using MobileClientXT.Domain.Catalogs;
using MobileClientXT.Foundation;
using NLog;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Text;

namespace MobileClientXT.Domain
{
    public class BetriebsPersonal : ExternalAssociatedDomainType, IDataErrorInfo
    {
        private readonly DataErrorSupport dataErrorSupport;

        public BetriebsPersonal() {
            // Rules are keyed by property name; the function and proof lists start empty, so
            // callers can add items without null checks.
            dataErrorSupport = new DataErrorSupport(this).AddValidationRule("Anrede2", ValidateAnrede2).AddValidationRule("Nachname", ValidateNachname);
            this.PersonalFunktionen = new List<PersonalFunktionCatalogEntry>();
            this.SachkundeNachweise = new List<SachkundeNachweisCatalogEntry>();
        }
        string IDataErrorInfo.Error {
            get { return dataErrorSupport.Error; }
        }
        string IDataErrorInfo.this[string memberName] {
            get { return dataErrorSupport[memberName]; }
        }

        public DataErrorSupport DataErrorSupport {
            get { return  dataErrorSupport; }
        }

        #region Properties
        public string Anrede { get; set; }
        public string Titel { get; set; }
        public string Vorname { get; set; }
        public string NamensVorsatz { get; set; }

        private string nachname;
        public string Nachname {
            get { return nachname; }
            set {
                // Only a real change raises the event, and only for Nachname; KompletterName is
                // refreshed separately through RaiseKompletterNameChanged.
                if (nachname != value) {
                    nachname = value;
                    RaisePropertyChanged("Nachname");
                }
            }
        }
        public string NamensZusatz { get; set; }
        public Boolean IsVerantwortlicher { get; set; }
        public Boolean IsInhaber { get; set; }
        public Boolean IsBetreiberpersonal { get; set; }

        private List<PersonalFunktionCatalogEntry> personalFunktionen;
        public List<PersonalFunktionCatalogEntry> PersonalFunktionen {
            get { return personalFunktionen; }
            set {
                // The comparison is by reference: assigning another list raises the event, but
                // adding items to the same list does not.
                if (personalFunktionen != value) {
                    personalFunktionen = value;
                    RaisePropertyChanged("PersonalFunktionen");
                }
            }
        }

        private List<SachkundeNachweisCatalogEntry> sachkundeNachweise;
        public List<SachkundeNachweisCatalogEntry> SachkundeNachweise {
            get { return sachkundeNachweise; }
            set {
                // Same reference rule as PersonalFunktionen: only assigning a different list
                // raises the event.
                if (sachkundeNachweise != value) {
                    sachkundeNachweise = value;
                    RaisePropertyChanged("SachkundeNachweise");
                }
            }
        }

        public string Telefon { get; set; }

        public String Mobil { get; set; }
        public String Telefax { get; set; }

        public String Email { get; set; }
        public string Strasse { get; set; }
        public string Hausnummer { get; set; }
        public string Plz { get; set; }
        public string Ort { get; set; }

        public DateTime? Geburtsdatum { get; set; }
        public string Geburtsort { get; set; }

        public Betrieb Betrieb { get; set; }
        private AnredenCatalogEntry anrede2;
        public AnredenCatalogEntry Anrede2 {
            get { return anrede2; }
            set {
                // Setting the entry overwrites Anrede with the entry's name, or with null when
                // cleared; setting Anrede directly leaves Anrede2 unchanged.
                anrede2 = value;
                this.Anrede = value?.Name;
                RaisePropertyChanged("Anrede2");
            }
        }

        public string KompletterName {
            
            get {
                // Joins the non-empty parts in the order salutation, title, first name, prefix,
                // surname, suffix, each followed by a space, then trims the end. For example,
                // Anrede "Herr", Titel "Dr." and Nachname "Abc" give "Herr Dr. Abc". When every
                // part is empty, the result is an empty string.
                StringBuilder kompletterName = new StringBuilder();
                if (!String.IsNullOrEmpty(this.Anrede)) kompletterName.AppendFormat("{0} ", this.Anrede);
                if (!String.IsNullOrEmpty(this.Titel)) kompletterName.AppendFormat("{0} ", this.Titel);
                if (!String.IsNullOrEmpty(this.Vorname)) kompletterName.AppendFormat("{0} ", this.Vorname);
                if (!String.IsNullOrEmpty(this.NamensVorsatz)) kompletterName.AppendFormat("{0} ", this.NamensVorsatz);
                if (!String.IsNullOrEmpty(this.Nachname)) kompletterName.AppendFormat("{0} ", this.Nachname);
                if (!String.IsNullOrEmpty(this.NamensZusatz)) kompletterName.AppendFormat("{0} ", this.NamensZusatz);
                return kompletterName.ToString().TrimEnd();
            }
        }

        public Boolean IsSealed {
            // True if the person holds any of the three roles; the class itself enforces nothing
            // based on this value.
            get { return this.IsVerantwortlicher || this.IsInhaber || this.IsBetreiberpersonal; }
        }


        private bool isEdit;
        public bool IsEdit {
            get { return isEdit; }
            set {
                if (isEdit != value) {
                    // While Error is non-empty, the flag stays true even if false is requested;
                    // Touched latches to true once edit mode has been entered.
                    isEdit = !String.IsNullOrEmpty(dataErrorSupport.Error) || value;
                    RaisePropertyChanged("IsEdit");
                    Touched = Touched || isEdit;
                }
            }
        }
        public bool Touched { get; set; }
        #endregion

        /// <summary>
        /// Lets callers refresh bindings to KompletterName after changing the name parts, because
        /// those setters do not raise it.
        /// </summary>
        public void RaiseKompletterNameChanged()
        {
            this.RaisePropertyChanged("KompletterName");
        }

        private bool disableValidation;
        /// <summary>
        /// A one-way switch, since nothing here turns validation back on. Raising both names makes
        /// bound views query again and clear the errors they show.
        /// </summary>
        public void DisableValidation()
        {
            disableValidation = true;
            RaisePropertyChanged("Anrede2");
            RaisePropertyChanged("Nachname");
        }

        #region Validation
        private string ValidateAnrede2(object objectInstance, string memberName)
        {
            // A salutation is required only for persons not yet linked to an external id.
            if (!disableValidation && this.Anrede2 == null && String.IsNullOrEmpty(ExternalId))
            {
                return "Die Anrede darf nicht leer sein.";
            }
            return "";
        }
        private string ValidateNachname(object objectInstance, string memberName)
        {
            // Unlike the salutation, the surname is required even when an ExternalId exists;
            // whitespace alone counts as empty.
            var trimmedNachname = Nachname != null ? Nachname.Trim() : null;
            if (!disableValidation && String.IsNullOrEmpty(trimmedNachname))
            {
                return "Der Nachname darf nicht leer sein.";
            }
            return "";
        }
        #endregion
    }
}
