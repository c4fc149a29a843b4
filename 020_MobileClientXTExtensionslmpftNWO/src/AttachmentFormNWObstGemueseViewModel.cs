/*
 * Backs an attachment form for a fruit and vegetable sample and keeps its fields as properties of
 * its own rather than on the sample model. BindToViewModel takes the current sample and its
 * account, deserializes the form fields from the sample's extended-properties group, which is
 * keyed by this type's full name, and then restores the country and postal-code selections from
 * their stored codes. BindToModel does the reverse: it first turns the current catalog selections
 * back into LandCode and PlzCode, then serializes every field into that same group. Choosing a
 * country sets IsDe, which enables the manufacturer section and, when it turns false, clears it.
 * The two weight flags govern the Umfang checkboxes, with 1 to 3 under IsGewichtMoeglich and 4 to
 * 6 under IsGewichtNichtMoeglich.
 */
using System;
using System.Linq;
using System.Waf.Applications;
using MobileClientXT.ExtensionInterface.Shared;
using MobileClientXT.Foundation.PropterySerialization;
using MobileClientXT.Domain;
using MobileClientXT.Domain.Catalogs;
using MobileClientXT.Persistence.Repositories;

namespace MobileClientXT.Extensions.lmpftNWObstGemuese
{
    /// <summary>
    /// Attachmentform für Obst und Gemüse
    /// </summary>
    public class AttachmentFormNWObstGemueseViewModel : DocumentLmProbenahmeBase
    {
        /// <summary>
        /// Exposed through DeCommand so the view can select the country with one action; CanShowDe
        /// returns true, so the command can always run.
        /// </summary>
        private readonly DelegateCommand deCommand;

        #region Fields
        /// <summary>
        /// Written by the country mapper's after-selection action through the IsDe setter, so it
        /// follows the chosen country rather than being serialized itself.
        /// </summary>
        private bool isDe;


        // boolskaktion: gewichte möglich / gewichtemöglich nicht
        private bool isGewichtMoeglich = false;
        private bool isGewichtNichtMoeglich = false;

        /// <summary>
        /// Holds the catalog Code of the chosen postal-code entry so that the selection survives
        /// serialization; BindToViewModel looks the entry up again by this code.
        /// </summary>
        private string plzCode;

        // hersteller
        private string erzBezeichnung;
        private string erzZusatzbezeichnung;
        private string erzStrasseHausnummer;
        private string erzPlzOrt;
        private string erzNr;

        /// <summary>
        /// Free-text fields that are copied straight into the serialized group with no validation
        /// or formatting.
        /// </summary>
        private string inlandserzeugnisse;
        private string ggn;
        private string gueteklasse;
        // bemerkungen / weitere Angaben
        private string weitereAngaben; 
        private string losNr;

        // Umfang der Probe
        private bool isUmfang1;
        private bool isUmfang2;
        private bool isUmfang3;
        private bool isUmfang4;
        private bool isUmfang5;
        private bool isUmfang6;
        
        // entnahmestelle
        private string entnahmestelle1;
        private string entnahmestelle2;
        private string entnahmestelle3;
        private string entnahmestelle4;
        private string entnahmestelle5;
        private string entnahmestelle6;

        // Art der Probe
        private bool isEndprobe;
        private bool isReduktion;
        /// <summary>
        /// Sammelprobe from/to values are kept as raw strings, so nothing here checks that they are
        /// numbers or that one is smaller than the other.
        /// </summary>
        private string sammelprobeVon;
        private string sammelprobeAuf;
        private bool isAmtProbe;
        private bool isGegenprobe;
        /// <summary>
        /// These texts sit beside IsAmtProbe and IsGegenprobe, but no setter ties them together, so
        /// a text can hold a value while its flag is false.
        /// </summary>
        private string amtProbe;
        private string gegenprobe;

        /// <summary>
        /// Filled from the sample's responsible person in BindToViewModel and also serialized along
        /// with the other form fields.
        /// </summary>
        private string verantwortlicher;
        #endregion 

        /// <summary>
        /// Builds three postal and country catalog mappers and the country command, and hands the
        /// country mapper and the deduplicated postal mapper to the base class through
        /// RegisterCatalogMapper.
        /// </summary>
        public AttachmentFormNWObstGemueseViewModel(ILmProbenahmeView view, ICatalogEntryRepository catalogEntryRepository)
            : base(view, catalogEntryRepository)
        {
            // Binds to the sample's Herkunfsland. After each selection it raises PlzCode and then
            // sets IsDe by comparing the entry's code with the one ShowDe selects. Selecting the
            // entry with that code makes IsDe true; selecting any other entry makes it false,
            // which clears the manufacturer fields and the postal selection.
            LandCatMapper = new MobileClientXT.ExtensionInterface.Shared.VmCatalogMapper<LaenderCatalogEntry, LmProbenahme>(catalogEntryRepository, probe => probe.Herkunfsland, afterSelectedAction: ent =>
            {
                base.RaisePropertyChanged("PlzCode");
                IsDe = ent.Code.Equals("01202"); // DE
            })
            {
                SelectFromList = true,
                DefaultValidationMessageText = "Ein Land muss ausgewählt werden."
            };

            // Passing null as bindExpression leaves this mapper unbound to any model property; its
            // selection reaches the sample only as PlzCode in BindToModel. The post-process keeps
            // the first entry of each Gkz8 group and sorts by Gkz8. For example, entries with Gkz8
            // B, A, A reduce to A (the first of the two) and B.
            PlzCatMapper = new VmCatalogMapper<PostleitzahlenCatalogEntry, AttachmentFormNWObstGemueseViewModel>(catalogEntryRepository,
                                    bindExpression: null,
                                    listPostProcessAction: ent =>
                                    {                                      
                                        // Doppelte PLZ-Gebiete entfernen
                                        return ent.GroupBy(x => x.Gkz8).Select(y => y.First()).OrderBy(o => o.Gkz8).ToList();
                                    }
                                ) {
                                    SelectFromList = true
                                };

            // Alle PLZ ungefiltert
            PlzCatMapperAll = new VmCatalogMapper<PostleitzahlenCatalogEntry, AttachmentFormNWObstGemueseViewModel>(catalogEntryRepository, bindExpression: null);
            
            // Command zum Aufruf von ShowDe um Deutschland als Herkunftsland auszuwählen
            deCommand = new DelegateCommand(ShowDe, CanShowDe);

            // The base class receives only these two mappers; PlzCatMapperAll is not passed to it.
            RegisterCatalogMapper(LandCatMapper);
            RegisterCatalogMapper(PlzCatMapper);
        }

        #region Properties

        /// <summary>
        /// Herkunftsland
        /// </summary>
        public VmCatalogMapper<LaenderCatalogEntry, LmProbenahme> LandCatMapper { get; private set; }
        
        /// <summary>
        /// Postleitzahl - ohne doppelte Gebiete
        /// </summary>
        public VmCatalogMapper<PostleitzahlenCatalogEntry, AttachmentFormNWObstGemueseViewModel> PlzCatMapper { get; private set; }
        
        /// <summary>
        /// Alle Postleitzahlen ungefiltert
        /// </summary>
        public VmCatalogMapper<PostleitzahlenCatalogEntry, AttachmentFormNWObstGemueseViewModel> PlzCatMapperAll { get; private set; }
        
        /// <summary>
        /// True only when the sample has a source list, IsDe is true, and at least one source's
        /// type code is "Hersteller" or "selbst". The IsDe setter raises its change notification,
        /// because the result depends on IsDe.
        /// </summary>
        public bool IsHerstellerAusProbeEnabled
        {
            get
            {
                if (CurrentLmProbenahme.BezugsQuellen != null)
                {
                    if (IsDe)
                    {
                        return CurrentLmProbenahme.BezugsQuellen.Any(bq => (bq.BezugsQuellenArt.Code.Equals("Hersteller")) || (bq.BezugsQuellenArt.Code.Equals("selbst")));
                    }                    
                    return false;
                }
                else
                {
                    // With no source list the getter returns false.
                    return false;
                }
            }
        }
        
        /// <summary>
        /// Copies the first source whose type code is "Hersteller" into the manufacturer fields. If
        /// the only match for the enabling condition is a "selbst" source, no entry is found here
        /// and the fields stay as they were.
        /// </summary>
        public void ShowHerstellerAusProbe()
        {
            var hersteller = CurrentLmProbenahme.BezugsQuellen.FirstOrDefault(bq => bq.BezugsQuellenArt.Code.Equals("Hersteller"));

            if (hersteller != null)
            {
                // Each assignment goes through its property setter, so the view receives a change
                // notification for every field that actually differs.
                ErzBezeichnung = hersteller.Quelle.Bezeichnung;
                ErzZusatzbezeichnung = hersteller.Quelle.ZusatzBezeichnung;
                ErzPlzOrt = hersteller.Quelle.PlzOrt;
                ErzStrasseHausnummer = hersteller.Quelle.StrasseHausnummer;
                // The postal selection is attempted only when the source has a town name;
                // otherwise the current postal selection is left unchanged.
                if (!String.IsNullOrEmpty(hersteller.Quelle.Ort))
                {
                    // Searches the deduplicated list by Name using string.Equals, which is ordinal
                    // and case-sensitive, so "Köln" does not match "köln". When several Gkz8
                    // groups share a name, the first one in Gkz8 order is picked.
                    PlzCatMapper.SafeSetValue(cat => cat.FirstOrDefault(p => p.Name.Equals(hersteller.Quelle.Ort)));
                  
                }

            }
        }
        
        public DelegateCommand DeCommand { get { return deCommand; } }

        private bool CanShowDe()
        {
            return true;
        }

        /// <summary>
        /// Looks up the country by the same code that the country mapper's after-selection action
        /// checks when it sets IsDe.
        /// </summary>
        private void ShowDe()
        {
            LandCatMapper.SelectedEntry = catalogEntryRepository.FindByCode<LaenderCatalogEntry>("01202");
        }

        /// <summary>
        /// Herkunftsland Deutschland aktiv
        /// </summary>
        public bool IsDe
        {
            get
            {
                return isDe;
            }
            set
            {
                // Because of this guard, clearing and notification happen only on a real change,
                // so setting false twice clears the manufacturer fields just once.
                if (isDe != value)
                {
                    isDe = value;

                    // Clears the name, extra name, street and town fields and the postal
                    // selection; ErzNr is not touched.
                    if (!isDe)
                    {
                        // herstellerangaben löschen
                        ErzBezeichnung = null;
                        ErzZusatzbezeichnung = null;
                        ErzPlzOrt = null;
                        ErzStrasseHausnummer = null;

                        PlzCatMapper.SelectedEntry = null;
                    }
                    
                    // Raised on every change of IsDe, including true, so the enabled state of the
                    // copy-from-sample action is reevaluated.
                    RaisePropertyChanged("IsHerstellerAusProbeEnabled");
                    RaisePropertyChanged(nameof(IsDe));
                }
            }
        }

        /// <summary>
        /// Gewicht vor Ort möglich; Umfang 1 - 3 erlaubt
        /// </summary>
        [SerializeModelProperty(IsExportProperty=false)]
        public bool IsGewichtMoeglich
        {
            get
            {
                return isGewichtMoeglich;
            }
            set
            {
                // Only a real change runs the clearing step and the notifications below.
                if (isGewichtMoeglich != value)
                {
                    isGewichtMoeglich = value;
                    // Called after the field has been assigned, so the check reads the new value;
                    // a change to false clears Umfang1 to 3.
                    IsGewichtMoeglichCheckedChanged();

                    RaisePropertyChanged(nameof(IsGewichtMoeglich));

                    // propertychanged um die wicht/nichtwicht-options zu toggeln
                    RaisePropertyChanged(nameof(IsUmfang1));
                    RaisePropertyChanged(nameof(IsUmfang2));
                    RaisePropertyChanged(nameof(IsUmfang3));
                }
            }
        }
        
        /// <summary>
        /// Public, so it can also be called directly. It only ever sets the checkboxes to false and
        /// never to true, so when the flag is already true nothing happens.
        /// </summary>
        public void IsGewichtMoeglichCheckedChanged()
        {
            // if checked=false -> alle nulled
            if (!IsGewichtMoeglich)
            {
                IsUmfang1 = false;
                IsUmfang2 = false;
                IsUmfang3 = false;
            }
        }

        /// <summary>
        /// Gewicht vor Ort nicht möglich; Umfang 4-6 erlaubt
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsGewichtNichtMoeglich
        {
            get { return isGewichtNichtMoeglich; }
            set
            {
                if (isGewichtNichtMoeglich != value)
                {
                    isGewichtNichtMoeglich = value;
                    // Same order as in IsGewichtMoeglich: assign first, then clear Umfang4 to 6 if
                    // the new value is false.
                    IsGewichtNichtMoeglichCheckedChanged();

                    RaisePropertyChanged(nameof(IsGewichtNichtMoeglich));

                    RaisePropertyChanged(nameof(IsUmfang4));
                    RaisePropertyChanged(nameof(IsUmfang5));
                    RaisePropertyChanged(nameof(IsUmfang6));
                }
            }
        }

        /// <summary>
        /// Mirrors IsGewichtMoeglichCheckedChanged for the second group and changes nothing while
        /// IsGewichtNichtMoeglich is true.
        /// </summary>
        public void IsGewichtNichtMoeglichCheckedChanged()
        {
            // if checked=false -> alle nulled
            if (!IsGewichtNichtMoeglich)
            {
                IsUmfang4 = false;
                IsUmfang5 = false;
                IsUmfang6 = false;
            }
        }

        /// <summary>
        /// LandCode for taking over distributed domain
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public string LandCode { get; set; }

        /// <summary>
        /// PlzCode for taking over distributed domain
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public string PlzCode
        {
            get
            {
                return plzCode;
            }
            set
            {
                // Uses the same compare-then-notify pattern as the other setters, so restoring an
                // unchanged code raises no event.
                if (plzCode != value)
                {
                    plzCode = value;
                    RaisePropertyChanged(nameof(PlzCode));
                }
            }
        }

        /// <summary>
        /// Herstellerangaben
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public string ErzBezeichnung
        {
            get
            {
                return erzBezeichnung;
            }
            // As in every setter in this class, strings are compared by value, and the setter
            // assigns and raises PropertyChanged only when the value differs; assigning null to an
            // already null field does nothing.
            set
            {
                if (erzBezeichnung != value)
                {
                    erzBezeichnung = value;
                    RaisePropertyChanged(nameof(ErzBezeichnung));
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public string ErzZusatzbezeichnung
        {
            get
            {
                return erzZusatzbezeichnung;
            }
            set
            {
                if (erzZusatzbezeichnung != value)
                {
                    erzZusatzbezeichnung = value;
                    RaisePropertyChanged(nameof(ErzZusatzbezeichnung));
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public string ErzStrasseHausnummer
        {
            get
            {
                return erzStrasseHausnummer;
            }
            set
            {
                if (erzStrasseHausnummer != value)
                {
                    erzStrasseHausnummer = value;
                    RaisePropertyChanged(nameof(ErzStrasseHausnummer));
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public string ErzPlzOrt
        {
            get
            {
                return erzPlzOrt;
            }
            set
            {
                if (erzPlzOrt != value)
                {
                    erzPlzOrt = value;
                    RaisePropertyChanged(nameof(ErzPlzOrt));
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public string ErzNr
        {
            get
            {
                return erzNr;
            }
            set
            {
                if (erzNr != value)
                {
                    erzNr = value;
                    RaisePropertyChanged(nameof(ErzNr));
                }
            }
        }

        /// <summary>
        /// Inlandserzeugnisse
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public string Inlandserzeugnisse
        {
            get { return inlandserzeugnisse; }
            set
            {
                if (inlandserzeugnisse != value)
                {
                    inlandserzeugnisse = value;
                    RaisePropertyChanged(nameof(Inlandserzeugnisse));
                }
            }
        }

        /// <summary>
        /// GGN
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public string GGN
        {
            get { return ggn; }
            set
            {
                if (ggn != value)
                {
                    ggn = value;
                    RaisePropertyChanged(nameof(GGN));
                }
            }
        }

        /// <summary>
        /// Güteklasse
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public string Gueteklasse
        {
            get
            {
                return gueteklasse;
            }
            set
            {
                if (gueteklasse != value)
                {
                    gueteklasse = value;
                    RaisePropertyChanged(nameof(Gueteklasse));
                }
            }
        }

        /// <summary>
        /// Weitere Angaben
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public string WeitereAngaben
        {
            get
            {
                return weitereAngaben;
            }
            set
            {
                if (weitereAngaben != value)
                {
                    weitereAngaben = value;
                    RaisePropertyChanged(nameof(WeitereAngaben));
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public string LosNr
        {
            get { return losNr; }
            set
            {
                if (losNr != value)
                {
                    losNr = value;
                    RaisePropertyChanged(nameof(LosNr));
                }
            }
        }

        // Umfang der Probe
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsUmfang1
        {
            get
            {
                return isUmfang1;
            }
            set
            {
                if (isUmfang1 != value)
                {
                    isUmfang1 = value;
                    RaisePropertyChanged(nameof(IsUmfang1));
                }
            }
        }
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsUmfang2
        {
            get
            {
                return isUmfang2;
            }
            set
            {
                if (isUmfang2 != value)
                {
                    isUmfang2 = value;
                    RaisePropertyChanged(nameof(IsUmfang2));
                }
            }
        }
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsUmfang3
        {
            get
            {
                return isUmfang3;
            }
            set
            {
                if (isUmfang3 != value)
                {
                    isUmfang3 = value;
                    RaisePropertyChanged(nameof(IsUmfang3));
                }
            }
        }
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsUmfang4
        {
            get
            {
                return isUmfang4;
            }
            set
            {
                if (isUmfang4 != value)
                {
                    isUmfang4 = value;
                    RaisePropertyChanged(nameof(IsUmfang4));
                }
            }
        }
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsUmfang5
        {
            get
            {
                return isUmfang5;
            }
            set
            {
                if (isUmfang5 != value)
                {
                    isUmfang5 = value;
                    RaisePropertyChanged(nameof(IsUmfang5));
                }
            }
        }
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsUmfang6
        {
            get
            {
                return isUmfang6;
            }
            set
            {
                if (isUmfang6 != value)
                {
                    isUmfang6 = value;
                    RaisePropertyChanged(nameof(IsUmfang6));
                }
            }
        }

        // entnahmestelle
        [SerializeModelProperty(IsExportProperty = false)]
        public string Entnahmestelle1
        {
            get
            {
                return entnahmestelle1;
            }
            set
            {
                if (entnahmestelle1 != value)
                {
                    entnahmestelle1 = value;
                    RaisePropertyChanged(nameof(Entnahmestelle1));
                }
            }
        }
        [SerializeModelProperty(IsExportProperty = false)]
        public string Entnahmestelle2
        {
            get
            {
                return entnahmestelle2;
            }
            set
            {
                if (entnahmestelle2 != value)
                {
                    entnahmestelle2 = value;
                    RaisePropertyChanged(nameof(Entnahmestelle2));
                }
            }
        }
        [SerializeModelProperty(IsExportProperty = false)]
        public string Entnahmestelle3
        {
            get
            {
                return entnahmestelle3;
            }
            set
            {
                if (entnahmestelle3 != value)
                {
                    entnahmestelle3 = value;
                    RaisePropertyChanged(nameof(Entnahmestelle3));
                }
            }
        }
        [SerializeModelProperty(IsExportProperty = false)]
        public string Entnahmestelle4
        {
            get
            {
                return entnahmestelle4;
            }
            set
            {
                if (entnahmestelle4 != value)
                {
                    entnahmestelle4 = value;
                    RaisePropertyChanged(nameof(Entnahmestelle4));
                }
            }
        }
        [SerializeModelProperty(IsExportProperty = false)]
        public string Entnahmestelle5
        {
            get
            {
                return entnahmestelle5;
            }
            set
            {
                if (entnahmestelle5 != value)
                {
                    entnahmestelle5 = value;
                    RaisePropertyChanged(nameof(Entnahmestelle5));
                }
            }
        }
        [SerializeModelProperty(IsExportProperty = false)]
        public string Entnahmestelle6
        {
            get
            {
                return entnahmestelle6;
            }
            set
            {
                if (entnahmestelle6 != value)
                {
                    entnahmestelle6 = value;
                    RaisePropertyChanged(nameof(Entnahmestelle6));
                }
            }
        }

        // Art der Probe
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsEndprobe
        {
            get
            {
                return isEndprobe;
            }
            set
            {
                if (isEndprobe != value)
                {
                    isEndprobe = value;
                    RaisePropertyChanged(nameof(IsEndprobe));
                }
            }
        }
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsReduktion
        {
            get { return isReduktion; }
            set
            {
                if (isReduktion != value)
                {
                    isReduktion = value;
                    RaisePropertyChanged(nameof(IsReduktion));
                }
            }
        }
        [SerializeModelProperty(IsExportProperty = false)]
        public string SammelprobeVon
        {
            get
            {
                return sammelprobeVon;
            }
            set
            {
                if (sammelprobeVon != value)
                {
                    sammelprobeVon = value;
                    RaisePropertyChanged(nameof(SammelprobeVon));
                }
            }
        }
        [SerializeModelProperty(IsExportProperty = false)]
        public string SammelprobeAuf
        {
            get
            {
                return sammelprobeAuf;
            }
            set
            {
                if (sammelprobeAuf != value)
                {
                    sammelprobeAuf = value;
                    RaisePropertyChanged(nameof(SammelprobeAuf));
                }
            }
        }
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsAmtProbe
        {
            get
            {
                return isAmtProbe;
            }
            set
            {
                if (isAmtProbe != value)
                {
                    isAmtProbe = value;
                    RaisePropertyChanged(nameof(IsAmtProbe));
                }
            }
        }
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsGegenprobe
        {
            get
            {
                return isGegenprobe;
            }
            set
            {
                if (isGegenprobe != value)
                {
                    isGegenprobe = value;
                    RaisePropertyChanged(nameof(IsGegenprobe));
                }
            }
        }
        [SerializeModelProperty(IsExportProperty = false)]
        public string AmtProbe
        {
            get
            {
                return amtProbe;
            }
            set
            {
                if (amtProbe != value)
                {
                    amtProbe = value;
                    RaisePropertyChanged(nameof(AmtProbe));
                }
            }
        }
        [SerializeModelProperty(IsExportProperty = false)]
        public string Gegenprobe
        {
            get { return gegenprobe; }
            set
            {
                if (gegenprobe != value)
                {
                    gegenprobe = value;
                    RaisePropertyChanged(nameof(Gegenprobe));
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public string Verantwortlicher
        {
            get
            {
                return verantwortlicher;
            }
            set
            {
                if (verantwortlicher != value)
                {
                    verantwortlicher = value;
                    RaisePropertyChanged(nameof(Verantwortlicher));
                }
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// The steps run in a fixed order: take the sample and its account, set Verantwortlicher,
        /// deserialize the stored fields, and only then resolve LandCode and PlzCode, which come
        /// from that deserialized group.
        /// </summary>
        public override void BindToViewModel(LmProbenahme lmProbenahme)
        {
            currentLmProbenahme = lmProbenahme;

            CurrentAccount = lmProbenahme.Account;

            // Verantwortlicher is taken from the model only when the responsible person's surname
            // is non-empty; otherwise the field keeps whatever value it has.
            if (currentLmProbenahme != null
                && !String.IsNullOrEmpty (currentLmProbenahme.VerantwortlicherNachname))           
            {
                Verantwortlicher = currentLmProbenahme.Verantwortlicher.KompletterName;
            }

            // Felder aus den erweiterten Eigenschaften
            ModelPropertySerializationService.Deserialize(lmProbenahme.ExtendedPropertiesContainer.GetPropertyGroup(GetType().FullName), this);

            // Land/Plz aus code
            if (!String.IsNullOrEmpty(LandCode) && LandCatMapper != null)
            {
                // Selects the first country whose Code equals the stored LandCode, again using an
                // ordinal, case-sensitive comparison.
                LandCatMapper.SafeSetValue(cat => cat.FirstOrDefault(l => l.Code.Equals(LandCode)));
            }

            if (!String.IsNullOrEmpty(PlzCode) && PlzCatMapper != null)
            {
                // Matches on Code against the deduplicated list. PlzCode was captured from this
                // mapper's own selection in BindToModel, so it refers to an entry of this list.
                PlzCatMapper.SafeSetValue(cat => cat.FirstOrDefault(p => p.Code.Equals(PlzCode)));
            }
        }
        
        /// <summary>
        /// The codes are refreshed from the mappers before Serialize runs; if the order were
        /// reversed, the stored group would hold the previous selections.
        /// </summary>
        public override void BindToModel(LmProbenahme lmProbenahme)
        {
            // Account setzen
            lmProbenahme.Account = CurrentAccount;

            // When no country is selected, LandCode keeps its earlier value instead of being
            // cleared.
            if (LandCatMapper != null && LandCatMapper.SelectedEntry != null)
            {
                LandCode = LandCatMapper.SelectedEntry.Code;
            }

            // Before the catalog has loaded the selection is unknown, so PlzCode is kept.
            if (PlzCatMapper != null && PlzCatMapper.IsLoaded)
            {
                // Once the catalog has loaded, a missing selection stores null. For example, a
                // loaded mapper with no entry chosen turns a previous PlzCode into null, while a
                // mapper that has not loaded leaves it unchanged.
                PlzCode = PlzCatMapper.SelectedEntry != null ? PlzCatMapper.SelectedEntry.Code : null;
            }

            // Sind auf Property bezogen
            lmProbenahme.ExtendedPropertiesContainer.AddPropertyGroup(ModelPropertySerializationService.Serialize(this), GetType().FullName);
        }

        /// <summary>
        /// Rückt Daten zurecht
        /// </summary>
        public override void InitialValues()
        {
            // Applies the same rule as the CheckedChanged methods to the current state, for
            // example after fields have been deserialized one by one. A stored IsGewichtMoeglich
            // of false with IsUmfang2 true leaves IsUmfang2 false.
            if (!IsGewichtMoeglich)
            {
                IsUmfang1 = false;
                IsUmfang2 = false;
                IsUmfang3 = false;
            }

            // Does the same for the second group; the two groups are checked independently, so
            // both can keep checked boxes when both flags are true.
            if (!IsGewichtNichtMoeglich)
            {
                IsUmfang4 = false;
                IsUmfang5 = false;
                IsUmfang6 = false;
            }
        }

        #endregion Methods

        /// <summary>
        /// Copiert Daten aus letztem Dokument 
        /// </summary>
        public override void PrepareCopyValues()
        {
            // Runs the base class's copy preparation first and then this form's NeueNummer step.
            base.PrepareCopyValues();

            NeueNummer();            
        }

        private void NeueNummer()
        {
        }

    }
}
