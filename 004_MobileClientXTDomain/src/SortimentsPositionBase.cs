/*
 * Abstract base for an editable Sortiment position that reports changes through PropertyChanged
 * and validation errors through IDataErrorInfo. The constructor registers one rule each for
 * Bezeichnung, Menge and Betriebsarten with a DataErrorSupport; a rule returns a message only when
 * validation is enabled, GetIsMandatoryField is set and marks that field mandatory, and the value
 * is missing, otherwise "". Setters announce a change only when the value really differs, and
 * DisableValidation re-announces the three validated properties so bound views re-read their now
 * empty errors.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using MobileClientXT.Foundation;
using MobileClientXT.Domain.Catalogs;

namespace MobileClientXT.Domain
{
    public abstract class SortimentsPositionBase : ExternalAssociatedDomainType, INotifyPropertyChanged, IDataErrorInfo
    {
        protected readonly DataErrorSupport dataErrorSupport;

        private string bezeichnung;
        private string menge;
        private ObservableCollection<Betriebsart> betriebsarten;
        private List<LaenderCatalogEntry> herkunftslaender;
        private bool isEdit;

        protected bool disableValidation;

        protected SortimentsPositionBase()
            : base()
        {
            // Subscribing to CollectionChanged makes adds and removes in this initial collection
            // announce a Betriebsarten change, just as replacing the collection does.
            Betriebsarten = new ObservableCollection<Betriebsart>();
            Betriebsarten.CollectionChanged += BetriebsartenChanged;
            Herkunftslaender = new List<LaenderCatalogEntry>();

            dataErrorSupport = new DataErrorSupport(this)
                .AddValidationRule(nameof(Bezeichnung), ValidateBezeichnung)
                .AddValidationRule(nameof(Menge), ValidateMenge)
                .AddValidationRule(nameof(Betriebsarten), ValidateBetriebsarten);
        }

        #region IDataErrorInfo methods

        string IDataErrorInfo.Error { get { return dataErrorSupport.Error; } }

        string IDataErrorInfo.this[string memberName] { get { return dataErrorSupport[memberName]; } }

        #endregion


        public DataErrorSupport DataErrorSupport { get { return dataErrorSupport; } }

        /// <summary>
        /// Callback deciding per field key, e.g. "SortimentMenge", whether a value is required;
        /// while it is null no rule reports an error.
        /// </summary>
        public Func<string, bool> GetIsMandatoryField { get; set; }

        public string Bezeichnung
        {
            get { return bezeichnung; }
            set
            {
                if (bezeichnung != value)
                {
                    bezeichnung = value;
                    RaisePropertyChanged(nameof(Bezeichnung));
                }
            }
        }

        public string Menge
        {
            get { return menge; }
            set
            {
                if (menge != value)
                {
                    menge = value;
                    RaisePropertyChanged(nameof(Menge));
                }
            }
        }


        /// <summary>
        /// Unlike the other properties here, Betrieb raises no change notification.
        /// </summary>
        public Betrieb Betrieb { get; set; }

        public ObservableCollection<Betriebsart> Betriebsarten
        {
            get { return betriebsarten; }
            set
            {
                if (betriebsarten != value)
                {
                    betriebsarten = value;
                    RaisePropertyChanged(nameof(Betriebsarten));
                }
            }
        }

        void BetriebsartenChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            RaisePropertyChanged(nameof(Betriebsarten));
        }

        public List<LaenderCatalogEntry> Herkunftslaender
        {
            get { return herkunftslaender; }
            set
            {
                if (herkunftslaender != value)
                {
                    herkunftslaender = value;
                    RaisePropertyChanged(nameof(Herkunftslaender));
                }
            }
        }

        public bool IsEdit
        {
            get { return isEdit; }
            set
            {
                if (isEdit != value)
                {
                    // Edit mode cannot be left while dataErrorSupport.Error is non-empty: setting
                    // false then keeps true, though the change is still announced. Touched
                    // latches, so once any edit starts it stays true.
                    isEdit = string.IsNullOrEmpty(dataErrorSupport.Error) ? value : true;
                    RaisePropertyChanged(nameof(IsEdit));
                    Touched |= isEdit;
                }
            }
        }

        public bool Touched { get; set; }

        /// <summary>
        /// One-way switch: nothing in this class sets disableValidation back to false, and every
        /// rule returns "" from then on.
        /// </summary>
        public virtual void DisableValidation()
        {
            disableValidation = true;
            RaisePropertyChanged(nameof(Bezeichnung));
            RaisePropertyChanged(nameof(Menge));
            RaisePropertyChanged(nameof(Betriebsarten));
        }

        private string ValidateBezeichnung(object objectInstance, string memberName)
        {
            // Trimming makes a whitespace-only Bezeichnung count as empty, so "  " fails when the
            // field is mandatory.
            string trimmedBez = Bezeichnung != null ? Bezeichnung.Trim() : null;
            if (!disableValidation && GetIsMandatoryField != null && GetIsMandatoryField("SortimentBezeichnung") &&
                       string.IsNullOrEmpty(trimmedBez))
            {
                return "Die Bezeichnung des Sortimentartikels darf nicht leer sein";
            }
            return "";
        }

        private string ValidateMenge(object instance, string membername)
        {
            double tmpMng;
            // double.TryParse uses the current culture, so null, "" or text like "abc" fail, while
            // any parsable number, zero included, passes.
            if (!disableValidation && GetIsMandatoryField != null && GetIsMandatoryField("SortimentMenge") &&
                !double.TryParse(Menge, out tmpMng))
            {
                return "Die Menge muss angegeben werden";
            }
            return "";
        }

        private string ValidateBetriebsarten(object instance, string membername)
        {
            // Only an empty collection fails; a null Betriebsarten passes this rule.
            if (!disableValidation &&
                GetIsMandatoryField != null && GetIsMandatoryField("SortimentBetriebsarten") &&
                Betriebsarten != null && Betriebsarten.Count == 0)
            {
                return "Eine Betriebsart muss angegeben werden";
            }
            return "";
        }

    }
}
