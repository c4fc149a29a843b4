/*
 * Models a department of a business that a bound UI can edit and validate through IDataErrorInfo.
 * A DataErrorSupport helper holds two rules, one for the sampling-place catalog entry and one for
 * the name. Both rules pass once validation is disabled, or when an ExternalId is set. Picking a
 * catalog entry fills in the name unless the user has typed a different one. The edit flag cannot
 * be switched off while any validation error remains.
 */
using MobileClientXT.Domain.Catalogs;
using MobileClientXT.Foundation;
using NLog;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace MobileClientXT.Domain
{
    public class BetriebsAbteilung : ExternalAssociatedDomainType, IDataErrorInfo
    {
        private readonly DataErrorSupport dataErrorSupport;
        
        public BetriebsAbteilung() {
            // The rules are keyed by property name; raising the change event right away makes a
            // bound view query the empty-entry error at once.
            dataErrorSupport = new DataErrorSupport(this).AddValidationRule("EntnahmeplatzCatalogEntry", ValidateEntnahmeplatzCatalogEntry).AddValidationRule("Name", ValidateName);
            RaisePropertyChanged("EntnahmeplatzCatalogEntry");
        }
        string IDataErrorInfo.Error {
            get { return dataErrorSupport.Error; }
        }
        string IDataErrorInfo.this[string memberName] {
            get { return dataErrorSupport[memberName]; }
        }

        public DataErrorSupport DataErrorSupport {
            get { return dataErrorSupport; }
        }

        #region Properties
        string name;
        public string Name {
            get { return name; }
            set {
                if (name != value) {
                    name = value;
                    RaisePropertyChanged("Name");
                }
            }
        }
        public Int32 Position { get; set; }

        EntnahmeplatzCatalogEntry entnahmeplatzCatalogEntry;
        public EntnahmeplatzCatalogEntry EntnahmeplatzCatalogEntry {
            get { return entnahmeplatzCatalogEntry; }
            set {
                if (value != null) {
                    // The name follows the new entry only if the name is empty or still equals the
                    // previous entry's name. For example, a name "Lager" taken from entry "Lager"
                    // becomes "Kühl" when entry "Kühl" is picked, but a hand-typed "Lager Nord" is
                    // kept. Because && binds tighter than ||, a non-empty name with no previous
                    // entry is also kept.
                    if (String.IsNullOrEmpty(Name) || entnahmeplatzCatalogEntry != null && Name.Equals(entnahmeplatzCatalogEntry.Name)) {
                        Name = value.Name;
                    }
                }
                // A null entry is stored as given and leaves the name unchanged.
                entnahmeplatzCatalogEntry = value;
                RaisePropertyChanged("EntnahmeplatzCatalogEntry");
            }
        }
        public Betrieb Betrieb { get; set; }
		public DateTime? GueltigVon { get; set; }

        private bool isEdit;
        public bool IsEdit {
            get { return isEdit; }
            set {
                if (isEdit != value) {
                    // Whenever Error is non-empty, the flag ends up true, so a request to leave
                    // edit mode is ignored while errors exist. Touched latches to true once edit
                    // mode has been entered, and nothing here resets it.
                    isEdit = !String.IsNullOrEmpty(dataErrorSupport.Error) || value;
                    RaisePropertyChanged("IsEdit");
                    Touched = Touched || isEdit;
                }
            }
        }
        public bool Touched { get; set; }
        #endregion

        private bool disableValidation;
        /// <summary>
        /// Switches both rules off for the rest of the object's life, since nothing here sets the
        /// flag back. The change events make bound views query again and drop the errors they show.
        /// </summary>
        public void DisableValidation()
        {
            disableValidation = true;
            RaisePropertyChanged("EntnahmeplatzCatalogEntry");
            RaisePropertyChanged("Name");
        }
        
        #region Validation
        private string ValidateEntnahmeplatzCatalogEntry(object objectInstance, string memberName) {
            // A catalog entry is required only for departments that are not yet linked to an
            // external id.
            if (!disableValidation && EntnahmeplatzCatalogEntry == null && String.IsNullOrEmpty(ExternalId)) { 
                return "Der Entnahmeplatz darf nicht leer sein.";
            }
            return "";
        }

        private string ValidateName(object objectInstance, string memberName) {
            // A name made only of whitespace counts as empty.
            var trimmedName = Name != null ? Name.Trim() : null;
            if (!disableValidation && String.IsNullOrEmpty(trimmedName) && String.IsNullOrEmpty(ExternalId)) { 
                return "Der Name der Betriebsabteilung darf nicht leer sein.";
            }
            return "";
        }
        #endregion
    }
}
