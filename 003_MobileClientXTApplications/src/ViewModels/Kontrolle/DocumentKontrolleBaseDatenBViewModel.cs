/*
 * Backs an IDocumentKontrolleBaseDatenBView with bindable properties for a KontrolleBase record:
 * samples, Nachkontrolle and Wiedervorlage periods and dates, travel and time effort, fees,
 * selected Merkblaetter and QM-Arbeitsanweisungen, and remarks. Each setter stores its value and
 * raises PropertyChanged only when the value differs, and two setters derive other values: the
 * sample flag adjusts the sample count, and the Nachkontrolle date rewrites its time-of-day text.
 * BindToViewModel copies a KontrolleBase into these properties, sometimes writing fields directly
 * to skip notifications and derived updates. BindToModel writes the values back into the same
 * instance, building DeadLine objects from unit and value and joining the date with the time text.
 * The two catalog properties must be set before InitialValues or BindToViewModel, since both build
 * the selection collections from them.
 */
using MobileClientXT.Applications.Views.Kontrolle;
using MobileClientXT.Domain;
using MobileClientXT.Domain.Catalogs;
using MobileClientXT.ExtensionInterface;
using MobileClientXT.Foundation;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Waf.Applications;

namespace MobileClientXT.Applications.ViewModels.Kontrolle
{
    /// <summary>
    /// Implements IModelBinder&lt;KontrolleBase&gt; through the BindToViewModel and BindToModel
    /// pair, and IDataErrorInfo by delegating to a DataErrorSupport instance; InitialValues and
    /// both bind methods are virtual so derived view models can extend the mapping.
    /// </summary>
    public class DocumentKontrolleBaseDatenBViewModel : ViewModel<IDocumentKontrolleBaseDatenBView>, IDataErrorInfo, IModelBinder<KontrolleBase>
    {
        #region fields

        /// <summary>
        /// Created in the constructor with this view model as its owner; the IDataErrorInfo members
        /// and the error text passed with ViewModelValidityChanged all read from it.
        /// </summary>
        private readonly DataErrorSupport dataErrorSupport;

        /// <summary>
        /// A public delegate field rather than an event, so callers assign or combine handlers
        /// directly; it is invoked only from the IsValid setter and is skipped while null.
        /// </summary>
        public ViewModelValidityChangedEventHandler ViewModelValidityChanged;
        /// <summary>
        /// Starts true in the constructor and is reset to true by BindToViewModel through the
        /// field, which raises neither PropertyChanged nor ViewModelValidityChanged.
        /// </summary>
        private bool isValid;

        private IEnumerable<MerkblaetterCatalogEntry> merkblaetterCatalog;
        /// <summary>
        /// The selection collections get a CollectionChanged handler in their setters, so adding or
        /// removing items re-raises PropertyChanged for the property itself.
        /// </summary>
        private ObservableCollection<MerkblaetterCatalogEntry> selectedMerkblaetter;

        private List<QmArbeitsAnweisungenCatalogEntry> qmArbeitsAnweisungenCatalog;
        private ObservableCollection<QmArbeitsAnweisungenCatalogEntry> selectedQmArbeitsAnweisungen;

        private bool isProbenEntnommen;
        /// <summary>
        /// Number of samples taken; the IsProbenEntnommen setter sets it to 0 when the flag is
        /// switched off and to at least 1 when it is switched on.
        /// </summary>
        private int probenEntnommenWert;

        private bool isNachkontrolle;
        private bool isNachkontrolleOhneTermin;
        private bool isWiederVorlage;

        private DeadLineUnit selectedDluNachkontrolle;
        private double nachkontrolleZeitraumWert;
        private String nachkontrolleBemerkung;
        /// <summary>
        /// nachkontrolleUhrzeit holds the follow-up time of day as HH:mm text, or an empty string
        /// when the date has hour and minute 0; BindToModel combines the day of nachkontrolleDate
        /// with this text.
        /// </summary>
        private DateTime nachkontrolleDate;
        private String nachkontrolleUhrzeit;

        private DeadLineUnit selectedDluWiederVorlage;
        private double wiederVorlageZeitraumWert;
        private String wiedervorlageBemerkung;
        private DateTime wiedervorlageDate;

        private bool isNiederschriftFolgt;
        private bool isLichtbilderAngefertigt;

        /// <summary>
        /// Nullable, so an empty input stays distinct from zero; these values pass to and from the
        /// model without conversion.
        /// </summary>
        private double? wegstrecke;
        private int? zeitaufwandWegstrecke;
        private int? zeitaufwand;

        private double? gebuehr;
        private bool isGebuehrenRelevant;
        private String belegnummer;
        private bool isGebuehrBezahlt;

        private String merkblaetter;
        private String bemerkung;
        private String anmerkungBericht;

        private bool isAnmerkungBericht;

        private bool isRechtschreibung;
        private bool isSendBerichtViaEmail;
        private bool isDsgvo;

        #endregion fields

        public DocumentKontrolleBaseDatenBViewModel(IDocumentKontrolleBaseDatenBView view)
            : base(view)
        {
            dataErrorSupport = new DataErrorSupport(this);
            isValid = true;
        }

        #region IDataErrorInfo

        /// <summary>
        /// Gets an error message indicating what is wrong with this object.
        /// </summary>
        string IDataErrorInfo.Error
        {
            get { return dataErrorSupport.Error; }
        }

        /// <summary>
        /// Gets the error message for the property with the given name.
        /// </summary>
        /// <param name="memberName">The name of the member to validate.</param>
        /// <returns>
        /// The error message for the property; empty or null if the property is valid.
        /// </returns>
        string IDataErrorInfo.this[string memberName]
        {
            get { return dataErrorSupport[memberName]; }
        }

        /// <summary>
        /// Gets a IDataErrorInfo support instance.
        /// </summary>
        protected DataErrorSupport DataErrorSupport
        {
            get { return dataErrorSupport; }
        }

        #endregion IDataErrorInfo

        public bool IsValid
        {
            get { return isValid; }
            set
            {
                // The equality check means ViewModelValidityChanged fires only on a real change;
                // setting false twice raises nothing the second time.
                if (isValid != value)
                {
                    isValid = value;
                    RaisePropertyChanged("IsValid");

                    // The handler gets the new state together with the current DataErrorSupport
                    // error text, so listeners can show why the view model became invalid.
                    if (ViewModelValidityChanged != null)
                        ViewModelValidityChanged(this, isValid, dataErrorSupport.Error);
                }
            }
        }

        #region properties

        public IEnumerable<MerkblaetterCatalogEntry> MerkblaetterCatalog
        {
            get { return merkblaetterCatalog; }
            set
            {
                if (merkblaetterCatalog != value)
                {
                    merkblaetterCatalog = value;
                    RaisePropertyChanged("MerkblaetterCatalog");
                }
            }
        }

        public ObservableCollection<MerkblaetterCatalogEntry> SelectedMerkblaetter
        {
            get { return selectedMerkblaetter; }
            set
            {
                if (selectedMerkblaetter != value)
                {
                    selectedMerkblaetter = value;
                    RaisePropertyChanged("SelectedMerkblaetter");

                    // Removing before adding keeps exactly one handler when a collection that was
                    // subscribed earlier is assigned again, e.g. A, then B, then A; a null
                    // selection gets no handler.
                    if (SelectedMerkblaetter != null)
                    {
                        SelectedMerkblaetter.CollectionChanged -= MerkblaetterChanged;
                        SelectedMerkblaetter.CollectionChanged += MerkblaetterChanged;
                    }
                }
            }
        }

        /// <summary>
        /// Raising PropertyChanged for the collection property on every add, remove or reset lets
        /// bindings that watch only the property, not the collection, refresh the selection.
        /// </summary>
        private void MerkblaetterChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            RaisePropertyChanged("SelectedMerkblaetter");
        }

        public List<QmArbeitsAnweisungenCatalogEntry> QmArbeitsAnweisungenCatalog
        {
            get { return qmArbeitsAnweisungenCatalog; }
            set
            {
                if (qmArbeitsAnweisungenCatalog != value)
                {
                    qmArbeitsAnweisungenCatalog = value;
                    RaisePropertyChanged("QmArbeitsAnweisungenCatalog");
                }
            }
        }

        public ObservableCollection<QmArbeitsAnweisungenCatalogEntry> SelectedQmArbeitsAnweisungen
        {
            get { return selectedQmArbeitsAnweisungen; }
            set
            {
                if (selectedQmArbeitsAnweisungen != value)
                {
                    selectedQmArbeitsAnweisungen = value;
                    RaisePropertyChanged("SelectedQmArbeitsAnweisungen");

                    // Same single-subscription pattern as SelectedMerkblaetter, for the QM
                    // selection.
                    if (SelectedQmArbeitsAnweisungen != null)
                    {
                        SelectedQmArbeitsAnweisungen.CollectionChanged -= SelectedQmArbeitsAnweisungenChanged;
                        SelectedQmArbeitsAnweisungen.CollectionChanged += SelectedQmArbeitsAnweisungenChanged;
                    }
                }
            }
        }

        private void SelectedQmArbeitsAnweisungenChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            RaisePropertyChanged("SelectedQmArbeitsAnweisungen");
        }

        public bool IsProbenEntnommen
        {
            get
            {
                return isProbenEntnommen;
            }
            set
            {
                if (isProbenEntnommen != value)
                {
                    isProbenEntnommen = value;
                    RaisePropertyChanged("IsProbenEntnommen");
                    // Keeps the count in step with the flag: switching on leaves a count above 1
                    // unchanged and turns 0 or 1 into 1, e.g. 3 stays 3 and 0 becomes 1; switching
                    // off sets 0. The setter only runs on a change, so assigning the current flag
                    // value leaves the count untouched.
                    ProbenEntnommenWert = isProbenEntnommen ? ((ProbenEntnommenWert > 1) ? ProbenEntnommenWert : 1) : 0;
                }
            }
        }

        public int ProbenEntnommenWert
        {
            get
            {
                return probenEntnommenWert;
            }
            set
            {
                // Setting the count does not update IsProbenEntnommen; the flag follows the count
                // only where BindToViewModel derives it on load.
                if (probenEntnommenWert != value)
                {
                    probenEntnommenWert = value;
                    RaisePropertyChanged("ProbenEntnommenWert");
                }
            }
        }

        public bool IsNachkontrolle
        {
            get
            {
                return isNachkontrolle;
            }
            set
            {
                if (isNachkontrolle != value)
                {
                    isNachkontrolle = value;
                    RaisePropertyChanged("IsNachkontrolle");
                }
            }
        }

        public bool IsNachkontrolleOhneTermin
        {
            get
            {
                return isNachkontrolleOhneTermin;
            }
            set
            {
                if (isNachkontrolleOhneTermin != value)
                {
                    isNachkontrolleOhneTermin = value;
                    RaisePropertyChanged("IsNachkontrolleOhneTermin");
                }
            }
        }

        public bool IsWiederVorlage
        {
            get
            {
                return isWiederVorlage;
            }
            set
            {
                if (isWiederVorlage != value)
                {
                    isWiederVorlage = value;
                    RaisePropertyChanged("IsWiederVorlage");
                }
            }
        }

        public Func<int?> CalcZeitaufwand
        {
            get;
            set;
        }

        public virtual bool IsAuftragEnabled
        {
            get;
            set;
        }

        public DeadLineUnit SelectedDluNachkontrolle
        {
            get { return selectedDluNachkontrolle; }
            set
            {
                if (selectedDluNachkontrolle != value)
                {
                    selectedDluNachkontrolle = value;
                    RaisePropertyChanged("SelectedDluNachkontrolle");
                }
            }
        }

        public double NachkontrolleZeitraumWert
        {
            get { return nachkontrolleZeitraumWert; }
            set
            {
                if (nachkontrolleZeitraumWert != value)
                {
                    nachkontrolleZeitraumWert = value;
                    RaisePropertyChanged("NachkontrolleZeitraumWert");
                }
            }
        }

        public String NachkontrolleBemerkung
        {
            get { return nachkontrolleBemerkung; }
            set
            {
                if (nachkontrolleBemerkung != value)
                {
                    nachkontrolleBemerkung = value;
                    RaisePropertyChanged("NachkontrolleBemerkung");
                }
            }
        }

        public DateTime NachkontrolleDate
        {
            get { return nachkontrolleDate; }
            set
            {
                // A change also rewrites NachkontrolleUhrzeit from the date's hour and minute:
                // 14:05 gives "14:05", 09:30 gives "09:30", and a date at 00:00 with any seconds
                // gives an empty string, so midnight reads the same as no time. The format index
                // 00 is index 0, so both items format the same date.
                if (nachkontrolleDate != value)
                {
                    nachkontrolleDate = value;
                    RaisePropertyChanged("NachkontrolleDate");

                    // INFO: SPECIALCASE, when >no time< is set, the time will be zero
                    // Maybe z.b. for notifications (e.g. remind me tomorrosw the WHOLE day is fired)
                    if (nachkontrolleDate.Hour != 0 || nachkontrolleDate.Minute != 0)
                        NachkontrolleUhrzeit = String.Format("{00:HH}:{00:mm}", nachkontrolleDate);
                    else
                        NachkontrolleUhrzeit = "";

                }
            }
        }

        public String NachkontrolleUhrzeit
        {
            get { return nachkontrolleUhrzeit; }
            set
            {
                // Plain text, not checked here; BindToModel parses it with DateTime.TryParse and
                // stores a null follow-up date when it is empty.
                if (nachkontrolleUhrzeit != value)
                {
                    nachkontrolleUhrzeit = value;
                    RaisePropertyChanged("NachkontrolleUhrzeit");
                }
            }
        }

        public DeadLineUnit SelectedDluWiederVorlage
        {
            get { return selectedDluWiederVorlage; }
            set
            {
                if (selectedDluWiederVorlage != value)
                {
                    selectedDluWiederVorlage = value;
                    RaisePropertyChanged("SelectedDluWiederVorlage");
                }
            }
        }

        public double WiederVorlageZeitraumWert
        {
            get { return wiederVorlageZeitraumWert; }
            set
            {
                if (wiederVorlageZeitraumWert != value)
                {
                    wiederVorlageZeitraumWert = value;
                    RaisePropertyChanged("WiederVorlageZeitraumWert");
                }
            }
        }

        public String WiedervorlageBemerkung
        {
            get { return wiedervorlageBemerkung; }
            set
            {
                if (wiedervorlageBemerkung != value)
                {
                    wiedervorlageBemerkung = value;
                    RaisePropertyChanged("WiedervorlageBemerkung");
                }
            }
        }

        public DateTime WiedervorlageDate
        {
            get { return wiedervorlageDate; }
            set
            {
                // Unlike NachkontrolleDate, this setter derives no time-of-day text from the date.
                if (wiedervorlageDate != value)
                {
                    wiedervorlageDate = value;
                    RaisePropertyChanged("WiedervorlageDate");
                }
            }
        }

        public bool IsNiederschriftFolgt
        {
            get
            {
                return isNiederschriftFolgt;
            }
            set
            {
                if (isNiederschriftFolgt != value)
                {
                    isNiederschriftFolgt = value;
                    RaisePropertyChanged("IsNiederschriftFolgt");
                }
            }
        }

        public bool IsLichtbilderAngefertigt
        {
            get
            {
                return isLichtbilderAngefertigt;
            }
            set
            {
                if (isLichtbilderAngefertigt != value)
                {
                    isLichtbilderAngefertigt = value;
                    RaisePropertyChanged("IsLichtbilderAngefertigt");
                }
            }
        }

        public double? Wegstrecke
        {
            get { return wegstrecke; }
            set
            {
                if (wegstrecke != value)
                {
                    wegstrecke = value;
                    RaisePropertyChanged("Wegstrecke");
                }
            }
        }

        public int? ZeitaufwandWegstrecke
        {
            get
            {
                return zeitaufwandWegstrecke;
            }
            set
            {
                if (zeitaufwandWegstrecke != value)
                {
                    zeitaufwandWegstrecke = value;
                    RaisePropertyChanged("ZeitaufwandWegstrecke");
                }
            }
        }

        public int? Zeitaufwand
        {
            get
            {
                return zeitaufwand;
            }
            set
            {
                if (zeitaufwand != value)
                {
                    zeitaufwand = value;
                    RaisePropertyChanged("Zeitaufwand");
                }
            }
        }

        public double? Gebuehr
        {
            get
            {
                return gebuehr;
            }
            set
            {
                if (gebuehr != value)
                {
                    gebuehr = value;
                    RaisePropertyChanged("Gebuehr");
                }
            }
        }

        public bool IsGebuehrenRelevant
        {
            get
            {
                return isGebuehrenRelevant;
            }
            set
            {
                if (isGebuehrenRelevant != value)
                {
                    isGebuehrenRelevant = value;
                    RaisePropertyChanged("IsGebuehrenRelevant");
                }
            }
        }

        public String BelegNummer
        {
            get { return belegnummer; }
            set
            {
                if (belegnummer != value)
                {
                    belegnummer = value;
                    RaisePropertyChanged("BelegNummer");
                }
            }
        }
        public bool IsGebuehrBezahlt
        {
            get
            {
                return isGebuehrBezahlt;
            }
            set
            {
                if (isGebuehrBezahlt != value)
                {
                    isGebuehrBezahlt = value;
                    RaisePropertyChanged("IsGebuehrBezahlt");
                }
            }
        }

        public String Merkblaetter
        {
            get { return merkblaetter; }
            set
            {
                if (merkblaetter != value)
                {
                    merkblaetter = value;
                    RaisePropertyChanged("Merkblaetter");
                }
            }
        }

        public String Bemerkung
        {
            get { return bemerkung; }
            set
            {
                if (bemerkung != value)
                {
                    bemerkung = value;
                    RaisePropertyChanged("Bemerkung");
                }
            }
        }

        public String AnmerkungBericht
        {
            get { return anmerkungBericht; }
            set
            {
                if (anmerkungBericht != value)
                {
                    anmerkungBericht = value;
                    RaisePropertyChanged("AnmerkungBericht");
                }
            }
        }

        public bool IsAnmerkungBericht
        {
            get
            {
                return isAnmerkungBericht;
            }
            set
            {
                if (isAnmerkungBericht != value)
                {
                    isAnmerkungBericht = value;
                    RaisePropertyChanged("IsAnmerkungBericht");
                }
            }
        }

        public bool IsRechtschreibung
        {
            get
            {
                return isRechtschreibung;
            }
            set
            {
                if (isRechtschreibung != value)
                {
                    isRechtschreibung = value;
                    RaisePropertyChanged("IsRechtschreibung");
                }
            }
        }

        public bool IsSendBerichtViaEmail
        {
            get
            {
                return isSendBerichtViaEmail;
            }
            set
            {
                if (isSendBerichtViaEmail != value)
                {
                    isSendBerichtViaEmail = value;
                    RaisePropertyChanged("IsSendBerichtViaEmail");
                }
            }
        }

        public bool IsDsgvo
        {
            get
            {
                return isDsgvo;
            }
            set
            {
                if (isDsgvo != value)
                {
                    isDsgvo = value;
                    RaisePropertyChanged("IsDsgvo");
                }
            }
        }

        #endregion properties

        /// <summary>
        /// Prepares an empty form. The selection collections are built from the current catalogs
        /// with null in place of a model list, so MerkblaetterCatalog and
        /// QmArbeitsAnweisungenCatalog must be assigned first. Both dates start at the current
        /// time; because NachkontrolleDate goes through its setter, NachkontrolleUhrzeit becomes
        /// the current HH:mm, or empty if the call falls within the minute after midnight.
        /// </summary>
        public virtual void InitialValues()
        {
            SelectedMerkblaetter = ViewModelHelper.InitalizeObservableCollection<MerkblaetterCatalogEntry>(null, MerkblaetterCatalog, false);
            SelectedQmArbeitsAnweisungen = ViewModelHelper.InitalizeObservableCollection<QmArbeitsAnweisungenCatalogEntry>(null, QmArbeitsAnweisungenCatalog, false);

            WiedervorlageDate = DateTime.Now;
            NachkontrolleDate = DateTime.Now;
        }

        /// <summary>
        /// Loads a KontrolleBase into the view model. Most values go through their setters so the
        /// view is notified, but several fields are written directly, which skips both
        /// PropertyChanged and any derived update in the setter.
        /// </summary>
        public virtual void BindToViewModel(KontrolleBase instance)
        {
            // Written through the field, so no validity event is raised while loading.
            isValid = true;

            // Bindings Begin

            IsNiederschriftFolgt = instance.IsNiederschriftFolgt;
            IsLichtbilderAngefertigt = instance.IsLichtbilderAngefertigt;

            IsGebuehrenRelevant = instance.IsGebuehrenRelevant;
            BelegNummer = instance.BelegNummer;

            // The flag is set first because its setter may overwrite the count with 1 or 0; the
            // next line then writes the stored count. A stored 4 ends as flag true and count 4,
            // and a stored 0 ends as flag false and count 0.
            IsProbenEntnommen = (instance.AnzahlEntnommeneProben > 0);
            ProbenEntnommenWert = instance.AnzahlEntnommeneProben;


            // The time text comes from NachkontrolleDatum by the same rule as the
            // NachkontrolleDate setter: 16:45 becomes "16:45", while a missing date or a 00:00
            // time becomes empty. Both this text and nachkontrolleDate below are written to
            // fields, so the setter cannot replace the text with a time taken from another date.
            if (instance.NachkontrolleDatum != null && (instance.NachkontrolleDatum.Value.Hour != 0 || instance.NachkontrolleDatum.Value.Minute != 0))
                nachkontrolleUhrzeit = String.Format("{00:HH}:{00:mm}", instance.NachkontrolleDatum.Value);
            else
                nachkontrolleUhrzeit = "";

            // INFO: Defaultvalue probably punch...
            if (instance.NachkontrolleZeitraum != null && (instance.NachkontrolleZeitraum.ConvertToDays > 0 || instance.NachkontrolleZeitraum.Unit == DeadLineUnit.dluNow))
            {
                // A stored period counts as set when its ConvertToDays is above 0 or its unit is
                // dluNow, which is accepted with any value; a null period falls to the else
                // branch. The unit is written to the field, so no PropertyChanged is raised for
                // SelectedDluNachkontrolle.
                selectedDluNachkontrolle = instance.NachkontrolleZeitraum.Unit;
                NachkontrolleZeitraumWert = instance.NachkontrolleZeitraum.Value;
                // If NachkontrolleDatum is null in this branch, nachkontrolleDate keeps the value
                // it held before this call.
                IsNachkontrolle = true;
                // The stored follow-up date is written to the field, so the controller does not
                // turn the stored period into hours.
                if (instance.NachkontrolleDatum != null)
                    nachkontrolleDate = instance.NachkontrolleDatum.Value;
            }
            else
            {
                selectedDluNachkontrolle = DeadLineUnit.dluNow;
                NachkontrolleZeitraumWert = 0;
                IsNachkontrolle = false;
                // With no period, the date starts at the Kontrolle's StartTime; writing the field
                // instead of NachkontrolleDate keeps the time text taken from NachkontrolleDatum
                // above rather than from StartTime.
                nachkontrolleDate = instance.StartTime;
            }

            // INFO: Defaultvalue probably punch...
            if (instance.WiedervorlageZeitraum != null && (instance.WiedervorlageZeitraum.ConvertToDays > 0 || instance.WiedervorlageZeitraum.Unit == DeadLineUnit.dluNow))
            {
                // Same rule as for Nachkontrolle. No stored Wiedervorlage date is read, so in this
                // branch wiedervorlageDate keeps its previous value.
                selectedDluWiederVorlage = instance.WiedervorlageZeitraum.Unit;
                WiederVorlageZeitraumWert = instance.WiedervorlageZeitraum.Value;
                IsWiederVorlage = true;
            }
            else
            {
                selectedDluWiederVorlage = DeadLineUnit.dluNow;
                WiederVorlageZeitraumWert = 0;
                IsWiederVorlage = false;
                // As for Nachkontrolle, an unset period starts the date at StartTime, written to
                // the field without notification.
                wiedervorlageDate = instance.StartTime;
            }

            NachkontrolleBemerkung = instance.BemerkungNachkontrolle;
            IsNachkontrolleOhneTermin = instance.IsNachkontrolleOhneTermin;
            IsNachkontrolle = IsNachkontrolle;
            WiedervorlageBemerkung = instance.BemerkungWiedervorlage;

            // Rebuilds the selection collections from the stored lists against the current
            // catalogs; assigning a new non-null collection also attaches the change handler in
            // the setter.
            SelectedMerkblaetter = ViewModelHelper.InitalizeObservableCollection<MerkblaetterCatalogEntry>(instance.Merkblaetter, MerkblaetterCatalog, false);
            SelectedQmArbeitsAnweisungen = ViewModelHelper.InitalizeObservableCollection<QmArbeitsAnweisungenCatalogEntry>(instance.QmArbeitsAnweisungen, QmArbeitsAnweisungenCatalog, false);

            // Nullable values pass through unchanged, so empty travel, time or fee fields stay
            // empty in the form.
            Wegstrecke = instance.WegstreckeKM;
            ZeitaufwandWegstrecke = instance.ZeitaufwandWegstreckeMinuten;
            Zeitaufwand = instance.ZeitaufwandMinuten;
            Gebuehr = instance.Gebuehr;
            IsGebuehrBezahlt = instance.IsGebuehrBezahlt;
            Bemerkung = instance.Bemerkung;
            AnmerkungBericht = instance.AnmerkungBericht;

            // INFO: Task Document Email Versand
            IsSendBerichtViaEmail = instance.IsEmailVersand;

            // Bindings End
        }

        /// <summary>
        /// Writes the view model back into the given instance and returns that same instance. Most
        /// values are read from the backing fields, so no setter logic runs here.
        /// </summary>
        public virtual KontrolleBase BindToModel(KontrolleBase instance)
        {
            instance.IsNiederschriftFolgt = isNiederschriftFolgt;
            instance.IsLichtbilderAngefertigt = isLichtbilderAngefertigt;

            // Only the count is stored; on the next load the flag is derived again from count > 0.
            instance.AnzahlEntnommeneProben = probenEntnommenWert;
            instance.IsGebuehrenRelevant = isGebuehrenRelevant;
            instance.BelegNummer = belegnummer;

            // Nachkontrolle setzen, wenn Nachkontrolle Wert höher 0 oder
            if ((NachkontrolleZeitraumWert > 0 || selectedDluNachkontrolle == DeadLineUnit.dluNow) && IsNachkontrolle)
            {
                instance.NachkontrolleZeitraum = new DeadLine()
                {
                    Unit = selectedDluNachkontrolle,
                    Value = NachkontrolleZeitraumWert
                };

                // Wenn NachkontrolleUhrzeit
                DateTime uhrzeit;
                // With time text, the stored date is the day of NachkontrolleDate plus the parsed
                // hour and minute, with seconds 0: any day at 00:00 with text "08:15" gives that
                // day at 08:15:00. If DateTime.TryParse cannot read the text under the current
                // culture, NachkontrolleDatum keeps the value the instance already had. Empty text
                // stores null, so only the period remains, which matches how a 00:00 time is read
                // back as no time.
                if (!String.IsNullOrEmpty(NachkontrolleUhrzeit))
                {
                    if (DateTime.TryParse(NachkontrolleUhrzeit, out uhrzeit))
                        instance.NachkontrolleDatum = new DateTime(NachkontrolleDate.Year, NachkontrolleDate.Month, NachkontrolleDate.Day, uhrzeit.Hour, uhrzeit.Minute, 0);
                }
                else
                    instance.NachkontrolleDatum = null;
            }
            else
            {
                instance.NachkontrolleZeitraum = null;
                instance.NachkontrolleDatum = null;
            }

            // The remark and the IsNachkontrolleOhneTermin flag are written whether or not a
            // Nachkontrolle period is stored.
            instance.BemerkungNachkontrolle = nachkontrolleBemerkung;
            instance.IsNachkontrolleOhneTermin = isNachkontrolleOhneTermin;

            // Wiedervorlage setzen, wenn Wiedervorlage Wert höher 0 oder
            if ((WiederVorlageZeitraumWert > 0 || selectedDluWiederVorlage == DeadLineUnit.dluNow) && IsWiederVorlage)
            {
                // Same rule as for Nachkontrolle, but only the period is stored; no Wiedervorlage
                // date is written to the model.
                instance.WiedervorlageZeitraum = new DeadLine()
                {
                    Unit = selectedDluWiederVorlage,
                    Value = WiederVorlageZeitraumWert
                };
            }
            else
            {
                instance.WiedervorlageZeitraum = null;
            }

            instance.BemerkungWiedervorlage = wiedervorlageBemerkung;

            // The selections are copied into new lists, so later edits to the observable
            // collections do not change the model's lists; a null selection stores null.
            instance.Merkblaetter = (selectedMerkblaetter != null) ? new List<MerkblaetterCatalogEntry>(selectedMerkblaetter) : null;
            instance.QmArbeitsAnweisungen = (selectedQmArbeitsAnweisungen != null) ? new List<QmArbeitsAnweisungenCatalogEntry>(selectedQmArbeitsAnweisungen) : null;

            instance.WegstreckeKM = wegstrecke;
            instance.ZeitaufwandWegstreckeMinuten = zeitaufwandWegstrecke;
            instance.ZeitaufwandMinuten = zeitaufwand;
            instance.Gebuehr = gebuehr;
            instance.IsGebuehrBezahlt = isGebuehrBezahlt;

            instance.Bemerkung = bemerkung;
            instance.AnmerkungBericht = anmerkungBericht;

            // INFO: Task Document Email Versand
            instance.IsEmailVersand = IsSendBerichtViaEmail;

            // INFO: Update
            // StartTime wird nicht mehr von der UI übernommen, sondern ist im Panelrechner das aktuelle
            // SystemNow zum Zeitpunkt der Auswahl der Tätigkeitsart, danach wird sie nicht mehr verändert
            // Wenn eine Tätigkeit manuell angelegt wird, wird sie beim Erstellen auf das bestmögliche
            // korrekte Datum (mit vorhandener Relation) von der Domain/Persistence gesetzt, ansonsten ist
            // auch hier das aktuelle SystemNow gültig

            // EndTime wird nach wie vor berechnet wenn der Bericht fertig ist

            // ZeitaufwandInMinuten wird von der UI übernommen
            return instance;
        }
    }
}
