/*
 * Holds the fields of a sampling form as change-notifying properties and moves them between the
 * form and an LmProbenahme domain object. BindToViewModel copies the account and Betrieb directly,
 * then fills the attributed form properties from a property group stored in the domain object's
 * extended properties. BindToModel writes the same two values back and stores a freshly serialized
 * group. Both directions key the group by the runtime type's full name, so a read finds what an
 * earlier write stored.
 */
using MobileClientXT.Persistence.Repositories;
using System;
using MobileClientXT.ExtensionInterface.Shared;
using MobileClientXT.Domain;
using MobileClientXT.Foundation.PropterySerialization;

namespace MobileClientXT.Extensions.braroRo.frittierfett
{
    public class AttachmentFormHEFrittierfettViewModel : DocumentLmProbenahmeBase 
    {
        /// <summary>
        /// Not carried through the property group: this value has no serialization attribute and is
        /// copied straight from and to lmProbenahme.Betrieb.
        /// </summary>
        private Betrieb
            entnahmeBetrieb;

        /// <summary>
        /// View and repository go straight to the base class and no form field is set here. Values
        /// come from BindToViewModel and, for new forms, from InitialValues.
        /// </summary>
        public AttachmentFormHEFrittierfettViewModel(ILmProbenahmeView view, ICatalogEntryRepository catalogEntryRepository) : base(view, catalogEntryRepository)
		{
        }

        public Betrieb EntnahmeBetrieb
        {
            get { return entnahmeBetrieb; }
            // Like every setter in this class, assigning the current value raises no
            // PropertyChanged, so a binding that writes back the same value causes no extra
            // notification.
            set { if (entnahmeBetrieb != value) { entnahmeBetrieb = value; RaisePropertyChanged("EntnahmeBetrieb"); } }
        }
        #region Formularfelder

        private bool
	    gaststaette;
	    /// <summary>
	    /// Every form field below carries this attribute with IsExportProperty set to false. That
	    /// attribute separates them from EntnahmeBetrieb and CurrentAccount, which travel to the
	    /// domain object by direct assignment.
	    /// </summary>
	    [SerializeModelProperty(IsExportProperty = false)]
        public bool Gaststaette
        {
            get { return gaststaette; }
            set { if (gaststaette != value) { gaststaette = value; RaisePropertyChanged("Gaststaette"); } }
        }
        private bool
	    imbiss;
	    [SerializeModelProperty(IsExportProperty = false)]
        public bool Imbiss
        {
            get { return imbiss; }
            set { if (imbiss != value) { imbiss = value; RaisePropertyChanged("Imbiss"); } }
        }
        private bool
	    baeckerei;
		[SerializeModelProperty(IsExportProperty = false)]
        public bool Baeckerei
        {
            get { return baeckerei; }
            set { if (baeckerei != value) { baeckerei = value; RaisePropertyChanged("Baeckerei"); } }
        }
        private bool
	    sonstige;
		[SerializeModelProperty(IsExportProperty = false)]
        public bool Sonstige
        {
            get { return sonstige; }
            set { if (sonstige != value) { sonstige = value; RaisePropertyChanged("Sonstige"); } }
        }
        private bool
	    pflanzenfett;
		[SerializeModelProperty(IsExportProperty = false)]
        public bool Pflanzenfett
        {
            get { return pflanzenfett; }
            set { if (pflanzenfett != value) { pflanzenfett = value; RaisePropertyChanged("Pflanzenfett"); } }
        }
        private bool
	    pflanzenoel;
		[SerializeModelProperty(IsExportProperty = false)]
        public bool Pflanzenoel
        {
            get { return pflanzenoel; }
            set { if (pflanzenoel != value) { pflanzenoel = value; RaisePropertyChanged("Pflanzenoel"); } }
        }
        private bool
	    tierfett;
		[SerializeModelProperty(IsExportProperty = false)]
        public bool Tierfett
        {
            get { return tierfett; }
            set { if (tierfett != value) { tierfett = value; RaisePropertyChanged("Tierfett"); } }
        }
        private bool
	    gehaertet;
		[SerializeModelProperty(IsExportProperty = false)]
        public bool Gehaertet
        {
            get { return gehaertet; }
            set { if (gehaertet != value) { gehaertet = value; RaisePropertyChanged("Gehaertet"); } }
        }
        private bool
	    ungehaertet;
		[SerializeModelProperty(IsExportProperty = false)]
        public bool Ungehaertet
        {
            get { return ungehaertet; }
            set { if (ungehaertet != value) { ungehaertet = value; RaisePropertyChanged("Ungehaertet"); } }
        }
        private bool
	    fettmischung;
		[SerializeModelProperty(IsExportProperty = false)]
        public bool Fettmischung
        {
            get { return fettmischung; }
            set { if (fettmischung != value) { fettmischung = value; RaisePropertyChanged("Fettmischung"); } }
        }
        /// <summary>
        /// Strings compare by value, so setting equal text is ignored. Null and the empty string
        /// differ, however, and switching between them does raise a notification.
        /// </summary>
        private string
	    farbe;
		[SerializeModelProperty(IsExportProperty = false)]
        public string Farbe
        {
            get { return farbe; }
            set { if (farbe != value) { farbe = value; RaisePropertyChanged("Farbe"); } }
        }
        private string
	    geruch;
		[SerializeModelProperty(IsExportProperty = false)]
        public string Geruch
        {
            get { return geruch; }
            set { if (geruch != value) { geruch = value; RaisePropertyChanged("Geruch"); } }
        }
        /// <summary>
        /// RauchJa and RauchNein are independent flags, as are FriteuseJa and FriteuseNein. Nothing
        /// in this class keeps only one flag of a pair set.
        /// </summary>
        private bool
	    rauchJa;
		[SerializeModelProperty(IsExportProperty = false)]
        public bool RauchJa
        {
            get { return rauchJa; }
            set { if (rauchJa != value) { rauchJa = value; RaisePropertyChanged("RauchJa"); } }
        }
        private bool
	    rauchNein;
		[SerializeModelProperty(IsExportProperty = false)]
        public bool RauchNein
        {
            get { return rauchNein; }
            set { if (rauchNein != value) { rauchNein = value; RaisePropertyChanged("RauchNein"); } }
        }
        private bool
	    friteuseJa;
		[SerializeModelProperty(IsExportProperty = false)]
        public bool FriteuseJa
        {
            get { return friteuseJa; }
            set { if (friteuseJa != value) { friteuseJa = value; RaisePropertyChanged("FriteuseJa"); } }
        }
        private bool
	    friteuseNein;
		[SerializeModelProperty(IsExportProperty = false)]
        public bool FriteuseNein
        {
            get { return friteuseNein; }
            set { if (friteuseNein != value) { friteuseNein = value; RaisePropertyChanged("FriteuseNein"); } }
        }
        private string
	    lebensmittel;
		[SerializeModelProperty(IsExportProperty = false)]
        public string Lebensmittel
        {
            get { return lebensmittel; }
            set { if (lebensmittel != value) { lebensmittel = value; RaisePropertyChanged("Lebensmittel"); } }
        }
        private bool
	    tempMessung;
		[SerializeModelProperty(IsExportProperty = false)]
        public bool TempMessung
        {
            get { return tempMessung; }
            set { if (tempMessung != value) { tempMessung = value; RaisePropertyChanged("TempMessung"); } }
        }
        private bool
	    thermostat;
		[SerializeModelProperty(IsExportProperty = false)]
        public bool Thermostat
        {
            get { return thermostat; }
            set { if (thermostat != value) { thermostat = value; RaisePropertyChanged("Thermostat"); } }
        }
        /// <summary>
        /// Decimal fields start at 0 until they are set or deserialized, so an untouched form
        /// stores 0. Decimal equality ignores scale: changing 60.0 to 60.00 counts as no change and
        /// raises nothing.
        /// </summary>
        private decimal
	    temperaturmessungC;
		[SerializeModelProperty(IsExportProperty = false)]
        public decimal TemperaturmessungC
        {
            get { return temperaturmessungC; }
            set { if (temperaturmessungC != value) { temperaturmessungC = value; RaisePropertyChanged("TemperaturmessungC"); } }
        }
        /// <summary>
        /// Like TemperaturmessungC, this value is not tied to its flag: unchecking Thermostat keeps
        /// the stored number.
        /// </summary>
        private decimal
	    thermostatC;
		[SerializeModelProperty(IsExportProperty = false)]
        public decimal ThermostatC
        {
            get { return thermostatC; }
            set { if (thermostatC != value) { thermostatC = value; RaisePropertyChanged("ThermostatC"); } }
        }
        private bool
	    tpm;
		[SerializeModelProperty(IsExportProperty = false)]
        public bool Tpm
        {
            get { return tpm; }
            set { if (tpm != value) { tpm = value; RaisePropertyChanged("Tpm"); } }
        }
        /// <summary>
        /// Independent of the Tpm flag; clearing the flag leaves this value as it was.
        /// </summary>
        private decimal
	    tmpProzent;
		[SerializeModelProperty(IsExportProperty = false)]
        public decimal TmpProzent
        {
            get { return tmpProzent; }
            set { if (tmpProzent != value) { tmpProzent = value; RaisePropertyChanged("TmpProzent"); } }
        }
        /// <summary>
        /// The usage durations and Arbeitsende are free text, so no format or range is checked
        /// here.
        /// </summary>
        private string
	    durchBenutzungsdauer;
		[SerializeModelProperty(IsExportProperty = false)]
        public string DurchBenutzungsdauer
        {
            get { return durchBenutzungsdauer; }
            set { if (durchBenutzungsdauer != value) { durchBenutzungsdauer = value; RaisePropertyChanged("DurchBenutzungsdauer"); } }
        }
        private string
	    tatBenutzungsdauer;
		[SerializeModelProperty(IsExportProperty = false)]
        public string TatBenutzungsdauer
        {
            get { return tatBenutzungsdauer; }
            set { if (tatBenutzungsdauer != value) { tatBenutzungsdauer = value; RaisePropertyChanged("TatBenutzungsdauer"); } }
        }
        private string
	    arbeitsende;
		[SerializeModelProperty(IsExportProperty = false)]
        public string Arbeitsende
        {
            get { return arbeitsende; }
            set { if (arbeitsende != value) { arbeitsende = value; RaisePropertyChanged("Arbeitsende"); } }
        }
        private string
	    bemerkungen;
		[SerializeModelProperty(IsExportProperty = false)]
        public string Bemerkungen
        {
            get { return bemerkungen; }
            set { if (bemerkungen != value) { bemerkungen = value; RaisePropertyChanged("Bemerkungen"); } }
        }
        /// <summary>
        /// Nullable so that a form can carry no date. The lifted comparison treats null to null as
        /// unchanged and null to a value as a change.
        /// </summary>
        private DateTime?
        entnahmeDatum;
        [SerializeModelProperty(IsExportProperty = false)]
        public DateTime? EntnahmeDatum
        {
            get { return entnahmeDatum; }
            set { if (entnahmeDatum != value) { entnahmeDatum = value; RaisePropertyChanged("EntnahmeDatum"); } }
        }

        #endregion


        /// <summary>
        /// Formulardaten aus Domain-Objekt lesen und an die Felder des FormControls binden
        /// </summary>
        public override void BindToViewModel(LmProbenahme lmProbenahme)
		{
            currentLmProbenahme = lmProbenahme;

            // Account and Betrieb go through the property setters, so bound controls are notified
            // of them as well.
            this.CurrentAccount = lmProbenahme.Account;
            this.EntnahmeBetrieb = lmProbenahme.Betrieb;

            // Formularwerte lesen:
            ModelPropertySerializationService.Deserialize(lmProbenahme.ExtendedPropertiesContainer.GetPropertyGroup(this.GetType().FullName), this);
        }

        /// <summary>
        /// Formulardaten von den Bindungen der FormControls an das Domain-Objekt schreiben
        /// </summary>
        public override void BindToModel(LmProbenahme lmProbenahme)
		{
            // Writes back the same three pieces that BindToViewModel reads: the account, Betrieb
            // and the serialized form group.
            lmProbenahme.Account = this.CurrentAccount;
			lmProbenahme.Betrieb = EntnahmeBetrieb;
            // The group name is this.GetType().FullName, which matches the lookup in
            // BindToViewModel. Renaming or moving the class changes the key, so groups saved under
            // the old name are no longer read back.
            lmProbenahme.ExtendedPropertiesContainer.AddPropertyGroup(ModelPropertySerializationService.Serialize(this), this.GetType().FullName);
		}

        /// <summary>
        /// Startwerte im FormControl initialisieren
        /// </summary>
        public override void InitialValues()
		{
            // DateTime.Now gives local time including the time of day. The provider calls this
            // only in new mode, after BindToViewModel, so a new form gets the current moment even
            // if a stored group held a date.
            EntnahmeDatum = DateTime.Now;
        }
        
    }
}
