/*
 * Partial view model for a food sampling document ("LmProbenahme") that holds catalog mappers,
 * checkbox flags, text and date fields, and keeps pairs of them in step through their setters.
 * Most setters raise PropertyChanged only when the value really changes, and several also raise a
 * second, dependent property so bindings on it re-read. Turning some flags on clears a catalog
 * selection or runs a delete command, and the date and text properties update each other through
 * the "dd.MM.yyyy" format. Auszeichnungen and Haltbarkeitsart convert between flag groups and
 * catalog entries found by code. The private Validate methods return an error message or an empty
 * string when the input is acceptable.
 */
using MobileClientXT.Domain;
using MobileClientXT.Domain.Catalogs;
using MobileClientXT.ExtensionInterface.Shared;
using MobileClientXT.Foundation;
using MobileClientXT.Foundation.PropterySerialization;
using MobileClientXT.Persistence;
using MobileClientXT.UI.Shared.Services;
using NLog;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Waf.Applications;

namespace MobileClientXT.Extensions.lmpftNW
{
    public partial class DocumentLmProbenahmeNWViewModel : DocumentLmProbenahmeBase
    {
        /// <summary>
        /// Each mapper pairs a catalog entry type with a second type argument, either LmProbenahme
        /// or this view model; some entry types appear twice, such as Gebinde and Einheiten, and
        /// PlzCatMapper1 and PlzCatMapper2 share identical type arguments but are separate
        /// properties. Setters are private, so only this class can replace a mapper.
        /// </summary>
        public VmCatalogMapper<ProbenahmeMethodenCatalogEntry, DocumentLmProbenahmeNWViewModel> ProbenahmeMethodenCatMapper { get; private set; }
        public VmCatalogMapper<ProbenartenCatalogEntry, LmProbenahme> ProbenartCatMapper { get; private set; }

        public VmCatalogMapper<ProduktartenCatalogEntry, LmProbenahme> ProduktArtCatMapper { get; private set; }
        public VmCatalogMapper<GebindeCatalogEntry, LmProbenahme> GebindeCatMapper { get; private set; }
        public VmCatalogMapper<EinheitenCatalogEntry, LmProbenahme> EinheitenCatMapper { get; private set; }
        public VmCatalogMapper<GzpCatalogEntry, LmProbenahme> GZPCatMapper { get; private set; }
        public VmCatalogMapper<GemeindenCatalogEntry, DocumentLmProbenahmeNWViewModel> GemeindeCatMapper1 { get; private set; }
        public VmCatalogMapper<HerstellerCatalogEntry, DocumentLmProbenahmeNWViewModel> HerstellerCatMapper { get; private set; }
        public VmCatalogMapper<LieferantCatalogEntry, DocumentLmProbenahmeNWViewModel> LieferantCatMapper { get; private set; }
        public VmCatalogMapper<PostleitzahlenCatalogEntry, DocumentLmProbenahmeNWViewModel> PlzCatMapper1 { get; private set; }
        public VmCatalogMapper<PostleitzahlenCatalogEntry, DocumentLmProbenahmeNWViewModel> PlzCatMapper2 { get; private set; }

        public VmCatalogMapper<UntersuchungsAemterCatalogEntry, LmProbenahme> UamtCatMapper { get; private set; }
        public VmCatalogMapper<AngebotsformenCatalogEntry, LmProbenahme> AngebotsformCatMapper { get; private set; }
        public VmCatalogMapper<KuehlungenCatalogEntry, DocumentLmProbenahmeNWViewModel> KuehlungCatMapper { get; private set; }
        public VmCatalogMapper<GebindeCatalogEntry, DocumentLmProbenahmeNWViewModel> GzpGebindeCatMapper { get; private set; }
        public VmCatalogMapper<EinheitenCatalogEntry, DocumentLmProbenahmeNWViewModel> GzpEinheitenCatMapper { get; private set; }
        public VmCatalogMapper<ExterneProbenkennungsArtenCatalogEntry, LmProbenahme> ExtProbenKennzCatMapper { get; private set; }
        public VmCatalogMapper<PSchwerpunkteCatalogEntry, DocumentLmProbenahmeNWViewModel> SchwerpunkteCatMapper { get; private set; }

        /// <summary>
        /// This and the other SerializeModelProperty properties below with IsExportProperty = false
        /// are plain auto-properties here, with no change notification of their own.
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public PSchwerpunkteCatalogEntry Schwerpunkt { get; set; }

        [SerializeModelProperty(IsExportProperty = false)]
        public GemeindenCatalogEntry SonderEntnahmePLZ { get; set; }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsAngebotsformAnbruch
        {
            get { return isAngebotsformAnbruch; }
            set
            {
                if (isAngebotsformAnbruch != value)
                {
                    isAngebotsformAnbruch = value;                    
                    RaisePropertyChanged("IsAngebotsformAnbruch");
                    // Checking Anbruch clears the Angebotsform selection, and this happens after
                    // the flag's own PropertyChanged has been raised; unchecking leaves the
                    // mapper's selection untouched.
                    if (value) AngebotsformCatMapper.SelectedEntry = null;
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public KuehlungenCatalogEntry Kuehlung { get; set; }

        [SerializeModelProperty(IsExportProperty = false)]
        public GebindeCatalogEntry GzpGebinde { get; set; }

        [SerializeModelProperty(IsExportProperty = false)]
        public EinheitenCatalogEntry GzpEinheit { get; set; }

        [SerializeModelProperty(IsExportProperty = false)]
        public ProbenahmeMethodenCatalogEntry ProbenahmeMethode { get; set; }

        /// <summary>
        /// IsStrVG, IsVorlTabakG, IsLFGB51 and IsWeinuev share one pattern: switching any of them
        /// to true clears ProbenahmeMethodenCatMapper.SelectedEntry, while switching to false
        /// restores nothing. The four flags do not reset each other, so several can be true at
        /// once.
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsStrVG
        {
            get { return isStrVG; }
            set
            {
                if (isStrVG != value)
                {
                    isStrVG = value;
                    RaisePropertyChanged("IsStrVG");
                    if (value)
                        ProbenahmeMethodenCatMapper.SelectedEntry = null;
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsVorlTabakG
        {
            get { return isVorlTabakG; }
            set
            {
                if (isVorlTabakG != value)
                {
                    isVorlTabakG = value;
                    RaisePropertyChanged("IsVorlTabakG");
                    if (value)
                        ProbenahmeMethodenCatMapper.SelectedEntry = null;
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsLFGB51
        {
            get { return isLFGB51; }
            set
            {
                if (isLFGB51 != value)
                {
                    isLFGB51 = value;
                    RaisePropertyChanged("IsLFGB51");
                    if (value)
                        ProbenahmeMethodenCatMapper.SelectedEntry = null;
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsWeinuev
        {
            get { return isWeinuev; }
            set
            {
                if (isWeinuev != value)
                {
                    isWeinuev = value;
                    RaisePropertyChanged("IsWeinuev");
                    if (value)
                        ProbenahmeMethodenCatMapper.SelectedEntry = null;
                }
            }
        }

        public DelegateCommand HerstellerDelete { get; set; }
        public DelegateCommand LieferantDelete { get; set; }

        [SerializeModelProperty(IsExportProperty = false)]
        public string ProbeNummerSegment2
        {
            get
            {
                return probeNummerSegment2;
            }
            set
            {
                if (probeNummerSegment2 != value)
                {
                    // Whitespace is stripped before storing, while the equality check above
                    // compares the raw input, so input that differs only in whitespace from the
                    // stored value still counts as a change. ProbeNummer is raised as well because
                    // its text is built from this segment.
                    probeNummerSegment2 = value != null ? value.RemoveWhitespaces() : value;
                    RaisePropertyChanged("ProbeNummerSegment2");
                    RaisePropertyChanged("ProbeNummer");
                }
            }
        }

        public string ProbeNummer
        {
            get
            {
                // NW_PROBENUMMER_FORMAT is applied with the segment as its only argument, so the
                // full number always reflects the current segment and is never stored separately.
                string nummer = string.Format(NW_PROBENUMMER_FORMAT, probeNummerSegment2);
                // Every read of ProbeNummer creates a new UTF-8 MemoryStream and assigns it to
                // ProbeNummerData; because the new stream is always a different reference, each
                // read also raises PropertyChanged for ProbeNummerData.
                ProbeNummerData = new MemoryStream(Encoding.UTF8.GetBytes(nummer));
                return nummer;
            }
        }

        /// <summary>
        /// Holds the encoded form of ProbeNummer and is replaced from the ProbeNummer getter; a
        /// direct assignment raises a change only when the reference differs.
        /// </summary>
        public MemoryStream ProbeNummerData
        {
            get
            {
                return probeNummerData;
            }
            set
            {
                if (probeNummerData != value)
                {
                    probeNummerData = value;
                    RaisePropertyChanged("ProbeNummerData");
                }
            }
        }

        /// <summary>
        /// Raising SelectedEntnahmeplatzCatalogEntry here as well lets bindings on that property
        /// re-read when this flag changes.
        /// </summary>
        public bool IsEntnahmeortCatalogEntryEmpty
        {
            get
            {
                return isEntnahmeortCatalogEntryEmpty;
            }
            set
            {
                if (isEntnahmeortCatalogEntryEmpty != value)
                {
                    isEntnahmeortCatalogEntryEmpty = value;
                    RaisePropertyChanged("IsEntnahmeortCatalogEntryEmpty");
                    RaisePropertyChanged("SelectedEntnahmeplatzCatalogEntry");
                }
            }
        }

        /// <summary>
        /// ValidateEntnahmeplatz accepts either this text or a selected catalog entry, so a text
        /// change also raises SelectedEntnahmeplatzCatalogEntry.
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public string EntnahmeplatzText
        {
            get
            {
                return entnahmeplatzText;
            }
            set
            {
                if (entnahmeplatzText != value)
                {
                    entnahmeplatzText = value;
                    RaisePropertyChanged("EntnahmeplatzText");
                    RaisePropertyChanged("SelectedEntnahmeplatzCatalogEntry");
                }
            }
        }

        /// <summary>
        /// Compared with != before storing, so reassigning the same entry raises no notification.
        /// </summary>
        public GzpCatalogEntry SelectedGzpCatalogEntry
        {
            get
            {
                return selectedGzpCatalogEntry;
            }
            set
            {
                if (selectedGzpCatalogEntry != value)
                {
                    selectedGzpCatalogEntry = value;
                    RaisePropertyChanged("SelectedGzpCatalogEntry");
                }
            }
        }

        /// <summary>
        /// Only a different sequence reference triggers a notification; changes inside the same
        /// collection instance are not announced here.
        /// </summary>
        public IEnumerable<EntnahmeplatzCatalogEntry> EntnahmeplatzCatalog
        {
            get
            {
                return entnahmeplatzCatalog;
            }
            set
            {
                if (entnahmeplatzCatalog != value)
                {
                    entnahmeplatzCatalog = value;
                    RaisePropertyChanged("EntnahmeplatzCatalog");
                }
            }
        }

        /// <summary>
        /// Paired with HerstellungsDatumText: a non-null date writes its "dd.MM.yyyy" form into the
        /// text, and in that nested text setter the formatted date equals the new text, so the date
        /// is kept.
        /// </summary>
        public DateTime? HerstellungsDatum
        {
            get
            {
                return herstellungsDatum;
            }
            set
            {
                if (herstellungsDatum != value)
                {
                    herstellungsDatum = value;

                    // Setting the date to null leaves the previous text as it is, because the text
                    // is only rewritten when a value is present.
                    if (herstellungsDatum.HasValue)
                    {
                        HerstellungsDatumText = $"{value:dd.MM.yyyy}";
                    }
                    RaisePropertyChanged("HerstellungsDatumText");
                    RaisePropertyChanged("HerstellungsDatum");
                }
            }
        }

        /// <summary>
        /// Only the text form carries SerializeModelProperty; the DateTime? property above has no
        /// attribute.
        /// </summary>
        [SerializeModelProperty]
        public string HerstellungsDatumText
        {
            get
            {
                return herstellungsDatumText;
            }
            set
            {
                if (herstellungsDatumText != value)
                {
                    herstellungsDatumText = value;
                    
                    // A null text leaves the date unchanged, so clearing the text alone does not
                    // clear HerstellungsDatum.
                    if (herstellungsDatumText != null)
                    {
                        // Typed text that does not match the current date formatted as
                        // "dd.MM.yyyy" clears the date, so a stale date is never shown next to
                        // different text. The text itself is kept; when the date is already null
                        // the formatted value is an empty string, and the date stays null.
                        if($"{HerstellungsDatum:dd.MM.yyyy}" != herstellungsDatumText)
                            HerstellungsDatum = null;
                    }
                    RaisePropertyChanged("HerstellungsDatum");
                    RaisePropertyChanged("HerstellungsDatumText");
                }
            }
        }

        /// <summary>
        /// Same pairing as HerstellungsDatum: a non-null date rewrites LieferDatumText, and a null
        /// date leaves the text unchanged.
        /// </summary>
        public DateTime? LieferDatum
        {
            get
            {
                return lieferDatum;
            }
            set
            {
                if (lieferDatum != value)
                {
                    lieferDatum = value;

                    if (lieferDatum != null)
                    {
                        LieferDatumText = $"{value:dd.MM.yyyy}";
                    }
                    RaisePropertyChanged("LieferDatumText");
                    RaisePropertyChanged("LieferDatum");
                }
            }
        }

        /// <summary>
        /// Mirrors HerstellungsDatumText for the delivery date and is the serialized form of that
        /// pair.
        /// </summary>
        [SerializeModelProperty]
        public string LieferDatumText
        {
            get
            {
                return lieferDatumText;
            }
            set
            {
                if (lieferDatumText != value)
                {
                    lieferDatumText = value;

                    if(lieferDatumText != null)
                    {
                        // Text that differs from the current LieferDatum in "dd.MM.yyyy" form
                        // clears LieferDatum; text equal to it, as written by the LieferDatum
                        // setter, keeps the date.
                        if ($"{LieferDatum:dd.MM.yyyy}" != lieferDatumText)
                            LieferDatum = null;
                    }
                    RaisePropertyChanged("LieferDatum");
                    RaisePropertyChanged("LieferDatumText");
                }
            }
        }


        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsHerstellerSelbstHergestellt
        {
            get
            {
                return isHerstellerSelbstHergestellt;
            }
            set
            {
                if (this.isHerstellerSelbstHergestellt != value)
                {
                    // Checking this box first runs HerstellerDelete and only then stores the flag.
                    // HerstellerBezeichnung is raised because ValidateHerstellerBezeichnung reads
                    // this flag.
                    if (value)
                    {
                        HerstellerDelete.Execute(null);
                    }
                    this.isHerstellerSelbstHergestellt = value;
                    RaisePropertyChanged("IsHerstellerSelbstHergestellt");
                    RaisePropertyChanged("HerstellerBezeichnung");
                }
            }
        }

        /// <summary>
        /// Works like IsHerstellerSelbstHergestellt: checking runs HerstellerDelete before the flag
        /// is stored, and unchecking does not restore any deleted data.
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsHerstellerNichtErmittelbar
        {
            get
            {
                return isHerstellerNichtErmittelbar;
            }
            set
            {
                if (isHerstellerNichtErmittelbar != value)
                {
                    if (value)
                    {
                        HerstellerDelete.Execute(null);
                    }
                    isHerstellerNichtErmittelbar = value;
                    RaisePropertyChanged("IsHerstellerNichtErmittelbar");
                    RaisePropertyChanged("HerstellerBezeichnung");
                }
            }
        }

        /// <summary>
        /// Checking runs LieferantDelete before the flag is stored; no other property is raised
        /// here.
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsLieferantWieHersteller
        {
            get
            {
                return isLieferantWieHersteller;
            }
            set
            {
                if(isLieferantWieHersteller != value)
                {
                    if (value)
                    {
                        LieferantDelete.Execute(null);
                    }
                    isLieferantWieHersteller = value;
                    RaisePropertyChanged("IsLieferantWieHersteller");
                }
            }
        }

        /// <summary>
        /// Same pattern as IsLieferantWieHersteller; both flags can be true at the same time, and
        /// each one runs LieferantDelete when it is checked.
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsLieferantNichtErmittelbar
        {
            get
            {
                return isLieferantNichtErmittelbar;
            }
            set
            {
                if(isLieferantNichtErmittelbar != value)
                {
                    if (value)
                    {
                        LieferantDelete.Execute(null);
                    }
                    isLieferantNichtErmittelbar = value;
                    RaisePropertyChanged("IsLieferantNichtErmittelbar");
                }
            }
        }

        /// <summary>
        /// Computed on read; the IsMhdDatum and IsVerbrauchsDatum setters raise this name so
        /// bindings refresh.
        /// </summary>
        public bool IsMhdOrVerbrauchsDatumChecked => IsMhdDatum || IsVerbrauchsDatum;

        /// <summary>
        /// Null and empty strings both fail; a Bezeichnung made only of spaces passes, because
        /// string.IsNullOrEmpty does not trim.
        /// </summary>
        private string ValidateBezeichnung(Object objectInstance, string memberName)
        {
            if (string.IsNullOrEmpty(Bezeichnung))
            {
                return "Eine Probenbezeichnung muss eingegeben werden.";
            }
            return "";
        }

        /// <summary>
        /// Only a missing value fails; any number, including zero or a negative number, passes.
        /// </summary>
        private string ValidateAnzahl(Object objectInstance, string memberName)
        {
            if (!this.Anzahl.HasValue)
            {
                return "Eine Anzahl/Menge muss eingegeben werden.";
            }
            return "";
        }

        /// <summary>
        /// Fails only when the name is empty and neither IsHerstellerSelbstHergestellt nor
        /// IsHerstellerNichtErmittelbar is checked. For example, an empty name with "nicht
        /// ermittelbar" checked passes.
        /// </summary>
        private string ValidateHerstellerBezeichnung(Object objectInstance, string memberName)
        {
            if (string.IsNullOrEmpty(HerstellerBezeichnung)
                && !IsHerstellerSelbstHergestellt
                && !IsHerstellerNichtErmittelbar)
            {
                return "Eine Herstellerbezeichnung muss eingegeben werden.";
            }
            return "";
        }

        private string ValidateProbeSegment2(Object objectInstance, string memberName)
        {
            // The length check trims first, and any "_" makes the segment invalid. Values longer
            // than 12 characters pass this check even though the message names exactly 12.
            if (string.IsNullOrEmpty(this.probeNummerSegment2) || this.probeNummerSegment2.Contains("_") || this.probeNummerSegment2.Trim().Length < 12)
            {
                return "Die Probenummer muss 12 Zeichen lang sein.";
            }
            // Reading ProbeNummer here also rebuilds ProbeNummerData. The number that
            // currentLmProbenahme already has, compared without regard to case, is excluded so a
            // saved document does not flag its own number as taken.
            if (this.numberValidationService != null //Deaktiviere die Probenummervalidierung, wenn keine Probenummerngenerierung vorhanden ist. 
                && !ProbeNummer.Equals(this.currentLmProbenahme.Nummer, StringComparison.CurrentCultureIgnoreCase) 
                && this.numberValidationService.ProbenummerExists(this.ProbeNummer))
            {
                return "Die Probenummer wurde bereits vergeben.";
            }
            return "";
        }

        /// <summary>
        /// Reads the backing field isAuszeichnungSonstiges directly; when Sonstiges is not checked,
        /// no selection is required.
        /// </summary>
        private string ValidateAuszeichnung(Object objectInstance, string memberName)
        {
            if (SelectedAuszeichnungenCatalogEntry==null && isAuszeichnungSonstiges)
            {
                return "Eine Auszeichnung wird benötigt.";
            }
            return "";
        }

        /// <summary>
        /// An error arises only when Sonstiges is checked and neither free text nor a catalog entry
        /// is given; either one alone is enough.
        /// </summary>
        private string ValidateEntnahmeplatz(Object objectInstance, string memberName)
        {
            if (string.IsNullOrEmpty(this.EntnahmeplatzText) && SelectedEntnahmeplatzCatalogEntry == null && isEntnahmeortSonstiges)
            {
                return "Ein Entnahmeplatz wird benötigt.";
            }
            return "";
        }

        /// <summary>
        /// Together with IsVerbrauchsDatum this forms the flag pair behind Haltbarkeitsart and
        /// IsMhdOrVerbrauchsDatumChecked.
        /// </summary>
        public bool IsMhdDatum
        {
            get
            {
                return isMhdDatum;
            }
            set
            {
                if (isMhdDatum != value)
                {
                    isMhdDatum = value;
                    RaisePropertyChanged("IsMhdDatum");
                    RaisePropertyChanged("IsMhdOrVerbrauchsDatumChecked");
                }
            }
        }

        public bool IsVerbrauchsDatum
        {
            get
            {
                return isVerbrauchsDatum;
            }
            set
            {
                if (isVerbrauchsDatum != value)
                {
                    isVerbrauchsDatum = value;
                    RaisePropertyChanged("IsVerbrauchsDatum");
                    RaisePropertyChanged("IsMhdOrVerbrauchsDatumChecked");
                }
            }
        }

        /// <summary>
        /// Plain notifying property; Haltbarkeitsart below does not read or write it.
        /// </summary>
        public HaltbarkeitsArtenCatalogEntry SelectedHaltbarkeitsArtenCatalogEntry
        {
            get
            {
                return selectedHaltbarkeitsArtenCatalogEntry;
            }
            set
            {
                if (selectedHaltbarkeitsArtenCatalogEntry != value)
                {
                    selectedHaltbarkeitsArtenCatalogEntry = value;
                    RaisePropertyChanged("SelectedHaltbarkeitsArtenCatalogEntry");
                }
            }
        }

        public HaltbarkeitsArtenCatalogEntry Haltbarkeitsart
        {
            get
            {
                // MHD wins when both flags are true, because its branch is checked first; with
                // neither flag set the result is null. Each read queries catalogEntryRepository
                // again by code.
                if (IsMhdDatum == true)
                {
                    return catalogEntryRepository.FindByCode<HaltbarkeitsArtenCatalogEntry>("mhd");
                }
                else if (IsVerbrauchsDatum == true)
                {
                    return catalogEntryRepository.FindByCode<HaltbarkeitsArtenCatalogEntry>("verbrauchsdatum");
                }
                return null;
            }
            set
            {
                // The code decides both flags: "mhd" sets only IsMhdDatum, "verbrauchsdatum" sets
                // only IsVerbrauchsDatum, and any other code or null clears both.
                if (value != null)
                {
                    IsMhdDatum = value.Code == "mhd";
                    IsVerbrauchsDatum = value.Code == "verbrauchsdatum";
                }
                else
                {
                    IsMhdDatum = false;
                    IsVerbrauchsDatum = false;
                }
            }
        }

        /// <summary>
        /// IsAuszeichnungSchild, Preistafel, Speisekarte and MuendlicheAngabe each stand for one
        /// fixed catalog code in Auszeichnungen ("03", "06", "04", "05"); Etikett and
        /// OrgVerpackung, below, are plain notifying flags.
        /// </summary>
        public bool IsAuszeichnungSchild
        {
            get
            {
                return isAuszeichnungSchild;
            }
            set
            {
                if (isAuszeichnungSchild != value)
                {
                    isAuszeichnungSchild = value;
                    RaisePropertyChanged("IsAuszeichnungSchild");
                }
            }
        }

        public bool IsAuszeichnungEtikett
        {
            get
            {
                return isAuszeichnungEtikett;
            }
            set
            {
                if (isAuszeichnungEtikett != value)
                {
                    isAuszeichnungEtikett = value;
                    RaisePropertyChanged("IsAuszeichnungEtikett");
                }
            }
        }

        public bool IsAuszeichnungOrgVerpackung
        {
            get
            {
                return isAuszeichnungOrgVerpackung;
            }
            set
            {
                if (isAuszeichnungOrgVerpackung != value)
                {
                    isAuszeichnungOrgVerpackung = value;
                    RaisePropertyChanged("IsAuszeichnungOrgVerpackung");
                }
            }
        }

        public bool IsAuszeichnungPreistafel
        {
            get
            {
                return isAuszeichnungPreistafel;
            }
            set
            {
                if (isAuszeichnungPreistafel != value)
                {
                    isAuszeichnungPreistafel = value;
                    RaisePropertyChanged("IsAuszeichnungPreistafel");
                }
            }
        }

        public bool IsAuszeichnungSpeisekarte
        {
            get
            {
                return isAuszeichnungSpeisekarte;
            }
            set
            {
                if (isAuszeichnungSpeisekarte != value)
                {
                    isAuszeichnungSpeisekarte = value;
                    RaisePropertyChanged("IsAuszeichnungSpeisekarte");
                }
            }
        }

        public bool IsAuszeichnungMuendlicheAngabe
        {
            get
            {
                return isAuszeichnungMuendlicheAngabe;
            }
            set
            {
                if (isAuszeichnungMuendlicheAngabe != value)
                {
                    isAuszeichnungMuendlicheAngabe = value;
                    RaisePropertyChanged("IsAuszeichnungMuendlicheAngabe");
                }
            }
        }

        /// <summary>
        /// Raising SelectedAuszeichnungenCatalogEntry here lets bindings on the selection re-read
        /// when Sonstiges is toggled.
        /// </summary>
        public bool IsAuszeichnungSonstiges
        {
            get
            {
                return isAuszeichnungSonstiges;
            }
            set
            {
                if (isAuszeichnungSonstiges != value)
                {
                    isAuszeichnungSonstiges = value;
                    RaisePropertyChanged("IsAuszeichnungSonstiges");
                    RaisePropertyChanged("SelectedAuszeichnungenCatalogEntry");
                }
            }
        }

        /// <summary>
        /// Holds the free choice used when IsAuszeichnungSonstiges is checked; the Auszeichnungen
        /// setter writes the backing field directly.
        /// </summary>
        public AuszeichnungenCatalogEntry SelectedAuszeichnungenCatalogEntry
        {
            get
            {
                return selectedAuszeichnungenCatalogEntry;
            }
            set
            {
                if (selectedAuszeichnungenCatalogEntry != value)
                {
                    selectedAuszeichnungenCatalogEntry = value;
                    RaisePropertyChanged("SelectedAuszeichnungenCatalogEntry");
                }
            }
        }

        public IList<AuszeichnungenCatalogEntry> Auszeichnungen
        {
            get
            {
                // A new list is built on every read, so changing it does not write back to the
                // flags; assign the Auszeichnungen property to change them.
                IList<AuszeichnungenCatalogEntry> result = new List<AuszeichnungenCatalogEntry>();
                if (IsAuszeichnungSchild)
                {
                    // Each checked flag is looked up by its code twice, once to test and once to
                    // add. A code missing from the catalog is logged as a warning and skipped, so
                    // the list can be shorter than the number of checked flags.
                    if (catalogEntryRepository.FindByCode<AuszeichnungenCatalogEntry>("03") != null)
                    {
                        result.Add(catalogEntryRepository.FindByCode<AuszeichnungenCatalogEntry>("03"));
                    }
                    else
                    {
                        logger.Warn("Katalogeintrag \"{0}\" nicht gefunden in Katalog {1}", "03", "AuszeichnungenCatalogEntry");
                    }
                }
                if (IsAuszeichnungPreistafel)
                {
                    if (catalogEntryRepository.FindByCode<AuszeichnungenCatalogEntry>("06") != null)
                    {
                        result.Add(catalogEntryRepository.FindByCode<AuszeichnungenCatalogEntry>("06"));
                    }
                    else
                    {
                        logger.Warn("Katalogeintrag \"{0}\" nicht gefunden in Katalog {1}", "06", "AuszeichnungenCatalogEntry");
                    }
                }
                if (IsAuszeichnungSpeisekarte)
                {
                    if (catalogEntryRepository.FindByCode<AuszeichnungenCatalogEntry>("04") != null)
                    {
                        result.Add(catalogEntryRepository.FindByCode<AuszeichnungenCatalogEntry>("04"));
                    }
                    else
                    {
                        logger.Warn("Katalogeintrag \"{0}\" nicht gefunden in Katalog {1}", "04", "AuszeichnungenCatalogEntry");
                    }
                }
                if (IsAuszeichnungMuendlicheAngabe)
                {
                    if (catalogEntryRepository.FindByCode<AuszeichnungenCatalogEntry>("05") != null)
                    {
                        result.Add(catalogEntryRepository.FindByCode<AuszeichnungenCatalogEntry>("05"));
                    }
                    else
                    {
                        logger.Warn("Katalogeintrag \"{0}\" nicht gefunden in Katalog {1}", "05", "AuszeichnungenCatalogEntry");
                    }
                }
                // The selected entry is appended as it is, without a repository lookup;
                // ValidateAuszeichnung reports the case where Sonstiges is checked but nothing is
                // selected.
                if (IsAuszeichnungSonstiges)
                {
                    result.Add(this.SelectedAuszeichnungenCatalogEntry);
                }

                return result;
            }
            set
            {
                // All five mapped flags are reset first, so a null or empty list leaves none of
                // them checked while the earlier Sonstiges selection stays stored.
                IsAuszeichnungSchild = false;
                IsAuszeichnungPreistafel = false;
                IsAuszeichnungSpeisekarte = false;
                IsAuszeichnungMuendlicheAngabe = false;
                IsAuszeichnungSonstiges = false;
                // Example: a list with codes "03" and "99" checks Schild and Sonstiges and stores
                // the "99" entry as the selection, so a later read returns the "03" entry followed
                // by that "99" entry.
                if (value != null && value.Count > 0)                
                {
                    foreach (AuszeichnungenCatalogEntry auszeichnungen in value)
                    {
                        if (auszeichnungen.Code == "03")
                        {
                            IsAuszeichnungSchild = true;
                        }
                        else if (auszeichnungen.Code == "06")
                        {
                            IsAuszeichnungPreistafel = true;
                        }
                        else if (auszeichnungen.Code == "04")
                        {
                            IsAuszeichnungSpeisekarte = true;
                        }
                        else if (auszeichnungen.Code == "05")
                        {
                            IsAuszeichnungMuendlicheAngabe = true;
                        }
                        else
                        {
                            // Every code not in the four fixed ones counts as Sonstiges; with
                            // several such entries the last one in the list remains selected.
                            IsAuszeichnungSonstiges = true;
                            selectedAuszeichnungenCatalogEntry = auszeichnungen;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The Entnahmeort flags Verkaufsraum through OeffentlicherPlatz are independent notifying
        /// booleans; none of them clears the others.
        /// </summary>
        public bool IsEntnahmeortVerkaufsraum
        {
            get
            {
                return isEntnahmeortVerkaufsraum;
            }
            set
            {
                if (isEntnahmeortVerkaufsraum != value)
                {
                    isEntnahmeortVerkaufsraum = value;
                    RaisePropertyChanged("IsEntnahmeortVerkaufsraum");
                }
            }
        }

        public bool IsEntnahmeortHerstellungsraum
        {
            get
            {
                return isEntnahmeortHerstellungsraum;
            }
            set
            {
                if (isEntnahmeortHerstellungsraum != value)
                {
                    isEntnahmeortHerstellungsraum = value;
                    RaisePropertyChanged("IsEntnahmeortHerstellungsraum");
                }
            }
        }

        public bool IsEntnahmeortBedientheke
        {
            get
            {
                return isEntnahmeortBedientheke;
            }
            set
            {
                if (isEntnahmeortBedientheke != value)
                {
                    isEntnahmeortBedientheke = value;
                    RaisePropertyChanged("IsEntnahmeortBedientheke");
                }
            }
        }

        public bool IsEntnahmeortLagerraum
        {
            get
            {
                return isEntnahmeortLagerraum;
            }
            set
            {
                if (isEntnahmeortLagerraum != value)
                {
                    isEntnahmeortLagerraum = value;
                    RaisePropertyChanged("IsEntnahmeortLagerraum");
                }
            }
        }

        public bool IsEntnahmeortOeffentlicherPlatz
        {
            get
            {
                return isEntnahmeortOeffentlicherPlatz;
            }
            set
            {
                if (isEntnahmeortOeffentlicherPlatz != value)
                {
                    isEntnahmeortOeffentlicherPlatz = value;
                    RaisePropertyChanged("IsEntnahmeortOeffentlicherPlatz");
                }
            }
        }

        /// <summary>
        /// Sonstiges is the Entnahmeort option that makes ValidateEntnahmeplatz require a text or
        /// an entry, which is why the selected entry is raised too.
        /// </summary>
        public bool IsEntnahmeortSonstiges
        {
            get
            {
                return isEntnahmeortSonstiges;
            }
            set
            {
                if (isEntnahmeortSonstiges != value)
                {
                    isEntnahmeortSonstiges = value;
                    RaisePropertyChanged("IsEntnahmeortSonstiges");
                    RaisePropertyChanged("SelectedEntnahmeplatzCatalogEntry");
                }
            }
        }

        /// <summary>
        /// Re-raised by IsEntnahmeortCatalogEntryEmpty, EntnahmeplatzText and
        /// IsEntnahmeortSonstiges, so bindings on it refresh when those inputs change even if the
        /// entry itself stays the same.
        /// </summary>
        public EntnahmeplatzCatalogEntry SelectedEntnahmeplatzCatalogEntry
        {
            get
            {
                return selectedEntnahmeplatzCatalogEntry;
            }
            set
            {
                if (selectedEntnahmeplatzCatalogEntry != value)
                {
                    selectedEntnahmeplatzCatalogEntry = value;
                    RaisePropertyChanged("SelectedEntnahmeplatzCatalogEntry");
                }
            }
        }
    }
}
