/*
 * Backs a form for the base data of an inspection record (KontrolleBase): dates and times,
 * selections from several catalogs, staff of the authority and of the business, and the
 * responsible and present persons. Before BindToViewModel runs, the owner must assign the catalogs
 * and BetriebsPersonalList, because that method looks up the record's entries in them. The user
 * then edits the bound properties, and BindToModel writes them back onto a KontrolleBase. While
 * the user edits, the validation rules registered in the constructor are answered through
 * IDataErrorInfo. Several setters raise change notifications for other property names so that the
 * matching rule is checked again. AssignChangedPersonalList merges an updated staff list while
 * keeping the object references already selected.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Waf.Applications;
using AutoMapper;
using MobileClientXT.Applications.Services;
using MobileClientXT.Applications.Views.Kontrolle;
using MobileClientXT.Domain;
using MobileClientXT.Domain.Catalogs;
using MobileClientXT.ExtensionInterface;
using MobileClientXT.Foundation;
using MobileClientXT.Persistence.Services;
using NLog;

namespace MobileClientXT.Applications.ViewModels.Kontrolle
{
    public class DocumentKontrolleBaseDatenAViewModel : ViewModel<IDocumentKontrolleBaseDatenAView>, IDataErrorInfo, IModelBinder<KontrolleBase >
    {
        #region Members
        /// <summary>
        /// Localizer for texts from the inspection resources; BindToModel uses it to build the
        /// record's Bezeichnung from the "Zeitbereich" entry.
        /// </summary>
        I18N i18N = new I18N("MobileClientXT.Applications:Loc.DocumentKontrolleBaseControllerRes");
        /// <summary>
        /// Holds the per-property validation rules and answers both IDataErrorInfo members; it is
        /// built once in the constructor and exposed read-only.
        /// </summary>
        private readonly DataErrorSupport dataErrorSupport;

        
        /// <summary>
        /// Source of the license's Fachbereich settings, which the validators ask whether a field
        /// is mandatory.
        /// </summary>
        protected IConfigurationService configurationService;

        
        /// <summary>
        /// Starts as true in the constructor; it changes only through the IsValid setter.
        /// </summary>
        protected bool isValid;

        
        /// <summary>
        /// Public delegate field rather than an event; the IsValid setter invokes it with this
        /// instance, the new validity and the current aggregate error text.
        /// </summary>
        public ViewModelValidityChangedEventHandler ViewModelValidityChanged;




        private static Logger logger = LogManager.GetCurrentClassLogger();

        #region selectables


        /// <summary>
        /// Flag that is only stored and notified here; BindToViewModel and BindToModel do not read
        /// or write it.
        /// </summary>
        private bool isNichtKontrolliert;

        
        /// <summary>
        /// Full list of Betriebsart choices; BindToViewModel matches the record's Betriebsarten
        /// against it.
        /// </summary>
        private IEnumerable<Betriebsart> betriebsartenList;

        
        private ObservableCollection<Betriebsart> selectedBetriebsartenList;


        
        /// <summary>
        /// Catalog that BindToViewModel searches by Id for the record's Vorgang, so it must be set
        /// before binding.
        /// </summary>
        private IEnumerable<VorgangCatalogEntry> vorgangCatalog;

        
        private VorgangCatalogEntry selectedVorgang;


        
        /// <summary>
        /// Catalog that BindToViewModel searches by Id for the record's KontrollArt, so it must be
        /// set before binding.
        /// </summary>
        private IEnumerable<KontrollartenCatalogEntry> kontrollartenCatalog;

        
        private KontrollartenCatalogEntry selectedKontrollart;


        
        /// <summary>
        /// Whether the inspection counts toward deadlines; the default comes from the selected
        /// Kontrollart and can be overridden by the user or by a stored record.
        /// </summary>
        private bool isFristRelevant;

        
        /// <summary>
        /// Set from outside; ValidateFristrelevant accepts a non-deadline Plankontrolle when this
        /// is true.
        /// </summary>
        private bool isOpenPlankontrollTermin;


        
        private IEnumerable<KSchwerpunkteCatalogEntry> schwerpunkteCatalog;

        
        private ObservableCollection<KSchwerpunkteCatalogEntry> selectedSchwerpunkte;


        
        private IEnumerable<BehoerdenPersonalCatalogEntry> behoerdenPersonalCatalog;

        
        private ObservableCollection<BehoerdenPersonalCatalogEntry> selectedBehoerdenPersonal;

        #endregion
        
        /// <summary>
        /// Staff of the business; lookups for the present and responsible persons resolve against
        /// this list, and AssignChangedPersonalList replaces it.
        /// </summary>
        private IList<BetriebsPersonal> betriebsPersonalList;

        
        private ObservableCollection<BetriebsPersonal> selectedBetriebsPersonal;

        
        private BetriebsPersonal selectedAnwesender;

        
        private BetriebsPersonal selectedVerantwortlicher;

        #endregion

        #region Constructors
        /// <summary>
        /// Registers the validation rules under the property names that the setters below raise, so
        /// a change notification for one of these names makes the view ask dataErrorSupport for
        /// that rule again.
        /// </summary>
        public DocumentKontrolleBaseDatenAViewModel(IDocumentKontrolleBaseDatenAView view, IConfigurationService configurationService)
            : base(view)
        {
            dataErrorSupport = new DataErrorSupport(this)
                .AddValidationRule("Uhrzeit", ValidateUhrzeit)
                .AddValidationRule("UhrzeitEnde", ValidateUhrzeitEnde)
                .AddValidationRule("Aktenzeichen", ValidateAktenzeichen)
                .AddValidationRule("SelectedVorgang", ValidateVorgang)
                .AddValidationRule("SelectedSchwerpunkte", ValidateSchwerpunkte)
                .AddValidationRule("IsFristRelevant", ValidateFristrelevant);


            // The validators read the license settings through this service on every call, so the
            // settings are not cached here.
            this.configurationService = configurationService;

            isValid = true;
            // Starts true so ValidateVorgang reports nothing until the view reports that text was
            // typed into the Vorgang field.
            vorgangTextEmpty = true;
            
            // Configures the AutoMapper self-map used by UpdateExistingBetriebsPersonalItem;
            // Betrieb and Anrede2 are left out, so an in-place update keeps the existing object's
            // values for those two members.
            Mapper.CreateMap<BetriebsPersonal, BetriebsPersonal>()
                .ForMember(dest => dest.Betrieb, opt => opt.Ignore())
                .ForMember(dest => dest.Anrede2, opt => opt.Ignore());
        }

        #endregion
        /// <summary>
        /// Read-only switches for the view, based on the current Fachbereich: the Prüfbericht field
        /// shows only for Landwirtschaft and the Aktenzeichen field only for Eichamt.
        /// </summary>
        public virtual bool IsShowPruefbericht { get { return FbGlobal.Current == FbGlobal.MobilFachbereich.Landwirtschaft; } }


        public virtual bool IsShowAktenzeichen { get { return FbGlobal.Current == FbGlobal.MobilFachbereich.Eichamt; } }
        public virtual bool IsAuftragEnabled { get; set; }

        #region IDataErrorInfo
        /// <summary>
        /// The error.
        /// </summary>
        /// <value>The error.</value>
        string IDataErrorInfo.Error => dataErrorSupport.Error;

        /// <summary>
        /// Get the error for the given <paramref name="memberName"/>.
        /// </summary>
        /// <param name="memberName">Member name to get the error</param>
        /// <returns>The Error</returns>
        string IDataErrorInfo.this[string memberName] => dataErrorSupport[memberName];

        /// <summary>
        /// Exposes the same rule set that the IDataErrorInfo members read, so owners can query or
        /// extend it.
        /// </summary>
        public DataErrorSupport DataErrorSupport => dataErrorSupport;
        #endregion

        /// <summary>
        /// Aggregate validity as set by the owner; this class never computes it from the rules.
        /// </summary>
        public bool IsValid
        {
            get { return isValid; }
            set
            {
                if (isValid != value)
                {
                    isValid = value;
                    RaisePropertyChanged("IsValid");
                }

                // Runs on every assignment, even when the value did not change, so listeners
                // always get the latest error text.
                if (ViewModelValidityChanged != null)
                {
                    ViewModelValidityChanged(this, isValid, dataErrorSupport.Error);
                }
            }
        }

        /// <summary>
        /// Validates the Uhrzeit
        /// </summary>
        /// <param name="objectInstance">Validation object</param>
        /// <param name="memberName">Member name to validate</param>
        /// <returns>The Error</returns>
        public virtual string ValidateUhrzeit(object objectInstance, string memberName)
        {
            // The start time is checked when an end time is filled in or the license marks the
            // start time as mandatory; otherwise an empty or any start value passes.
            if (!string.IsNullOrEmpty(uhrzeitEnde) || configurationService.GetLicenseInfo().GetFachbereichSettings().GetIsMandatoryField("KontrolleUhrzeit"))
            {
                Match match = CheckTimeWithRegExp(uhrzeit);
                // Success alone is not enough because the pattern is unanchored; the length
                // comparison makes the match cover the whole string. For example "09:30" passes,
                // while "109:30" matches only "09:30" (5 of 6 characters) and fails. A null time
                // gives Match.Empty, so the check stops at !Success before it reads Length.
                if (!match.Success || match.Length != uhrzeit.Length)
                {
                    return "Uhrzeit (Beginn der Kontrolle) muss dem Format entsprechend angegeben werden";
                }
            }

            return "";
        }

        public virtual string ValidateUhrzeitEnde(object objectInstance, string memberName)
        {
            // Same rule as ValidateUhrzeit, applied to the end time and its own mandatory-field
            // key: an entered end time must always be a full HH:mm value such as "23:59".
            if (!string.IsNullOrEmpty(uhrzeitEnde) || configurationService.GetLicenseInfo().GetFachbereichSettings().GetIsMandatoryField("KontrolleUhrzeitEnde"))
            {
                Match match = CheckTimeWithRegExp(uhrzeitEnde);
                if (!match.Success || match.Length != uhrzeitEnde.Length)
                {
                    return "Uhrzeit (Ende der Kontrolle) muss dem Format entsprechend angegeben werden";
                }
            }
         
            return "";
        }

        public virtual string ValidateAktenzeichen(object objectInstance, string memberName)
        {
            // Both the Aktenzeichen and the Prüfberichtsnummer are kept in this one field; when it
            // is empty, the Aktenzeichen message comes first if both are mandatory.
            if (string.IsNullOrEmpty(aktenzeichen))
            {
                if (configurationService.GetLicenseInfo().GetFachbereichSettings().GetIsMandatoryField("KontrolleAktenzeichen"))
                {
                    return "Ein Aktenzeichen muss angegeben werden";
                    
                }
                else if (configurationService.GetLicenseInfo().GetFachbereichSettings().GetIsMandatoryField("KontrollePruefberichtNr"))
                {
                    return "Eine Prüfberichtsnummer muss angegeben werden";
                }
            }

            return "";
        }

        private string ValidateVorgang(object instance, string memberName)
        {
            // Reports an error only when text was typed into the Vorgang field but no catalog
            // entry is selected; a blank field never fails.
            if (!VorgangTextEmpty && selectedVorgang == null)
            {
                return "Ein Vorgang muss ausgewaehlt werden";
            }

            return "";
        }

        private string ValidateSchwerpunkte(object instance, string memberName)
        {
            // A null collection and an empty one are treated alike, and either one fails only when
            // the license marks Schwerpunkte as mandatory.
            if (selectedSchwerpunkte == null || selectedSchwerpunkte.Count == 0)
            {
                if (configurationService.GetLicenseInfo().GetFachbereichSettings().GetIsMandatoryField("KontrolleSchwerpunkte"))
                {
                    return "Ein Schwerpunkt muss angegeben werden";
                }
            }

            return "";
        }

        private string ValidateFristrelevant(object instance, string memberName)
        {
            // All five conditions must hold. For example, a Kontrollart whose IsFristRelevant is
            // true, with the user having cleared IsFristRelevant and no open Plankontroll
            // appointment, fails only if the license marks the field as mandatory.
            if (IsFristRelevant == false
                && IsOpenPlankontrollTermin == false 
                && selectedKontrollart != null
                && selectedKontrollart.IsFristRelevant
                && configurationService.GetLicenseInfo().GetFachbereichSettings().GetIsMandatoryField("KontrolleFristrelevant"))
            {
                return "Plankontrollen müssen entweder fristrelevant, oder es muss ein Termin offen sein";
            }

            return "";
        }

        #region Properties
        #region IsNichtKontrolliert
        public bool IsNichtKontrolliert
        {
            get { return isNichtKontrolliert; }
            set
            {
                if (isNichtKontrolliert != value)
                {
                    isNichtKontrolliert = value;
                    RaisePropertyChanged("IsNichtKontrolliert");
                }
            }
        }
        #endregion
        #region BetriebsartenList

        public IEnumerable<Betriebsart> BetriebsartenList
        {
            get { return betriebsartenList; }
            set
            {
                if (betriebsartenList != value)
                {
                    betriebsartenList = value;
                    RaisePropertyChanged("BetriebsartenList");
                }
            }
        }

        public ObservableCollection<Betriebsart> SelectedBetriebsartenList
        {
            get { return selectedBetriebsartenList; }
            set
            {
                if (selectedBetriebsartenList != value)
                {
                    selectedBetriebsartenList = value;
                    RaisePropertyChanged("SelectedBetriebsartenList");
                }
            }
        }
        #endregion

        #region Vorgang
        public IEnumerable<VorgangCatalogEntry> VorgangCatalog
        {
            get { return vorgangCatalog; }
            set
            {
                if (vorgangCatalog != value)
                {
                    vorgangCatalog = value;
                    RaisePropertyChanged("VorgangCatalog");
                }
            }
        }

        /// <summary>
        /// Changing the selection raises "SelectedVorgang", which also makes the view ask
        /// ValidateVorgang again.
        /// </summary>
        public VorgangCatalogEntry SelectedVorgang
        {
            get { return selectedVorgang; }
            set
            {
                if (selectedVorgang != value)
                {
                    selectedVorgang = value;
                    RaisePropertyChanged("SelectedVorgang");
                }
            }
        }
        #endregion

        #region Kontrollart

        public IEnumerable<KontrollartenCatalogEntry> KontrollartenCatalog
        {
            get { return kontrollartenCatalog; }
            set
            {
                if (kontrollartenCatalog != value)
                {
                    kontrollartenCatalog = value;
                    RaisePropertyChanged("KontrollartenCatalog");
                }
            }
        }

        /// <summary>
        /// Selecting a Kontrollart sets IsFristRelevant to that entry's default. This runs on every
        /// assignment, even the same entry, and a null selection turns the flag off.
        /// </summary>
        public KontrollartenCatalogEntry SelectedKontrollart
        {
            get { return selectedKontrollart; }
            set
            {
                if (selectedKontrollart != value)
                {
                    selectedKontrollart = value;
                    RaisePropertyChanged("SelectedKontrollart");
                }
                IsFristRelevant = selectedKontrollart != null && selectedKontrollart.IsFristRelevant;
            }
        }

        public bool IsFristRelevant
        {
            get { return isFristRelevant; }
            set
            {
                if (isFristRelevant != value)
                {
                    isFristRelevant = value;
                    RaisePropertyChanged("IsFristRelevant");
                }
            }
        }

        /// <summary>
        /// Stores without an equality check and raises "IsFristRelevant" instead of its own name,
        /// so the view checks ValidateFristrelevant again when the appointment state changes.
        /// </summary>
        public bool IsOpenPlankontrollTermin
        {
            get { return isOpenPlankontrollTermin; }
            set
            {
                isOpenPlankontrollTermin = value;
                RaisePropertyChanged("IsFristRelevant");
            }
        }
        #endregion

        #region Schwerpunkte

        public IEnumerable<KSchwerpunkteCatalogEntry> SchwerpunkteCatalog
        {
            get { return schwerpunkteCatalog; }
            set
            {
                if (schwerpunkteCatalog != value)
                {
                    schwerpunkteCatalog = value;
                    RaisePropertyChanged("SchwerpunkteCatalog");
                }
            }
        }

        /// <summary>
        /// BindToViewModel replaces this collection and moves the CollectionChanged subscription to
        /// the new instance.
        /// </summary>
        public ObservableCollection<KSchwerpunkteCatalogEntry> SelectedSchwerpunkte
        {
            get { return selectedSchwerpunkte; }
            set
            {
                if (selectedSchwerpunkte != value)
                {
                    selectedSchwerpunkte = value;
                    RaisePropertyChanged("SelectedSchwerpunkte");
                }
            }
        }
        #endregion

        #region Behördenpersonal

        public IEnumerable<BehoerdenPersonalCatalogEntry> BehoerdenPersonalCatalog
        {
            get { return behoerdenPersonalCatalog; }
            set
            {
                if (behoerdenPersonalCatalog != value)
                {
                    behoerdenPersonalCatalog = value;
                    RaisePropertyChanged("BehoerdenPersonalCatalog");
                }
            }
        }

        public ObservableCollection<BehoerdenPersonalCatalogEntry> SelectedBehoerdenPersonal
        {
            get { return selectedBehoerdenPersonal; }
            set
            {
                if (selectedBehoerdenPersonal != value)
                {
                    selectedBehoerdenPersonal = value;
                    RaisePropertyChanged("SelectedBehoerdenPersonal");
                }
            }
        }
        #endregion

        #region Betriebspersonal

        public IList<BetriebsPersonal> BetriebsPersonalList
        {
            get { return betriebsPersonalList; }
            set
            {
                if (betriebsPersonalList != value)
                {
                    betriebsPersonalList = value;
                    RaisePropertyChanged("BetriebsPersonalList");
                }
            }
        }

        public ObservableCollection<BetriebsPersonal> SelectedBetriebsPersonal
        {
            get { return selectedBetriebsPersonal; }
            set
            {
                if (selectedBetriebsPersonal != value)
                {
                    selectedBetriebsPersonal = value;
                    RaisePropertyChanged("SelectedBetriebsPersonal");
                }
            }
        }

        #region Anwesender

        /// <summary>
        /// BindToViewModel resolves this from BetriebsPersonalList by Id, so it refers to an item
        /// of that list, not to the record's own object.
        /// </summary>
        public BetriebsPersonal SelectedAnwesender
        {
            get { return selectedAnwesender; }
            set
            {
                if (selectedAnwesender != value)
                {
                    selectedAnwesender = value;
                    RaisePropertyChanged("SelectedAnwesender");
                }
            }
        }
        #endregion

        #region Verantwortlicher

        /// <summary>
        /// Copies the name parts into the editable Verantwortlicher fields before raising the
        /// change, so listeners of SelectedVerantwortlicher already see the updated names.
        /// </summary>
        public BetriebsPersonal SelectedVerantwortlicher
        {
            get { return selectedVerantwortlicher; }
            set
            {
                if (selectedVerantwortlicher != value)
                {
                    selectedVerantwortlicher = value;
                    SetVerantwortlicherInfo();
                    RaisePropertyChanged("SelectedVerantwortlicher");
                }
            }
        }

        /// <summary>
        /// Virtual so subclasses can change which fields follow the selection; clearing the
        /// selection clears all three name fields.
        /// </summary>
        protected virtual void SetVerantwortlicherInfo()
        {
            if (SelectedVerantwortlicher == null)
            {
                VerantwortlicherAnrede = null;
                VerantwortlicherNachname = null;
                VerantwortlicherVorname = null;
                return;
            }
            VerantwortlicherAnrede = SelectedVerantwortlicher.Anrede;
            VerantwortlicherNachname = SelectedVerantwortlicher.Nachname;
            VerantwortlicherVorname = SelectedVerantwortlicher.Vorname;
        }
        #endregion
        #endregion
        #region Datum
        private DateTime datum;

        /// <summary>
        /// Keeps the range ordered: a start date later than the current end date moves the end date
        /// up to it. For example, an end of the 5th and a start set to the 7th give an end of the
        /// 7th. The nested DatumEnde setter then finds the two dates equal and does not change
        /// Datum again.
        /// </summary>
        public DateTime Datum
        {
            get { return datum; }
            set
            {
                if (datum != value)
                {
                    datum = value;
                    if (datumEnde.HasValue && datum > (DateTime)datumEnde)
                    {
                        DatumEnde = datum;
                    }
                    RaisePropertyChanged("Datum");
                }
            }
        }

        #endregion

        #region DatumEnde
        private DateTime? datumEnde;
        /// <summary>
        /// Mirror of the Datum rule: an end date before the start pulls the start back to it. A
        /// null end date is allowed and leaves Datum unchanged.
        /// </summary>
        public DateTime? DatumEnde
        {
            get { return datumEnde; }
            set
            {
                if (datumEnde != value)
                {
                    datumEnde = value;

                    //change start date to end date if the end date is earlier than the start date
                    if (datumEnde != null && (DateTime)datumEnde < datum)
                    {
                        Datum = (DateTime)datumEnde;
                    }

                    RaisePropertyChanged("DatumEnde");
                }
            }
        }

        #endregion

        #region Uhrzeit
        private string uhrzeit;

        /// <summary>
        /// The stored value is whatever EnsureStartTimeBeforeEndTime returns for the entered value,
        /// the current end time and both dates, so it can differ from the value the view assigned.
        /// </summary>
        public string Uhrzeit
        {
            get { return uhrzeit; }
            set
            {
                if (uhrzeit != value)
                {
                    uhrzeit = CommonUtils.EnsureStartTimeBeforeEndTime(value, uhrzeitEnde, Datum, DatumEnde);
                    RaisePropertyChanged("Uhrzeit");
                }
            }
        }
        #endregion

        #region UhrzeitEnde
        private string uhrzeitEnde;

        /// <summary>
        /// As with Uhrzeit, the stored end time is the result of EnsureEndTimeAfterStartTime given
        /// the current start time and dates.
        /// </summary>
        public string UhrzeitEnde
        {
            get { return uhrzeitEnde; }
            set
            {
                if (uhrzeitEnde != value)
                {
                    uhrzeitEnde = CommonUtils.EnsureEndTimeAfterStartTime(value, uhrzeit, Datum, DatumEnde);
                    RaisePropertyChanged("UhrzeitEnde");
                }
            }
        }
        #endregion

        #region Aktenzeichen
        private string aktenzeichen;

        public string Aktenzeichen
        {
            get { return aktenzeichen; }
            set
            {
                if (aktenzeichen != value)
                {
                    aktenzeichen = value;
                    RaisePropertyChanged("Aktenzeichen");
                }
            }
        }
        #endregion

        #region Betrieb
        /// <summary>
        /// Set only by BindToViewModel from the bound record; BindToModel does not write it back.
        /// </summary>
        public Betrieb Betrieb { get; private set; }
        #endregion

        #region Überwacher
        private string ueberwacherName;

        public string UeberwacherName
        {
            get { return ueberwacherName; }
            set
            {
                if (ueberwacherName != value)
                {
                    ueberwacherName = value;
                    RaisePropertyChanged("UeberwacherName");
                }
            }
        }

        #endregion
 
        #region Verantwortlicher
        private string verantwortlicherAnrede;
        private string verantwortlicherVorname;
        private string verantwortlicherNachname;

        /// <summary>
        /// Richtet sich nach der IsVerantwortlicherHVA-Property.
        /// Der Wert wird in den Betriebsstammdaten vom User festgelegt.
        /// Wenn Betriebsdaten die Verantwortlichen-Id "HVA" zugewiesen hat, dann ist
        /// IsVerantwortlicherHVA = true, und die o.a. Properties belegt.
        /// Ansonsten IsVerantwortlicherHVA=false, und sie müssen vom User eingegeben werden.
        /// </summary>
        public string VerantwortlicherAnrede
        {
            get { return verantwortlicherAnrede; }
            set
            {
                if (verantwortlicherAnrede != value)
                {
                    verantwortlicherAnrede = value;
                    RaisePropertyChanged("VerantwortlicherAnrede");
                }
            }
        }

        public string VerantwortlicherVorname
        {
            get { return verantwortlicherVorname; }
            set
            {
                if (verantwortlicherVorname != value)
                {
                    verantwortlicherVorname = value;
                    RaisePropertyChanged("VerantwortlicherVorname");
                }
            }
        }

        public string VerantwortlicherNachname
        {
            get { return verantwortlicherNachname; }
            set
            {
                if (verantwortlicherNachname != value)
                {
                    verantwortlicherNachname = value;
                    RaisePropertyChanged("VerantwortlicherNachname");
                }
            }
        }

        #endregion

        #region IsVerantwortlicherHva
        private bool isVerantwortlicherHva;

        /// <summary>
        /// Stores without an equality check and also raises "SelectedVerantwortlicher", so bindings
        /// that depend on the responsible person refresh when this mode changes.
        /// </summary>
        public bool IsVerantwortlicherHVA
        {
            get { return isVerantwortlicherHva; }
            set
            {
                isVerantwortlicherHva = value;
                RaisePropertyChanged("IsVerantwortlicherHVA");
                RaisePropertyChanged("SelectedVerantwortlicher");
            }
        }
        #endregion

        #region Behördenpersonal
        private string weiteresBehoerdenPersonal;

        public string WeiteresBehoerdenPersonal
        {
            get { return weiteresBehoerdenPersonal; }
            set
            {
                if (weiteresBehoerdenPersonal != value)
                {
                    weiteresBehoerdenPersonal = value;
                    RaisePropertyChanged("WeiteresBehoerdenPersonal");
                }
            }
        }
        #endregion

        #region Betriebspersonal
        private string weiteresBetriebsPersonal;

        public string WeiteresBetriebsPersonal
        {
            get { return weiteresBetriebsPersonal; }
            set
            {
                if (weiteresBetriebsPersonal != value)
                {
                    weiteresBetriebsPersonal = value;
                    RaisePropertyChanged("WeiteresBetriebsPersonal");
                }
            }
        }
        #endregion

        #endregion

        #region Methods

        /// <summary>
        /// Pattern for 24-hour HH:mm, 00:00 to 23:59, with two-digit hours and minutes. It is
        /// unanchored, so callers compare the match length with the input length; a null input
        /// returns Match.Empty, whose Success is false.
        /// </summary>
        private Match CheckTimeWithRegExp(string time)
        {
            if (time != null)
            {
                Regex regex = new Regex(@"([0-1][0-9]|[2][0-3]):([0-5][0-9])", RegexOptions.IgnoreCase);
                Match match = regex.Match(time);
                return match;
            }
            return Match.Empty;
        }

        private bool vorgangTextEmpty;

        /// <summary>
        /// Set by the view; it stores without an equality check and raises "SelectedVorgang", so
        /// ValidateVorgang is evaluated again with the new text state.
        /// </summary>
        public bool VorgangTextEmpty
        {
            get { return vorgangTextEmpty; }
            set
            {
                vorgangTextEmpty = value;
                RaisePropertyChanged("SelectedVorgang");
            }
        }

        /// <summary>
        /// Rule of the same shape as the registered validators, failing on a missing present
        /// person; the constructor does not register it.
        /// </summary>
        private string ValidateAnwesender(object objectInstance, string membername)
        {
            if (selectedAnwesender == null)
            {
                return "Es muss ein Anwesender angegeben werden";
            }
            return "";
        }

        private string ValidateVerantwortlicher(object objectInstance, string membername)
        {
            if (selectedVerantwortlicher == null)
            {
                return "Es muss ein Verantwortlicher angegeben werden";
            }
            return "";
        }

        #endregion

        #region IModelBinder-Implementierung

        /// <summary>
        /// Order matters: Datum is set before DatumEnde so the date-ordering setters compare
        /// against the record's start. The catalogs and BetriebsPersonalList must already be
        /// assigned, because FirstOrDefault on a null source throws ArgumentNullException.
        /// </summary>
        public virtual void BindToViewModel(KontrolleBase instance)
        {
            Datum = instance.StartTime;

            // A start of exactly midnight is read as "no start time" and leaves Uhrzeit as it was.
            // For example, 08:05 gives "08:05", while 00:00 skips this step.
            if (instance.StartTime.Hour != 0 || instance.StartTime.Minute != 0)
            {
                Uhrzeit = String.Format("{00:HH}:{00:mm}", instance.StartTime);
            }
            // A missing end time clears UhrzeitEnde, but DatumEnde keeps its previous value.
            if (instance.EndTime.HasValue)
            {
                DatumEnde = instance.EndTime;
                UhrzeitEnde = String.Format("{00:HH}:{00:mm}", instance.EndTime);
            }
            else
            {
                UhrzeitEnde = null;
            }

            Betrieb = instance.Betrieb;

            SelectedBetriebsartenList = ViewModelHelper.InitalizeObservableCollection(instance.Betriebsarten, BetriebsartenList, false);
            SelectedBehoerdenPersonal = ViewModelHelper.InitalizeObservableCollection(instance.BehoerdenPersonal, BehoerdenPersonalCatalog, false);
            // Unsubscribing from the old collection before it is replaced stops that collection
            // from raising SelectedSchwerpunkte changes later.
            if (SelectedSchwerpunkte != null)
            {
                SelectedSchwerpunkte.CollectionChanged -= SelectedSchwerpunkteOnCollectionChanged;
            }

            SelectedSchwerpunkte = ViewModelHelper.InitalizeObservableCollection(instance.Schwerpunkte, SchwerpunkteCatalog, false);
            // Adding or removing a Schwerpunkt does not replace the collection, so this handler
            // raises the property change that makes ValidateSchwerpunkte run again.
            SelectedSchwerpunkte.CollectionChanged += SelectedSchwerpunkteOnCollectionChanged;

            SelectedBetriebsPersonal = ViewModelHelper.InitalizeObservableCollection(instance.BetriebsPersonalList, BetriebsPersonalList, true);

            // Matches by Id; a record without a KontrollArt compares against null and selects an
            // entry with a null Id if one exists, else none. The setter also applies that entry's
            // deadline default.
            SelectedKontrollart = KontrollartenCatalog.FirstOrDefault(val => String.Equals(val.Id, (instance.KontrollArt != null) ? instance.KontrollArt.Id : null));
            SelectedVorgang = VorgangCatalog.FirstOrDefault(val => String.Equals(val.Id, (instance.Vorgang != null) ? instance.Vorgang.Id : null));

            // Only a record that already has an Id overrides the Kontrollart default with its
            // stored IsFristRelevant; a new record keeps the default set by SelectedKontrollart
            // just above.
            if (!string.IsNullOrEmpty(instance.Id))
            {
                IsFristRelevant = instance.IsFristRelevant;
            }

            WeiteresBetriebsPersonal = instance.BetriebsPersonal;
            WeiteresBehoerdenPersonal = instance.BegleitPersonal;
            // Resolves both persons by Id within BetriebsPersonalList, so the selection uses the
            // list's own instances; an Id missing from the list gives null.
            SelectedVerantwortlicher = (instance.Verantwortlicher != null) ? BetriebsPersonalList.FirstOrDefault(val => String.Equals(val.Id, instance.Verantwortlicher.Id)) : null;
            SelectedAnwesender = (instance.Anwesender != null) ? BetriebsPersonalList.FirstOrDefault(val => String.Equals(val.Id, instance.Anwesender.Id)) : null;

            Aktenzeichen = instance.Aktenzeichen;

            UeberwacherName = instance.CompleteUeberwacherName;
        }

        /// <summary>
        /// Raises a change for the collection property itself when its items change, because WPF
        /// re-queries IDataErrorInfo only for properties that report a change.
        /// </summary>
        public void SelectedSchwerpunkteOnCollectionChanged(Object sender, NotifyCollectionChangedEventArgs notifyCollectionChangedEventArgs)
        {
            RaisePropertyChanged("SelectedSchwerpunkte");
        }

        /// <summary>
        /// Reverse of BindToViewModel: it parses the time strings into StartTime and EndTime and
        /// copies each selection onto the given record, which it also returns.
        /// </summary>
        public virtual KontrolleBase BindToModel(KontrolleBase instance)
        {
            try
            {
                // Accepts times typed without a colon by inserting one before the last two digits,
                // so "0930" becomes "09:30" and "930" becomes "9:30". A null Uhrzeit, a string
                // shorter than two characters or unparsable parts throw and are caught below.
                if (!Uhrzeit.Contains(':'))
                {
                    Uhrzeit = Uhrzeit.Substring(0, Uhrzeit.Length - 2) + ":" + Uhrzeit.Substring(Uhrzeit.Length - 2);
                }

                string[] uhrzeit = Uhrzeit.Split(':');
                instance.StartTime = new DateTime(Datum.Year, Datum.Month, Datum.Day, int.Parse(uhrzeit[0].Trim()),
                    int.Parse(uhrzeit[1].Trim()), 0);
            }
            catch
            {
                // Any failure while parsing the start time falls back to midnight of Datum, which
                // BindToViewModel later reads as "no start time".
                instance.StartTime = new DateTime(Datum.Year, Datum.Month, Datum.Day, 0, 0, 0);
            }

            if (!string.IsNullOrEmpty(UhrzeitEnde))
            {
                if (DatumEnde == null)
                {
                    // An end time needs a date, so a missing end date takes the start date through
                    // the DatumEnde setter.
                    DatumEnde = Datum; //when time end is set, datum end has to be set too
                }
                try
                {

                    if (!UhrzeitEnde.Contains(':'))
                    {
                        UhrzeitEnde = UhrzeitEnde.Substring(0, UhrzeitEnde.Length - 2) + ":" + UhrzeitEnde.Substring(UhrzeitEnde.Length - 2);
                    }

                    string[] uhrzeit2ys = UhrzeitEnde.Split(':');


                    // DatumEnde is non-null here because of the step above; invalid hours or
                    // minutes, such as 25, make the DateTime constructor throw.
                    instance.EndTime = new DateTime(((DateTime)DatumEnde).Year, ((DateTime)DatumEnde).Month, ((DateTime)DatumEnde).Day, int.Parse(uhrzeit2ys[0].Trim()), int.Parse(uhrzeit2ys[1].Trim()), 0);
                }
                catch
                {
                    // An unparsable end time drops the end entirely instead of keeping a partial
                    // value.
                    instance.EndTime = null;
                }
            }
            else if (DatumEnde == null || Datum.Date == ((DateTime)DatumEnde).Date)
            {
                //dont set a enddate (only with time end), when start and end date are same and no time end is set, because it can be seen as overnight
                instance.EndTime = null;
            }
            else
            {
                // An end date on a different day with no end time is stored as DatumEnde itself,
                // including whatever time part that value carries.
                instance.EndTime = DatumEnde;
            }

            // Each selection is copied into a new List, so later edits to the observable
            // collections do not change the record; a null selection is stored as null.
            instance.Betriebsarten = selectedBetriebsartenList != null ? new List<Betriebsart>(selectedBetriebsartenList) : null;
            instance.BehoerdenPersonal = selectedBehoerdenPersonal != null ? new List<BehoerdenPersonalCatalogEntry>(selectedBehoerdenPersonal) : null;
            instance.Schwerpunkte = selectedSchwerpunkte != null ? new List<KSchwerpunkteCatalogEntry>(selectedSchwerpunkte) : null;
            instance.BetriebsPersonalList = selectedBetriebsPersonal != null ? new List<BetriebsPersonal>(selectedBetriebsPersonal) : null;
            instance.IsFristRelevant = isFristRelevant;
            instance.KontrollArt = selectedKontrollart;
            instance.Vorgang = selectedVorgang;
            instance.BegleitPersonal = WeiteresBehoerdenPersonal;
            instance.BetriebsPersonal = WeiteresBetriebsPersonal;
            instance.Verantwortlicher = SelectedVerantwortlicher;
            instance.Anwesender = SelectedAnwesender;
            // The description is built from the localized "Zeitbereich" text, the Kontrollart name
            // (empty when none is set) and the start date in short date format.
            instance.Bezeichnung = i18N.Loc("Zeitbereich", (instance.KontrollArt != null) ? instance.KontrollArt.Name : "", string.Format("{0:d}", instance.StartTime));

            instance.Aktenzeichen = Aktenzeichen;
            return instance;
        }

        /// <summary>
        /// Defaults the form for a new record: the start date is now, and either time can be
        /// prefilled with the current HH:mm. DatumEnde is left unchanged.
        /// </summary>
        public virtual void InitialValues(bool setBegin, bool setEnde)
        {
            Datum = DateTime.Now;
            if (setBegin)
            {
                Uhrzeit = String.Format("{0:HH}:{0:mm}", Datum);
            }
            if (setEnde)
            {
                UhrzeitEnde = String.Format("{0:HH}:{0:mm}", Datum);
            }
        }



        /// <summary>
        /// Merges an updated staff list. The new list follows the order and membership of
        /// changedPersonals, and entries that already existed keep their object identity but take
        /// the new values, so references held by the selections stay valid. If no list has been
        /// assigned yet, the call does nothing.
        /// </summary>
        public void AssignChangedPersonalList(IList<BetriebsPersonal> changedPersonals)
        {

            if (betriebsPersonalList == null)
            {
                return;
            }
            // For example, an old list [A, B] and a changed list [B', C] give [B, C], where B is
            // the old B object updated from B'. A is dropped and C is added as given.
            BetriebsPersonalList =
                changedPersonals.Select(
                    betriebsPersonal =>
                        new { betriebsPersonal,
                            old = betriebsPersonalList.FirstOrDefault(
                                        oldBp => (String.Equals(oldBp.Id, betriebsPersonal.Id)))
                        })
                        .Select(a => a.old != null ? UpdateExistingBetriebsPersonalItem(a.old, a.betriebsPersonal) : a.betriebsPersonal)
                        .ToList();

            if (selectedBetriebsPersonal != null && changedPersonals != null)
            {
                // Keeps only the selected entries whose Id still appears in the changed list, and
                // keeps the selected instances rather than the new ones.
                SelectedBetriebsPersonal = new ObservableCollection<BetriebsPersonal>(selectedBetriebsPersonal.Join(
                    changedPersonals,
                    sbp => sbp.Id,
                    bp => bp.Id,
                    (sbp, bp) => sbp));
            }

            // The present and responsible persons are the same objects after an in-place update,
            // so their setters would not fire; RaiseKompletterNameChanged is called on them for
            // that reason.
            if (SelectedAnwesender != null)
            {
                SelectedAnwesender.RaiseKompletterNameChanged();
            }

            if (SelectedVerantwortlicher != null)
            {
                SelectedVerantwortlicher.RaiseKompletterNameChanged();
            }
        }

        /// <summary>
        /// UpdateBetriebsPersonalItem. Auto maps the properties of the updated personal instance onto the existing instance.
        /// </summary>
        /// <param name="exisiting">Existing BetriebsPersonal object.</param>
        /// <param name="updatedBetriebsPersonal">Updated BetriebsPersonal object.</param>
        /// <returns>The updated existing personal instance.</returns>
        private BetriebsPersonal UpdateExistingBetriebsPersonalItem(BetriebsPersonal exisiting, BetriebsPersonal updatedBetriebsPersonal)
        {
            // Copies every mapped member from the updated object onto the existing one, except
            // Betrieb and Anrede2, which the constructor's map leaves out.
            Mapper.Map(updatedBetriebsPersonal, exisiting);
            return exisiting;
        }
        #endregion
    }
}
