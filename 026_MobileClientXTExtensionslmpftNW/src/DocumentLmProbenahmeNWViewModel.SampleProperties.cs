namespace MobileClientXT.Extensions.lmpftNW
{
    using System;
    using System.Linq;

    using MobileClientXT.Domain;
    using MobileClientXT.Domain.Catalogs;
    using MobileClientXT.ExtensionInterface.Shared;
    using MobileClientXT.Foundation.PropterySerialization;

    public partial class DocumentLmProbenahmeNWViewModel : DocumentLmProbenahmeBase
    {
        #region Fields

        /// <summary>
        /// Fields carry SerializeModelProperty either with IsExportProperty = false or with the
        /// default. The default is kept only on losNr, chargenNr, selbstbedienungJa,
        /// isGebuehrenpflichtig, verbrauchsTemperatur, kernTemperatur, vorratsmenge, entnahmeortGKZ
        /// and bezugsquelleGKZ. Fields such as loggerNummer, bezeichnung, lagerTemperatur and
        /// bemerkung have no attribute at all. Changing an attribute changes what that serializer
        /// sees.
        /// </summary>
        bool isAnalysenangaben = false;

#if false // repeats the fields of DocumentLmProbenahmeNWViewModel.cs (CS0102) and puts SerializeModelProperty on fields (CS0592); the .cs copy is built
        /// <summary>
        /// DateTime defaults to DateTime.MinValue, so an unset sampling date reads as 01.01.0001
        /// rather than as empty. Date and time are held in two separate values.
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        DateTime entnahmeDatum;

        [SerializeModelProperty(IsExportProperty = false)]
        DateTime entnahmeUhrzeit;

        /// <summary>
        /// losNr, chargenNr, loggerNummer, nachprobeZuNummer and externeProbenKennung start as
        /// empty strings; the other strings start as null. Assigning "" to a field that is still
        /// null counts as a change and raises PropertyChanged.
        /// </summary>
        [SerializeModelProperty]
        string losNr = string.Empty;

        [SerializeModelProperty]
        string chargenNr = string.Empty;

        [SerializeModelProperty]
        bool selbstbedienungJa = false;

        [SerializeModelProperty(IsExportProperty = false)]
        string internerBearbeitungsvermerk;

        [SerializeModelProperty(IsExportProperty = false)]
        bool isDurchPost = false;

        [SerializeModelProperty(IsExportProperty = false)]
        bool isDurchAmt = false;

        [SerializeModelProperty(IsExportProperty = false)]
        bool isDurchKurier = false;

        [SerializeModelProperty(IsExportProperty = false)]
        bool isGekuehltGefroren = false;

        [SerializeModelProperty(IsExportProperty = false)]
        bool isNichtGekuehlt = false;

        string loggerNummer = string.Empty;

        [SerializeModelProperty]
        bool isGebuehrenpflichtig = false;

        string nachprobeZuNummer = string.Empty;

        [SerializeModelProperty(IsExportProperty = false)]
        bool isSonderkennung = false;

        [SerializeModelProperty(IsExportProperty = false)]
        string sonderkennung;

        [SerializeModelProperty(IsExportProperty = false)]
        string projektnummer;

        string bezeichnung;

        string externeProbenKennung = string.Empty;

        [SerializeModelProperty(IsExportProperty = false)]
        bool isWarencode = false;

        [SerializeModelProperty]
        string verbrauchsTemperatur;

        string haltbarkeit;

        string eANCode;

        [SerializeModelProperty(IsExportProperty = false)]
        bool isAuszeichnungFertigpackung = false;

        [SerializeModelProperty(IsExportProperty = false)]
        bool isAuszeichnungBegleitpapiere = false;

        [SerializeModelProperty(IsExportProperty = false)]
        bool isSieheAnlage1 = false;

        [SerializeModelProperty(IsExportProperty = false)]
        bool isKeineWeiterenKenntlichmachungen = false;

        [SerializeModelProperty(IsExportProperty = false)]
        bool isNichtGeprueft = false;

        [SerializeModelProperty(IsExportProperty = false)]
        bool isVorOrtGeprueft = false;

        [SerializeModelProperty(IsExportProperty = false)]
        bool isAnlage1 = false;

        [SerializeModelProperty(IsExportProperty = false)]
        bool isAnlage2 = false;

        [SerializeModelProperty(IsExportProperty = false)]
        bool isFoto = false;

        [SerializeModelProperty(IsExportProperty = false)]
        bool isKonformitaetserklaerung = false;

        [SerializeModelProperty(IsExportProperty = false)]
        bool isKonformitaetserklaerungNachgereicht = false;

        [SerializeModelProperty(IsExportProperty = false)]
        bool isAnlageSonstiges = false;

        [SerializeModelProperty(IsExportProperty = false)]
        string anlageSonstiges;

        /// <summary>
        /// Storage temperature is a nullable number, with null meaning not recorded, while the core
        /// temperature below is kept as free text. Null and 0 are different values here.
        /// </summary>
        decimal? lagerTemperatur;

        [SerializeModelProperty]
        string kernTemperatur;

        [SerializeModelProperty(IsExportProperty = false)]
        bool isLagerTemperatur = false;

        [SerializeModelProperty(IsExportProperty = false)]
        bool isKernTemperatur = false;

        [SerializeModelProperty(IsExportProperty = false)]
        bool isVorratsmenge = false;

        [SerializeModelProperty]
        string vorratsmenge;

        [SerializeModelProperty(IsExportProperty = false)]
        bool isHergestelltAm = false;

        [SerializeModelProperty(IsExportProperty = false)]
        bool isGeliefertAm = false;

        string bemerkung;

        bool hasBetriebGkz5;

        [SerializeModelProperty(IsExportProperty = false)]
        string entnahmebetriebGKZ;

        /// <summary>
        /// The GKZ of the sampling place is held as a number and starts at 0, whereas
        /// entnahmebetriebGKZ and bezugsquelleGKZ are strings.
        /// </summary>
        [SerializeModelProperty]
        long entnahmeortGKZ;

        bool isBetriebGkz8;

        Betrieb entnahmeBetrieb;

        /// <summary>
        /// This stays null until a date is assigned.
        /// </summary>
        DateTime? gzpEntsiegelungsDatum;

        #region Kategorie of Hersteller Non-Collection Items

        [SerializeModelProperty(IsExportProperty = false)]
        bool isKategorieErzeuger;

        [SerializeModelProperty(IsExportProperty = false)]
        bool isKategorieHersteller;

        [SerializeModelProperty(IsExportProperty = false)]
        bool isKategorieImporteur;

        [SerializeModelProperty(IsExportProperty = false)]
        bool isKategorieEinzelHaendler;

        [SerializeModelProperty(IsExportProperty = false)]
        bool isKategorieDienstleistung;

        [SerializeModelProperty(IsExportProperty = false)]
        bool isKategorieDirektVermarktung;

        /// <summary>
        /// The Enabled flags carry the same attribute as the category choices. Both what could be
        /// chosen and what was chosen go through the serializer.
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        bool isKategorieErzeugerEnabled;

        [SerializeModelProperty(IsExportProperty = false)]
        bool isKategorieHerstellerEnabled;

        [SerializeModelProperty(IsExportProperty = false)]
        bool isKategorieImporteurEnabled;

        [SerializeModelProperty(IsExportProperty = false)]
        bool isKategorieEinzelHaendlerEnabled;

        [SerializeModelProperty(IsExportProperty = false)]
        bool isKategorieDienstleistungEnabled;

        [SerializeModelProperty(IsExportProperty = false)]
        bool isKategorieDirektVermarktungEnabled;
        #endregion
#endif

        #region Hersteller contact item submitted form

        string herstellerName;

#if false // repeat, see above
        [SerializeModelProperty(IsExportProperty = false)]
        string herstellerBezeichnung;

        [SerializeModelProperty(IsExportProperty = false)]
        string herstellerZusatzbezeichnung;

        [SerializeModelProperty(IsExportProperty = false)]
        string herstellerStrasse;

        [SerializeModelProperty(IsExportProperty = false)]
        string herstellerHausnummer;

        [SerializeModelProperty(IsExportProperty = false)]
        string herstellerPLZ;

        [SerializeModelProperty(IsExportProperty = false)]
        string herstellerOrt;
#endif

        #endregion

        #region Bezugsquelle Lieferant submitted form

#if false // repeat, see above
        [SerializeModelProperty]
        string bezugsquelleGKZ;

        [SerializeModelProperty(IsExportProperty = false)]
        string lieferantBezeichnung;

        [SerializeModelProperty(IsExportProperty = false)]
        string lieferantZusatzbezeichnung;

        [SerializeModelProperty(IsExportProperty = false)]
        string lieferantStrasse;

        [SerializeModelProperty(IsExportProperty = false)]
        string lieferantHausnummer;

        [SerializeModelProperty(IsExportProperty = false)]
        string lieferantPLZ;

        [SerializeModelProperty(IsExportProperty = false)]
        string lieferantOrt;

        [SerializeModelProperty(IsExportProperty = false)]
        bool isBezugsQuelleInverkehrbringerHersteller = false;
#endif

        #endregion

		#endregion

		#region Icm Properties

		/// <summary>
		/// Eigenschaft für das Entnahmedatum
		/// </summary>
		[SerializeModelProperty(IsExportProperty = false)]
        public DateTime EntnahmeDatum
        {
            get { return entnahmeDatum; }
            // Every setter in this class follows one rule: PropertyChanged is raised only when the
            // new value differs. Reassigning the current value notifies nothing. String properties
            // compare by value with ordinal equality.
            set
            {
                // DateTime equality compares ticks only. Two values that differ only in Kind count
                // as equal and raise no change.
                if (entnahmeDatum != value)
                {
                    entnahmeDatum = value;
                    RaisePropertyChanged();
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public DateTime EntnahmeUhrzeit
        {
            get { return entnahmeUhrzeit; }

            set
            {
                if (entnahmeUhrzeit != value)
                {
                    entnahmeUhrzeit = value;
                    RaisePropertyChanged();
                }
            }
        }

        [SerializeModelProperty]
        public string LosNr
        {
            get { return losNr; }
            set
            {
                if (losNr != value)
                {
                    losNr = value;
                    RaisePropertyChanged();
                }
            }
        }

        [SerializeModelProperty]
        public string ChargenNr
        {
            get { return chargenNr; }
            set
            {
                if (chargenNr != value)
                {
                    chargenNr = value;
                    RaisePropertyChanged();
                }
            }
        }

        [SerializeModelProperty]
        public bool SelbstbedienungJa
        {
            get { return selbstbedienungJa; }
            set
            {
                if (selbstbedienungJa != value)
                {
                    selbstbedienungJa = value;
                    RaisePropertyChanged();
                }
            }
        }

        /// <summary>
        /// Eigenschaft holt und setzt den Entnahmeplatz anhand der ausgewählten Entnahmeorte.
        /// </summary>        
        public EntnahmeplatzCatalogEntry Entnahmeplatz
        {
            get
            {
                // The checks run in a fixed order and the first flag that is set wins. If several
                // IsEntnahmeort flags are true at once, Verkaufsraum beats Herstellungsraum, and
                // so on down to Sonstiges. Each fixed flag maps to one catalog code: Verkaufsraum
                // "0338", Herstellungsraum "0357", Bedientheke "0358", Lagerraum "0337" and
                // OeffentlicherPlatz "0205".
                if (IsEntnahmeortVerkaufsraum)
                {
                    // The entry is looked up in the repository on every read. Nothing is cached
                    // here, so two reads can return different instances.
                    return catalogEntryRepository.FindByCode<EntnahmeplatzCatalogEntry>("0338");
                }
                else if (IsEntnahmeortHerstellungsraum)
                {
                    return catalogEntryRepository.FindByCode<EntnahmeplatzCatalogEntry>("0357");
                }
                else if (IsEntnahmeortBedientheke)
                {
                    return catalogEntryRepository.FindByCode<EntnahmeplatzCatalogEntry>("0358");
                }
                else if (IsEntnahmeortLagerraum)
                {
                    return catalogEntryRepository.FindByCode<EntnahmeplatzCatalogEntry>("0337");
                }
                else if (IsEntnahmeortOeffentlicherPlatz)
                {
                    return catalogEntryRepository.FindByCode<EntnahmeplatzCatalogEntry>("0205");
                }
                else if (IsEntnahmeortSonstiges)
                {
                    // Sonstiges has no fixed code, so the entry the user picked is returned
                    // instead. That entry may itself be null.
                    return SelectedEntnahmeplatzCatalogEntry;
                }

                // With no flag set the place is unknown and null is returned.
                return null;
            }

            set
            {
                // The setter is the inverse of the getter. A known code turns on exactly its own
                // flag and turns the other four fixed flags off, so after a set the getter's order
                // no longer matters.
                if (value != null)
                {
                    IsEntnahmeortVerkaufsraum = value.Code == "0338";
                    IsEntnahmeortHerstellungsraum = value.Code == "0357";
                    IsEntnahmeortBedientheke = value.Code == "0358";
                    IsEntnahmeortLagerraum = value.Code == "0337";
                    IsEntnahmeortOeffentlicherPlatz = value.Code == "0205";

                    // Any code outside the five fixed ones counts as Sonstiges. Codes are compared
                    // as exact, case-sensitive strings, so "338" or a code with a trailing space
                    // lands here too. These five literals must stay identical to the ones in the
                    // getter.
                    if (value.Code != "0338" &&
                        value.Code != "0357" &&
                        value.Code != "0358" &&
                        value.Code != "0337" &&
                        value.Code != "0205")
                    {
                        IsEntnahmeortSonstiges = true;
                        // This writes the field directly, so any logic in the
                        // SelectedEntnahmeplatzCatalogEntry setter does not run here. The getter
                        // then hands back this same instance while IsEntnahmeortSonstiges stays
                        // true.
                        selectedEntnahmeplatzCatalogEntry = value;
                    }
                    else
                    {
                        IsEntnahmeortSonstiges = false;
                        // A fixed code leaves no Sonstiges entry behind.
                        selectedEntnahmeplatzCatalogEntry = null;
                    }
                }
                else
                {
                    // A null place clears all six flags, so the getter returns null afterwards.
                    // The stored Sonstiges entry is not touched in this branch.
                    IsEntnahmeortVerkaufsraum = false;
                    IsEntnahmeortHerstellungsraum = false;
                    IsEntnahmeortBedientheke = false;
                    IsEntnahmeortLagerraum = false;
                    IsEntnahmeortOeffentlicherPlatz = false;
                    IsEntnahmeortSonstiges = false;
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public string InternerBearbeitungsvermerk
        {
            get { return internerBearbeitungsvermerk; }
            set
            {
                if (internerBearbeitungsvermerk != value)
                {
                    internerBearbeitungsvermerk = value;
                    RaisePropertyChanged();
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsDurchPost
        {
            get { return isDurchPost; }
            set
            {
                if (isDurchPost != value)
                {
                    isDurchPost = value;
                    RaisePropertyChanged();
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsDurchAmt
        {
            get { return isDurchAmt; }
            set
            {
                if (isDurchAmt != value)
                {
                    isDurchAmt = value;
                    RaisePropertyChanged();
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsDurchKurier
        {
            get { return isDurchKurier; }
            set
            {
                if (isDurchKurier != value)
                {
                    isDurchKurier = value;
                    RaisePropertyChanged();
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsGekuehltGefroren
        {
            get { return isGekuehltGefroren; }
            set
            {
                if (isGekuehltGefroren != value)
                {
                    isGekuehltGefroren = value;
                    RaisePropertyChanged();
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsNichtGekuehlt
        {
            get { return isNichtGekuehlt; }
            set
            {
                if (isNichtGekuehlt != value)
                {
                    isNichtGekuehlt = value;
                    RaisePropertyChanged();
                }
            }
        }

        public string LoggerNummer
        {
            get { return loggerNummer; }
            set
            {
                if (loggerNummer != value)
                {
                    loggerNummer = value;
                    RaisePropertyChanged();
                }
            }
        }

        [SerializeModelProperty]
        public bool IsGebuehrenpflichtig
        {
            get { return isGebuehrenpflichtig; }
            set
            {
                if (isGebuehrenpflichtig != value)
                {
                    isGebuehrenpflichtig = value;
                    RaisePropertyChanged();
                }
            }
        }

        public string NachprobeZuNummer
        {
            get { return nachprobeZuNummer; }
            set
            {
                if (nachprobeZuNummer != value)
                {
                    nachprobeZuNummer = value;
                    RaisePropertyChanged();
                }
            }
        }

		[SerializeModelProperty(IsExportProperty = false)]
		 public bool IsSonderkennung
		{
			get { return isSonderkennung; }
			set
			{
				if (isSonderkennung != value)
				{
					isSonderkennung = value;
					RaisePropertyChanged();
				}
			}
		}

		[SerializeModelProperty(IsExportProperty = false)]
		public string Sonderkennung
        {
            get { return sonderkennung; }
            set
            {
                if (sonderkennung != value)
                {
                    sonderkennung = value;
                    RaisePropertyChanged();
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public string Projektnummer
        {
            get { return projektnummer; }
            set
            {
                if (projektnummer != value)
                {
                    projektnummer = value;
                    RaisePropertyChanged();
                }
            }
        }

        public string Bezeichnung
        {
            get { return bezeichnung; }
            set
            {
                if (bezeichnung != value)
                {
                    bezeichnung = value;
                    RaisePropertyChanged();
                }
            }
        }

        public string ExterneProbenKennung
        {
            get { return externeProbenKennung; }
            set
            {
                if (externeProbenKennung != value)
                {
                    externeProbenKennung = value;
                    RaisePropertyChanged();
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsWarencode
        {
            get { return isWarencode; }
            set
            {
                if (isWarencode != value) 
                {
                    isWarencode = value;
                    RaisePropertyChanged();
                }
            }
        }

        [SerializeModelProperty]
        public string VerbrauchsTemperatur
        {
            get { return verbrauchsTemperatur; }
            set
            {
                if (verbrauchsTemperatur != value)
                {
                    verbrauchsTemperatur = value;
                    RaisePropertyChanged();
                }
            }
        }

        public string Haltbarkeit
        {
            get { return haltbarkeit; }
            set
            {
                if (haltbarkeit != value)
                {
                    haltbarkeit = value;
                    RaisePropertyChanged();
                }
            }
        }

        public string EANCode
        {
            get { return eANCode; }
            set
            {
                if (eANCode != value) 
                {
                    eANCode = value;
                    RaisePropertyChanged();
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsAuszeichnungFertigpackung
        {
            get { return isAuszeichnungFertigpackung; }
            set
            {
                if (isAuszeichnungFertigpackung != value)
                {
                    isAuszeichnungFertigpackung = value;
                    RaisePropertyChanged();
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsAuszeichnungBegleitpapiere
        {
            get { return isAuszeichnungBegleitpapiere; }
            set
            {
                if (isAuszeichnungBegleitpapiere != value)
                {
                    isAuszeichnungBegleitpapiere = value;
                    RaisePropertyChanged();
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsSieheAnlage1
        {
            get { return isSieheAnlage1; }
            set
            {
                if (isSieheAnlage1 != value)
                {
                    isSieheAnlage1 = value;
                    RaisePropertyChanged();

                    // Ticking "siehe Anlage 1" also ticks Anlage 1 and so attaches
                    // lmpattNW.zusatzstoffe. Unticking it leaves IsAnlage1 and the attachment in
                    // place; they have to be cleared separately.
                    if (isSieheAnlage1)
                    {
                        // This goes through the property rather than the field, so the attachment
                        // list is updated as well.
                        IsAnlage1 = true;
                    }
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsKeineWeiterenKenntlichmachungen
        {
            get { return isKeineWeiterenKenntlichmachungen; }
            set
            {
                if (isKeineWeiterenKenntlichmachungen != value)
                {
                    isKeineWeiterenKenntlichmachungen = value;
                    RaisePropertyChanged();
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsNichtGeprueft
        {
            get { return isNichtGeprueft; }
            set
            {
                if (isNichtGeprueft != value)
                {
                    isNichtGeprueft = value;
                    RaisePropertyChanged();
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsVorOrtGeprueft
        {
            get { return isVorOrtGeprueft; }
            set
            {
                if (isVorOrtGeprueft != value)
                {
                    isVorOrtGeprueft = value;
                    RaisePropertyChanged();
                }
            }
        }

        /// <summary>
        /// Eigenschaft setzt und holt die Eigenschaft IsAnlage1 aus dem <see cref="DocumentLmProbenahmeNWViewModel"/>.
        /// Beim Setzen wird das Dokument lmpattNW.zusatzstoffe der Probenahme hinzugefügt bzw. daraus entfernt.
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsAnlage1
        {
            get { return isAnlage1; }
            // Whether the name is added or removed follows the value assigned, not the value
            // stored before.
            set
            {
                if (isAnlage1 != value)
                {
                    isAnlage1 = value;
                    RaisePropertyChanged();
                }

                // Unlike IsAnlage2 and IsFoto, the attachment list is updated on every assignment,
                // not only when the value changes. Assigning true again adds the name only if it is missing.
                if (value)
                {
                    // currentLmProbenahme must be set before this setter runs, or this line throws
                    // a NullReferenceException. The same holds for IsAnlage2 and IsFoto, and for
                    // IsSieheAnlage1 through its call to IsAnlage1.
                    if (!currentLmProbenahme.FormAttachedDocuments.Any(a => a.Equals("lmpattNW.zusatzstoffe")))
                    {
                        currentLmProbenahme.FormAttachedDocuments.Add("lmpattNW.zusatzstoffe");
                    }
                }
                else
                {
                    // Removal is only attempted when the name is present. Equals on strings is an
                    // ordinal, case-sensitive comparison, so the literal must match the one used
                    // in Add exactly.
                    if (currentLmProbenahme.FormAttachedDocuments.Any(a => a.Equals("lmpattNW.zusatzstoffe")))
                    {
                        currentLmProbenahme.FormAttachedDocuments.Remove("lmpattNW.zusatzstoffe");
                    }
                }
            }
        }

        /// <summary>
        /// Eigenschaft setzt und holt die Eigenschaft IsAnlage2 aus dem <see cref="DocumentLmProbenahmeNWViewModel"/>.
        /// Beim Ändern wird das Dokument lmpattNW.obstgemuese der Probenahme hinzugefügt bzw. daraus entfernt.
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsAnlage2
        {
            get { return isAnlage2; }
            set
            {
                if (isAnlage2 != value)
                {
                    isAnlage2 = value;
                    RaisePropertyChanged();

                    // This runs only on an actual change. The list gets one Add per switch from
                    // false to true and one Remove per switch back, as long as nothing else edits
                    // the list.
                    if (value)
                    {
                        // The same literal appears again in the removal branch. Renaming one
                        // without the other leaves attachments that can no longer be removed here.
                        currentLmProbenahme.FormAttachedDocuments.Add("lmpattNW.obstgemuese");
                    }
                    else
                    {
                        if (currentLmProbenahme.FormAttachedDocuments.Any(a => a.Equals("lmpattNW.obstgemuese")))
                        {
                            currentLmProbenahme.FormAttachedDocuments.Remove("lmpattNW.obstgemuese");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Eigenschaft setzt und holt die Eigenschaft IsFoto aus dem <see cref="DocumentLmProbenahmeNWViewModel"/>.
        /// Beim Ändern wird das Dokument lmpattNW.bilder der Probenahme hinzugefügt bzw. daraus entfernt.
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsFoto
        {
            get { return isFoto; }
            set
            {
                if (isFoto != value)
                {
                    isFoto = value;
                    RaisePropertyChanged();

                    // This follows the same rule as IsAnlage2: attach lmpattNW.bilder on a switch
                    // to true, drop it on a switch to false, and do nothing on a repeated value.
                    if (value)
                    {
                        currentLmProbenahme.FormAttachedDocuments.Add("lmpattNW.bilder");
                    }
                    else
                    {
                        if (currentLmProbenahme.FormAttachedDocuments.Any(a => a.Equals("lmpattNW.bilder")))
                        {
                            currentLmProbenahme.FormAttachedDocuments.Remove("lmpattNW.bilder");
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Eigenschaft setzt und holt die Eigenschaft IsKonformitaetserklaerung aus dem <see cref="DocumentLmProbenahmeNWViewModel"/>.
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsKonformitaetserklaerung
        {
            get { return isKonformitaetserklaerung; }
            set
            {
                if (isKonformitaetserklaerung != value)
                {
                    isKonformitaetserklaerung = value;
                    RaisePropertyChanged();
                }
            }
        }

        /// <summary>
        /// Eigenschaft setzt und holt die Eigenschaft IsKonformitaetserklaerungNachgereicht aus dem <see cref="DocumentLmProbenahmeNWViewModel"/>.
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsKonformitaetserklaerungNachgereicht
        {
            get { return isKonformitaetserklaerungNachgereicht; }
            set
            {
                if (isKonformitaetserklaerungNachgereicht != value)
                {
                    isKonformitaetserklaerungNachgereicht = value;
                    RaisePropertyChanged();
                }
            }
        }

        /// <summary>
        /// Eigenschaft setzt und holt die Eigenschaft IsAnlageSonstiges aus dem <see cref="DocumentLmProbenahmeNWViewModel"/>.
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsAnlageSonstiges
        {
            get { return isAnlageSonstiges; }
            set
            {
                if (isAnlageSonstiges != value)
                {
                    isAnlageSonstiges = value;
                    RaisePropertyChanged();
                }
            }
        }

        /// <summary>
        /// Eigenschaft setzt und holt die Eigenschaft AnlageSonstiges aus dem <see cref="DocumentLmProbenahmeNWViewModel"/>.
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public string AnlageSonstiges
        {
            get { return anlageSonstiges; }
            set
            {
                if (anlageSonstiges != value)
                {
                    anlageSonstiges = value;
                    RaisePropertyChanged();
                }
            }
        }

        public decimal? LagerTemperatur
        {
            get { return lagerTemperatur; }
            set
            {
                // This is a lifted comparison on decimal?. Going from null to 0 or from 0 to null
                // is a change. 1.0 and 1.00 compare equal, so switching between them raises
                // nothing.
                if (lagerTemperatur != value)
                {
                    lagerTemperatur = value;
                    RaisePropertyChanged();
                }
            }
        }

        [SerializeModelProperty]
        public string KernTemperatur
        {
            get { return kernTemperatur; }
            set
            {
                if (kernTemperatur != value)
                {
                    kernTemperatur = value;
                    RaisePropertyChanged();
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsLagerTemperatur
        {
            get { return isLagerTemperatur; }
            set
            {
                if (isLagerTemperatur != value)
                {
                    isLagerTemperatur = value;
                    RaisePropertyChanged();
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsKernTemperatur
        {
            get { return isKernTemperatur; }
            set
            {
                if (isKernTemperatur != value)
                {
                    isKernTemperatur = value;
                    RaisePropertyChanged();
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsVorratsmenge
        {
            get { return isVorratsmenge; }
            set
            {
                if (isVorratsmenge != value)
                {
                    isVorratsmenge = value;
                    RaisePropertyChanged();
                }
            }
        }

        [SerializeModelProperty]
        public string Vorratsmenge
        {
            get { return vorratsmenge; }
            set
            {
                if (vorratsmenge != value)
                {
                    vorratsmenge = value;
                    RaisePropertyChanged();
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsHergestelltAm
        {
            get { return isHergestelltAm; }
            set
            {
                if (isHergestelltAm != value)
                {
                    isHergestelltAm = value;
                    RaisePropertyChanged();
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsGeliefertAm
        {
            get { return isGeliefertAm; }
            set
            {
                if (isGeliefertAm != value)
                {
                    isGeliefertAm = value;
                    RaisePropertyChanged();
                }
            }
        }

        public string Bemerkung
        {
            get { return bemerkung; }
            set
            {
                if (bemerkung != value)
                {
                    bemerkung = value;
                    RaisePropertyChanged();
                }
            }
        }

        public bool HasBetriebGkz5
        {
            get { return hasBetriebGkz5; }
            set
            {
                if (hasBetriebGkz5 != value)
                {
                    hasBetriebGkz5 = value;
                    RaisePropertyChanged();
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public string EntnahmebetriebGKZ
        {
            get { return entnahmebetriebGKZ; }
            set
            {
                if (entnahmebetriebGKZ != value)
                {
                    entnahmebetriebGKZ = value;
                    RaisePropertyChanged();
                }
            }
        }

        [SerializeModelProperty]
        public long EntnahmeortGKZ
        {
            get { return entnahmeortGKZ; }
            set
            {
                // Assigning 0 returns to the initial value and raises a change only when the value
                // was non-zero before.
                if (entnahmeortGKZ != value)
                {
                    entnahmeortGKZ = value;
                    RaisePropertyChanged();
                }
            }
        }

        public bool IsBetriebGkz8
        {
            get {  return isBetriebGkz8; }
            set
            {
                if (isBetriebGkz8 != value) 
                {
                    isBetriebGkz8 = value;
                    RaisePropertyChanged();
                }
            }
        }

        public Betrieb EntnahmeBetrieb
        {
            get { return entnahmeBetrieb; }
            set
            {
                // This uses the == operator of Betrieb. Without an overload it compares
                // references, so a different instance holding the same data still counts as a
                // change.
                if (this.entnahmeBetrieb != value)
                {
                    this.entnahmeBetrieb = value;
                    RaisePropertyChanged();
                }
            }
        }

        public System.DateTime? GzpEntsiegelungsDatum
        {
            get { return gzpEntsiegelungsDatum; }
            set
            {
                // Nullable DateTime comparison: null against any date is a change, and two null
                // values are equal.
                if (gzpEntsiegelungsDatum != value)
                {
                    gzpEntsiegelungsDatum = value;
                    RaisePropertyChanged();
                }
            }
        }


		#endregion

		#region Kategorie of Hersteller Non-Collection Items

		[SerializeModelProperty(IsExportProperty = false)]
        public bool IsKategorieErzeuger
        {
            get { return isKategorieErzeuger; }
            set 
            { 
                if (isKategorieErzeuger != value)
                {
                    isKategorieErzeuger = value;
                    RaisePropertyChanged();
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsKategorieHersteller
        {
            get { return isKategorieHersteller; }
            set
            {
                if (isKategorieHersteller != value)
                {
                    isKategorieHersteller = value;
                    RaisePropertyChanged();
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsKategorieImporteur
        {
            get { return isKategorieImporteur; }
            set
            {
                if (isKategorieImporteur != value)
                {
                    isKategorieImporteur = value;
                    RaisePropertyChanged();
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsKategorieEinzelHaendler
        {
            get { return isKategorieEinzelHaendler; }
            set
            {
                if (isKategorieEinzelHaendler != value)
                {
                    isKategorieEinzelHaendler = value;
                    RaisePropertyChanged();
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsKategorieDienstleistung
        {
            get { return isKategorieDienstleistung; }
            set
            {
                if (isKategorieDienstleistung != value)
                {
                    isKategorieDienstleistung = value;
                    RaisePropertyChanged();
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsKategorieDirektVermarktung
        {
            get { return isKategorieDirektVermarktung; }
            set
            {
                if (isKategorieDirektVermarktung != value)
                {
                    isKategorieDirektVermarktung = value;
                    RaisePropertyChanged();
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsKategorieErzeugerEnabled
        {
            get { return isKategorieErzeugerEnabled; }
            set
            {
                if (isKategorieErzeugerEnabled != value)
                {
                    isKategorieErzeugerEnabled = value;
                    RaisePropertyChanged();
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsKategorieHerstellerEnabled
        {
            get { return isKategorieHerstellerEnabled; }
            set
            {
                if (isKategorieHerstellerEnabled != value)
                {
                    isKategorieHerstellerEnabled = value;
                    RaisePropertyChanged();
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsKategorieImporteurEnabled
        {
            get { return isKategorieImporteurEnabled; }
            set
            {
                if (isKategorieImporteurEnabled != value)
                {
                    isKategorieImporteurEnabled = value;
                    RaisePropertyChanged();
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsKategorieEinzelHaendlerEnabled
        {
            get { return isKategorieEinzelHaendlerEnabled; }
            set
            {
                if (isKategorieEinzelHaendlerEnabled != value)
                {
                    isKategorieEinzelHaendlerEnabled = value;
                    RaisePropertyChanged();
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsKategorieDienstleistungEnabled
        {
            get { return isKategorieDienstleistungEnabled; }
            set
            {
                if (isKategorieDienstleistungEnabled != value)
                {
                    isKategorieDienstleistungEnabled = value;
                    RaisePropertyChanged();
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsKategorieDirektVermarktungEnabled
        {
            get { return isKategorieDirektVermarktungEnabled; }
            set
            {
                if (isKategorieDirektVermarktungEnabled != value)
                {
                    isKategorieDirektVermarktungEnabled = value;
                    RaisePropertyChanged();
                }
            }
        }
        #endregion

        #region Hersteller contact item submitted form

        public string HerstellerBezeichnung
        {
            get { return this.herstellerBezeichnung; }
            set
            {
                if (this.herstellerBezeichnung != value)
                {
                    this.herstellerBezeichnung = value;
                    RaisePropertyChanged();
                }
            }
        }

        public string HerstellerZusatzbezeichnung
        {
            get { return herstellerZusatzbezeichnung; }
            set
            {
                if (herstellerZusatzbezeichnung != value)
                {
                    herstellerZusatzbezeichnung = value;
                    RaisePropertyChanged();
                }
            }
        }

        public string HerstellerStrasse
        {
            get { return herstellerStrasse; }
            set
            {
                if (herstellerStrasse != value)
                {
                    herstellerStrasse = value;
                    RaisePropertyChanged();
                }
            }
        }

        public string HerstellerHausnummer
        {
            get { return herstellerHausnummer; }
            set
            {
                if (herstellerHausnummer != value)
                {
                    herstellerHausnummer = value;
                    RaisePropertyChanged();
                }
            }
        }

        public string HerstellerPLZ
        {
            get { return herstellerPLZ; }
            set
            {
                if (herstellerPLZ != value)
                {
                    herstellerPLZ = value;
                    RaisePropertyChanged();
                }
            }
        }

        public string HerstellerOrt
        {
            get { return herstellerOrt; }
            set
            {
                if (herstellerOrt != value)
                {
                    herstellerOrt = value;
                    RaisePropertyChanged();
                }
            }
        }

        #endregion

        #region Bezugsquelle Lieferant submitted form

        [SerializeModelProperty]
        public string BezugsquelleGKZ
        {
            get { return bezugsquelleGKZ; }
            set
            {
                if (bezugsquelleGKZ != value)
                {
                    bezugsquelleGKZ = value;
                    RaisePropertyChanged();
                }
            }
        }

        public string LieferantBezeichnung
        {
            get { return lieferantBezeichnung; }
            set
            {
                if (lieferantBezeichnung != value)
                {
                    lieferantBezeichnung = value;
                    RaisePropertyChanged();
                }
            }
        }

        public string LieferantZusatzbezeichnung
        {
            get { return lieferantZusatzbezeichnung; }
            set
            {
                if (lieferantZusatzbezeichnung != value)
                {
                    lieferantZusatzbezeichnung = value;
                    RaisePropertyChanged();
                }
            }
        }

        public string LieferantStrasse
        {
            get { return lieferantStrasse; }
            set
            {
                if (lieferantStrasse != value)
                {
                    lieferantStrasse = value;
                    RaisePropertyChanged();
                }
            }
        }

        public string LieferantHausnummer
        {
            get { return lieferantHausnummer; }
            set
            {
                if (lieferantHausnummer != value)
                {
                    lieferantHausnummer = value;
                    RaisePropertyChanged();
                }
            }
        }

        public string LieferantPLZ
        {
            get { return lieferantPLZ; }
            set
            {
                if (lieferantPLZ != value)
                {
                    lieferantPLZ = value;
                    RaisePropertyChanged();
                }
            }
        }

        public string LieferantOrt
        {
            get { return lieferantOrt; }
            set
            {
                if (lieferantOrt != value)
                {
                    lieferantOrt = value;
                    RaisePropertyChanged();
                }
            }
        }

        public bool IsBezugsQuelleInverkehrbringerHersteller 
        {
            get { return isBezugsQuelleInverkehrbringerHersteller; }
            set
            {
                if (isBezugsQuelleInverkehrbringerHersteller != value) 
                {
                    isBezugsQuelleInverkehrbringerHersteller = value;
                    RaisePropertyChanged();
                }
            }
        }

  #endregion
    }
}
