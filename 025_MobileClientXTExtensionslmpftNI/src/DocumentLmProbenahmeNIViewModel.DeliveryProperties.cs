/*
 * Holds the change-notifying state of DocumentLmProbenahmeNIViewModel and the BindToViewModel
 * override that fills it from an LmProbenahme. Every property setter compares the new value with
 * the stored one, stores it and raises a notification only on a difference. BindToViewModel copies
 * plain fields and the first BezugsQuelle, builds the Betrieb-based lists, then deserializes the
 * extended property group named after the runtime type, calls the base binding, sets two more
 * values and finally subscribes four collection handlers. Because these steps run in this order, a
 * later step that writes a property already set overrides the earlier value.
 */
using System.Collections.Generic;
using System.Linq;
using MobileClientXT.UI.Shared;
using MobileClientXT.Domain;
using MobileClientXT.Domain.Catalogs;
using MobileClientXT.ExtensionInterface;
using MobileClientXT.ExtensionInterface.Shared;
using NLog;
using MobileClientXT.Foundation.PropterySerialization;

namespace MobileClientXT.Extensions.lmpftNI
{
    public partial class DocumentLmProbenahmeNIViewModel : DocumentLmProbenahmeBase
    {
        /// <summary>
        /// Probenahmerelevante Eigenschaften dieses Bereiches bzw. diese Klasse betreffend.
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsAnnahmeverweigerung
        {
            get { return isAnnahmeverweigerung; }
            set
            {
                // Notifies only on an actual change, so assigning true to a flag that is already
                // true is silent; every setter in this class follows the same compare, store,
                // notify sequence.
                if (isAnnahmeverweigerung != value)
                {
                    isAnnahmeverweigerung = value;
                    // The string passed here is the name listeners receive, so it has to be kept
                    // in step with the property name when either is renamed.
                    RaisePropertyChanged("IsAnnahmeverweigerung");
                }
            }
        }

        /// <summary>
        /// IsOhneKuehlung, IsGekuehlt, IsGefroren and IsAmtTiefGefroren are stored independently;
        /// no setter here clears the others, so several of them can be true at the same time.
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsOhneKuehlung
        {
            get { return isOhneKuehlung; }
            set
            {
                if (isOhneKuehlung != value)
                {
                    isOhneKuehlung = value;
                    RaisePropertyChanged("IsOhneKuehlung");

                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]       
        public bool IsGekuehlt
        {
            get { return isGekuehlt; }
            set
            {
                if (isGekuehlt != value)
                {
                    isGekuehlt = value;
                    RaisePropertyChanged("IsGekuehlt");

                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsGefroren
        {
            get { return isGefroren; }
            set
            {
                if (isGefroren != value)
                {
                    isGefroren = value;
                    RaisePropertyChanged("IsGefroren");

                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsAmtTiefGefroren
        {
            get { return isAmtTiefGefroren; }
            set
            {
                if (isAmtTiefGefroren != value)
                {
                    isAmtTiefGefroren = value;
                    RaisePropertyChanged("IsAmtTiefGefroren");

                }
            }
        }

        /// <summary>
        /// Strings are compared by value, so assigning an equal string from another instance raises
        /// nothing, while null and an empty string count as different values and do raise a
        /// notification.
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public string ProbeAnAndere 
        { 
            get { return probeAnAndere; }
            set
            {
                if (probeAnAndere != value)
                {
                    probeAnAndere = value;
                    RaisePropertyChanged("ProbeAnAndere");

                }
            }
        }

        /// <summary>
        /// IsDirektUebergeben, IsUeberKurierdienst and IsUeberSonstige are separate flags; setting
        /// one leaves the other two unchanged.
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsDirektUebergeben
        {
            get { return isDirektUebergeben; }
            set
            {
                if (isDirektUebergeben != value)
                {
                    isDirektUebergeben = value;
                    RaisePropertyChanged("IsDirektUebergeben");
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsUeberKurierdienst
        {
            get { return isUeberKurierdienst; }
            set
            {
                if (isUeberKurierdienst != value)
                {
                    isUeberKurierdienst = value;
                    RaisePropertyChanged("IsUeberKurierdienst");

                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsUeberSonstige
        {
            get { return isUeberSonstige; }
            set
            {
                if (isUeberSonstige != value)
                {
                    isUeberSonstige = value;
                    RaisePropertyChanged("IsUeberSonstige");

                }
            }
        }

        /// <summary>
        /// IsRichtig and IsNichtRichtig are two independent booleans; nothing here keeps them
        /// opposite, so both can be false or both true.
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsRichtig
        {
            get { return isRichtig; }
            set
            {
                if (isRichtig != value)
                {
                    isRichtig = value;
                    RaisePropertyChanged("IsRichtig");

                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsNichtRichtig
        {
            get { return isNichtRichtig; }
            set
            {
                if (isNichtRichtig != value)
                {
                    isNichtRichtig = value;
                    RaisePropertyChanged("IsNichtRichtig");

                }
            }
        }

        /// <summary>
        /// IsAnlZusatzstoffe, IsAnlAllergene and IsAnlFoto each hold their own value and do not
        /// affect one another.
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsAnlZusatzstoffe
        {
            get { return isAnlZusatzstoffe; }
            set
            {
                if (isAnlZusatzstoffe != value)
                {
                    isAnlZusatzstoffe = value;
                    RaisePropertyChanged("IsAnlZusatzstoffe");

                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsAnlAllergene
        {
            get { return isAnlAllergene; }
            set
            {
                if (isAnlAllergene != value)
                {
                    isAnlAllergene = value;
                    RaisePropertyChanged("IsAnlAllergene");

                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsAnlFoto
        {
            get { return isAnlFoto; }
            set
            {
                if (isAnlFoto != value)
                {
                    isAnlFoto = value;
                    RaisePropertyChanged("IsAnlFoto");

                }
            }
        }

        /// <summary>
        /// Unlike the flags around it, Bemerkung carries no SerializeModelProperty attribute;
        /// BindToViewModel fills it directly from lmProbenahme.Bemerkung.
        /// </summary>
        public string Bemerkung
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
                
        /// <summary>
        /// EntnahmebetriebGKZ is a plain string; the setter does no trimming or format check, so
        /// any value including null is stored as given.
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public string EntnahmebetriebGKZ
        {
            get { return entnahmebetriebGKZ; }
            set
            {
                if (entnahmebetriebGKZ != value)
                {
                    entnahmebetriebGKZ = value;
                    RaisePropertyChanged("EntnahmebetriebGKZ");

                }
            }
        }

        /// <summary>
        /// WarenvorratJa and WarenvorratNein are stored separately, so the pair can also be both
        /// false or both true.
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public bool WarenvorratJa
        {
            get { return warenvorratJa; }
            set
            {
                if (warenvorratJa != value)
                {
                    warenvorratJa = value;
                    RaisePropertyChanged("WarenvorratJa");

                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool WarenvorratNein
        {
            get { return warenvorratNein; }
            set
            {
                if (warenvorratNein != value)
                {
                    warenvorratNein = value;
                    RaisePropertyChanged("WarenvorratNein");

                }
            }
        }

        /// <summary>
        /// SelbstbedienungJa and SelbstbedienungNein use the attribute without IsExportProperty =
        /// false, leaving that setting at the attribute's default, unlike most flags in this class.
        /// </summary>
        [SerializeModelProperty]
        public bool SelbstbedienungJa
        {
            get { return selbstbedienungJa; }
            set
            {
                if (selbstbedienungJa != value)
                {
                    selbstbedienungJa = value;
                    RaisePropertyChanged("SelbstbedienungJa");

                }
            }
        }

        [SerializeModelProperty]
        public bool SelbstbedienungNein
        {
            get { return selbstbedienungNein; }
            set
            {
                if (selbstbedienungNein != value)
                {
                    selbstbedienungNein = value;
                    RaisePropertyChanged("SelbstbedienungNein");

                }
            }
        }

        /// <summary>
        /// EntnahmeplatzSonstiges is a free string stored exactly as assigned, including null.
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public string EntnahmeplatzSonstiges
        {
            get { return entnahmeplatzSonstiges; }
            set
            {
                if (entnahmeplatzSonstiges != value)
                {
                    entnahmeplatzSonstiges = value;
                    RaisePropertyChanged("EntnahmeplatzSonstiges");
                }
            }
        }

        /// <summary>
        /// IsLieferdatumCa also keeps the attribute's default for IsExportProperty, like the
        /// Selbstbedienung pair.
        /// </summary>
        [SerializeModelProperty]
        public bool IsLieferdatumCa
        {
            get { return isLieferdatumCa; }
            set
            {
                if (isLieferdatumCa != value)
                {
                    isLieferdatumCa = value;
                    RaisePropertyChanged("IsLieferdatumCa");
                }
            }
        }

        /// <summary>
        /// A nullable flag with three states; the lifted != treats null and false as different, so
        /// going from null to false raises a notification.
        /// </summary>
        public bool? IsAnzahlCa
        {
            get { return isAnzahlCa; }
            set
            {
                if (isAnzahlCa != value)
                {
                    isAnzahlCa = value;
                    RaisePropertyChanged("IsAnzahlCa");
                }
            }
        }

        /// <summary>
        /// The comparison reads the Anzahl getter, which returns the same field; from null to 2.5
        /// notifies, 2.5 to 2.5 does not, and 2.5 back to null notifies again.
        /// </summary>
        public double? Anzahl
        {
            get { return anzahl; }
            set
            {
                if (Anzahl != value)
                {
                    anzahl = value;
                    RaisePropertyChanged("Anzahl");
                }
            }
        }

        /// <summary>
        /// IsMengeCa and Menge, like the Anzahl pair above, are set one after the other by
        /// BindToViewModel from the matching LmProbenahme members.
        /// </summary>
        public bool? IsMengeCa
        {
            get { return isMengeCa; }
            set
            {
                if (isMengeCa != value)
                {
                    isMengeCa = value;
                    RaisePropertyChanged("IsMengeCa");
                }
            }
        }

        /// <summary>
        /// Menge is a nullable double; null is stored and compared like any other value, so
        /// clearing it to null counts as a change.
        /// </summary>
        public double? Menge
        {
            get { return menge; }
            set
            {
                if (menge != value)
                {
                    menge = value;
                    RaisePropertyChanged("Menge");
                }
            }
        }

        /// <summary>
        /// IsVorhandeneAnzahlCa with VorhandeneAnzahl forms the third flag-and-quantity pair copied
        /// from LmProbenahme in BindToViewModel.
        /// </summary>
        public bool? IsVorhandeneAnzahlCa
        {
            get { return isVorhandeneAnzahlCa; }
            set
            {
                if (isVorhandeneAnzahlCa != value)
                {
                    isVorhandeneAnzahlCa = value;
                    RaisePropertyChanged("IsVorhandeneAnzahlCa");
                }
            }
        }

        public double? VorhandeneAnzahl
        {
            get { return vorhandeneAnzahl; }
            set
            {
                if (vorhandeneAnzahl != value)
                {
                    vorhandeneAnzahl = value;
                    RaisePropertyChanged("VorhandeneAnzahl");
                }
            }
        }

        /// <summary>
        /// IsBVMengeCa with BVMenge is the last flag-and-quantity pair; both are nullable and may
        /// be null independently of each other.
        /// </summary>
        public bool? IsBVMengeCa
        {
            get { return isBVMengeCa; }
            set
            {
                if (isBVMengeCa != value)
                {
                    isBVMengeCa = value;
                    RaisePropertyChanged("IsBVMengeCa");
                }
            }
        }

        public double? BVMenge
        {
            get { return bVMenge; }
            set
            {
                if (bVMenge != value)
                {
                    bVMenge = value;
                    RaisePropertyChanged("BVMenge");
                }
            }
        }

        /// <summary>
        /// IsAusdruck, IsPost, IsEmail and IsFax are independent flags, so more than one of them
        /// can be selected at once.
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsAusdruck
        {
            get { return isAusdruck; }
            set
            {
                if (isAusdruck != value)
                {
                    isAusdruck = value;
                    RaisePropertyChanged("IsAusdruck");
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsPost
        {
            get { return isPost; }
            set
            {
                if (isPost != value)
                {
                    isPost = value;
                    RaisePropertyChanged("IsPost");
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsEmail
        {
            get { return isEmail; }
            set
            {
                if (isEmail != value)
                {
                    isEmail = value;
                    RaisePropertyChanged("IsEmail");
                }
            }
        }
        
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsFax
        {
            get { return isFax; }
            set
            {
                if (isFax != value)
                {
                    isFax = value;
                    RaisePropertyChanged("IsFax");
                }
            }
        }

        /// <summary>
        /// IsUnterschriftVerweigert is a standalone flag; setting it does not change
        /// ManuellerVerantwortlicher or the selected BetriebsPersonal entries.
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsUnterschriftVerweigert
        {
            get { return isUnterschriftVerweigert; }
            set
            {
                if (isUnterschriftVerweigert != value)
                {
                    isUnterschriftVerweigert = value;
                    RaisePropertyChanged("IsUnterschriftVerweigert");
                }
            }
        }

        /// <summary>
        /// ManuellerVerantwortlicher is a free string kept separately from
        /// SelectedBetriebspersonalEntry and VerantwortlicherMitAnrede.
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public string ManuellerVerantwortlicher
        {
            get { return manuellerVerantwortlicher; }
            set
            {
                if (manuellerVerantwortlicher != value)
                {
                    manuellerVerantwortlicher = value;
                    RaisePropertyChanged("ManuellerVerantwortlicher");
                }
            }
        }


        /// <summary>
        /// Only the id of the chosen entry is kept here; any long value is accepted as it is,
        /// without a lookup in a catalog.
        /// </summary>
        [SerializeModelProperty]
        public long SelectedPSchwerpunkteCatalogEntryId
        {
            get { return selectedPSchwerpunkteCatalogEntryId; }
            set
            {
                if (selectedPSchwerpunkteCatalogEntryId != value)
                {
                    selectedPSchwerpunkteCatalogEntryId = value;
                    RaisePropertyChanged("SelectedPSchwerpunkteCatalogEntryId");
                }
            }
        }

        /// <summary>
        /// SelectedVersandartenCatalogEntryId and SelectedVersandartenCatalogEntry are held in
        /// separate fields; setting one does not update the other within this class.
        /// </summary>
        [SerializeModelProperty]
        public long SelectedVersandartenCatalogEntryId
        {
            get { return selectedVersandartenCatalogEntryId; }
            set
            {
                if (selectedVersandartenCatalogEntryId != value)
                {
                    selectedVersandartenCatalogEntryId = value;
                    RaisePropertyChanged("SelectedVersandartenCatalogEntryId");
                }
            }
        }

        /// <summary>
        /// For this object-typed property the setter uses the != operator of
        /// VersandartenCatalogEntry, so whether two entries count as equal depends on that type.
        /// </summary>
        [SerializeModelProperty( IsExportProperty = false )]
        public VersandartenCatalogEntry SelectedVersandartenCatalogEntry
        {
            get { return selectedVersandartenCatalogEntry; }
            set
            {
                if (selectedVersandartenCatalogEntry != value)
                {
                    selectedVersandartenCatalogEntry = value;
                    RaisePropertyChanged("SelectedVersandartenCatalogEntry");
                }
            }
        }

        /// <summary>
        /// With the static type IEnumerable, != compares references: assigning a new sequence with
        /// the same items still notifies, while changing the items of the current one raises
        /// nothing here.
        /// </summary>
        public IEnumerable<AuszeichnungenCatalogEntry> AuszeichnungenCatalog
        {
            get { return auszeichnungenCatalog; }
            set
            {
                if (auszeichnungenCatalog != value)
                {
                    auszeichnungenCatalog = value;
                    RaisePropertyChanged("AuszeichnungenCatalog");
                }
            }
        }

        /// <summary>
        /// Set by BindToViewModel from the Betrieb's BetriebsPersonalList; as with
        /// AuszeichnungenCatalog, only replacing the reference notifies.
        /// </summary>
        public IEnumerable<BetriebsPersonal> VorhBetriebspersonal
        {
            get { return vorhBetriebspersonal; }
            set
            {
                if (vorhBetriebspersonal != value)
                {
                    vorhBetriebspersonal = value;
                    RaisePropertyChanged("VorhBetriebspersonal");
                }
            }
        }

        /// <summary>
        /// SelectedBetriebspersonalEntry and VerantwortlicherMitAnrede both hold a BetriebsPersonal
        /// but are stored and notified independently of each other.
        /// </summary>
        public BetriebsPersonal SelectedBetriebspersonalEntry
        {
            get { return selectedBetriebspersonalEntry; }
            set
            {
                if (selectedBetriebspersonalEntry != value)
                {
                    selectedBetriebspersonalEntry = value;
                    RaisePropertyChanged("SelectedBetriebspersonalEntry");
                }
            }
        }

        public BetriebsPersonal VerantwortlicherMitAnrede
        {
            get { return verantwortlicherMitAnrede; }
            set
            {
                if (verantwortlicherMitAnrede != value)
                {
                    verantwortlicherMitAnrede = value;
                    RaisePropertyChanged("VerantwortlicherMitAnrede");
                }
            }
        }

        /// <summary>
        /// IsUZiel1Active, IsUZiel2Active and IsUZiel3Active are independent flags; none of the
        /// setters clears the others.
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsUZiel1Active
        {
            get { return isUZiel1Active; }
            set
            {
                if (isUZiel1Active != value)
                {
                    isUZiel1Active = value;
                    RaisePropertyChanged("IsUZiel1Active");
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsUZiel2Active
        {
            get { return isUZiel2Active; }
            set
            {
                if (isUZiel2Active != value)
                {
                    isUZiel2Active = value;
                    RaisePropertyChanged("IsUZiel2Active");
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsUZiel3Active
        {
            get { return isUZiel3Active; }
            set
            {
                if (isUZiel3Active != value)
                {
                    isUZiel3Active = value;
                    RaisePropertyChanged("IsUZiel3Active");
                }
            }
        }

        /// <summary>
        /// Copies an LmProbenahme into this view model in a fixed order: direct fields first, then
        /// the deserialized extended properties, then the base binding, so later steps override
        /// earlier values for the same property.
        /// </summary>
        public override void BindToViewModel(LmProbenahme lmProbenahme)
        {
            // Keeps the bound LmProbenahme in currentLmProbenahme before any property is assigned.
            currentLmProbenahme = lmProbenahme;

            CurrentAccount = lmProbenahme.Account;
            // lmProbenahme.Betrieb is dereferenced here and again below without a null check, so
            // both lmProbenahme and its Betrieb must be set before this is called.
            VorhBetriebspersonal = lmProbenahme.Betrieb.BetriebsPersonalList;
            
            #region Bezugsquelle
            //Hersteller/Importer selektiert in BezugsQuellen Liste.
            if(lmProbenahme.BezugsQuellen != null)
            {
                // Requires at least one BezugsQuelle with a non-null Quelle; with an empty list or
                // a null Quelle in the first entry, all Bezugsquelle properties keep their
                // previous values.
                if(lmProbenahme.BezugsQuellen.Count >= 1 && lmProbenahme.BezugsQuellen[0].Quelle != null)
                {
                    // Only the first entry is read; for a list of three sources, entries 1 and 2
                    // are ignored.
                    BezugsQuelle bz = lmProbenahme.BezugsQuellen[0];
                        
                    BezugsquelleBezeichnung = bz.Quelle.Bezeichnung;
                    BezugsquelleZusatzbezeichnung = bz.Quelle.ZusatzBezeichnung;
                    BezugsquelleStrasse = bz.Quelle.Strasse;
                    BezugsquelleHausnummer = bz.Quelle.Hausnummer;
                    BezugsQuellePLZ = bz.Quelle.Postleitzahl;
                    BezugsQuelleOrt = bz.Quelle.Ort;
                    // BezugsQuellenArt.Code is read just below without a null check, so a first
                    // source whose BezugsQuellenArt is null throws there.
                    BezugsQuellenArt = bz.BezugsQuellenArt;
                    BezugsquelleEMail = bz.Quelle.Email;

                    // Varianten Binding
                    if(bz.BezugsQuellenArt.Code == "Lieferant")
                    {
                        // Reached only when the code equals "Lieferant" by the case-sensitive
                        // string ==; any other code, for example "lieferant", matches neither
                        // branch and leaves only the address fields above set.
                        keepLieferantDataManuell = true;

                        IsBezugsQuelleInverkehrbringerLieferant = bz.IsInverkehrbringer;
                        // The selector picks the first catalog entry whose Code equals
                        // bz.BetriebExternalId; FirstOrDefault returns null when there is none.
                        LieferantCatMapper.SafeSetValue(
                            (cat) => cat.FirstOrDefault(l => l.Code == bz.BetriebExternalId));
                    }
                    else if(bz.BezugsQuellenArt.Code == "Hersteller")
                    {
                        keepHerstellerDataManuell = true;

                        IsBezugsQuelleInverkehrbringerHersteller = bz.IsInverkehrbringer;
                        // Same lookup as for the Lieferant branch, run against the Hersteller
                        // catalog with the same BetriebExternalId.
                        HerstellerCatMapper.SafeSetValue(
                            (cat) => cat.FirstOrDefault(h => h.Code == bz.BetriebExternalId));
                    }
                }
            }

            // Plain copies from the LmProbenahme; each goes through its property setter, so only
            // values that differ raise notifications.
            EntnahmeBetrieb = lmProbenahme.Betrieb;
            Bezeichnung = lmProbenahme.Bezeichnung;
            ExterneProbenKennung = lmProbenahme.ExterneProbenKennung;
            EANCode = lmProbenahme.EANCode;
            NachprobeZuNummer = lmProbenahme.NachprobeZuNummer;
            Haltbarkeit = lmProbenahme.Haltbarkeit;

            // The three dates are copied unchanged; no ordering between LieferDatum,
            // HerstellungsDatum and VersandDatum is checked.
            LieferDatum = lmProbenahme.LieferDatum;
            HerstellungsDatum = lmProbenahme.HerstellungsDatum;
            VersandDatum = lmProbenahme.VersandDatum;

            Bemerkung = lmProbenahme.Bemerkung;

            // Each approximation flag is set right before its quantity, so IsAnzahlCa is already
            // set when Anzahl changes.
            IsAnzahlCa = lmProbenahme.IsAnzahlCa;
            Anzahl = lmProbenahme.Anzahl;
            IsMengeCa = lmProbenahme.IsMengeCa;
            Menge = lmProbenahme.Menge;
            IsVorhandeneAnzahlCa = lmProbenahme.IsVorhandeneAnzahlCa;
            VorhandeneAnzahl = lmProbenahme.VorhandeneAnzahl;
            IsBVMengeCa = lmProbenahme.IsBVMengeCa;
            BVMenge = lmProbenahme.BVMenge;

            Haltbarkeitsart = lmProbenahme.Haltbarkeitsart;

            Auszeichnungen = lmProbenahme.Auszeichnungen;

            // ANPASSUNG-spezifische binder:
            if (lmProbenahme.Betrieb.BetriebsKontrollBereicheList != null)
            {
                if (lmProbenahme.Betrieb.BetriebsKontrollBereicheList.Count > 0)
                {
                    foreach (var entnahmeBetriebsKontrollBereich in lmProbenahme.Betrieb.BetriebsKontrollBereicheList)
                    {
                        // Entries are appended to whatever BetriebsAbteilungList already holds;
                        // the list is not cleared in this method.
                        BetriebsAbteilungList.Add(entnahmeBetriebsKontrollBereich);
                    }
                }
                // Free text is enabled only when there are no entries: three entries give false,
                // zero entries give true.
                IsEntnahmeFreitextEnabled = lmProbenahme.Betrieb.BetriebsKontrollBereicheList.Count == 0;
            }
            else
            {
                // A null list is handled like an empty one, so free text is enabled.
                IsEntnahmeFreitextEnabled = true;
            }

            if (lmProbenahme.Betrieb.BetriebsartList != null && lmProbenahme.BetriebsArt != null &&
                lmProbenahme.BetriebsArt.Id != null)
            {
                // Matches by Id; if no Betriebsart has that Id, SelectedBetriebsart becomes null,
                // while a null list, BetriebsArt or Id leaves it unchanged.
                SelectedBetriebsart =
                    lmProbenahme.Betrieb.BetriebsartList.FirstOrDefault(ba => ba.Id == lmProbenahme.BetriebsArt.Id);
            }
            #endregion

            // The property group key is the runtime type's full name, so a subclass instance reads
            // a different group; values found there are applied after, and so override, the direct
            // assignments above.
            ModelPropertySerializationService.Deserialize(
                lmProbenahme.ExtendedPropertiesContainer.GetPropertyGroup(GetType().FullName), this, null);

            // Called after the local assignments and the deserialization, so any property the base
            // class also sets ends up with the base value.
            base.BindToViewModel(lmProbenahme);

            // Assigned after the base binding, so these two values come from lmProbenahme even if
            // the base call wrote them.
            GegenZweitprobeArt = lmProbenahme.GegenZweitprobeArt;
            GzpEntsiegelungsDatum = lmProbenahme.GzpEntsiegelungsDatum;
            
            // Handlers are attached last and only see later changes to the collections these
            // properties return now; each call adds another subscription, so binding twice makes
            // each handler run twice per change.
            SelectedAngebotsform.CollectionChanged += this.SelectedAngebotsformOnCollectionChanged;
            SelectedAllergenkennzeichnung.CollectionChanged += this.SelectedAllergenkennzeichnungOnCollectionChanged;
            SelectedZusatzstoff.CollectionChanged += this.SelectedZusatzstoffOnCollectionChanged;
            SelectedKenntlichmachung.CollectionChanged += this.SelectedKenntlichmachungOnCollectionChanged;
        }
    }


}
