/*
 * Holds the bindable state behind this sampling view model's catalog pickers, Bezugsquelle
 * checkboxes, Gegen- and Zweitprobe flags, best-before date, sample number and multi-select
 * summaries. Most setters compare the new value with a backing field, store it, raise
 * PropertyChanged and then update dependent flags, so one checkbox change can run through several
 * other properties. The Bezugsquelle flags and the GZ flags are each turned into a single catalog
 * entry by a getter that queries catalogEntryRepository by code or external id. The matching
 * setters turn an entry back into flags. Collection-changed handlers join multi-select choices
 * into comma-separated text, and the Angebotsform text switches the self-made option on or off.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel.Composition;
using System.Diagnostics.Contracts;
using System.IO;
using System.Linq;
using System.Runtime.Remoting.Contexts;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Xml.Linq;
using MobileClientXT.Domain;
using MobileClientXT.Domain.Catalogs;
using MobileClientXT.ExtensionInterface;
using MobileClientXT.ExtensionInterface.Shared;
using MobileClientXT.Persistence;
using MobileClientXT.Foundation;
using MobileClientXT.Foundation.PropterySerialization;
using NLog;
using System.Windows.Documents;
using System.IO.Compression;
using System.Waf.Applications;


namespace MobileClientXT.Extensions.lmpftNI
{
    public partial class DocumentLmProbenahmeNIViewModel : DocumentLmProbenahmeBase
    {
        /// <summary>
        /// Each mapper pairs a catalog entry type with a target type. The first seven target
        /// LmProbenahme; from HerstellerCatMapper onward they target this view model. The setters
        /// are private, so only this class assigns the mappers.
        /// </summary>
        public VmCatalogMapper<ProbenartenCatalogEntry, LmProbenahme> ProbenartCatMapper { get; private set; }
        public VmCatalogMapper<AngebotsformenCatalogEntry, LmProbenahme> AngebotsformCatMapper { get; private set; }
        public VmCatalogMapper<LaenderCatalogEntry, LmProbenahme> LandCatMapper { get; private set; }
        public VmCatalogMapper<ProduktartenCatalogEntry, LmProbenahme> ProduktArtCatMapper { get; private set; }
        public VmCatalogMapper<GebindeCatalogEntry, LmProbenahme> GebindeCatMapper { get; private set; }
        public VmCatalogMapper<EinheitenCatalogEntry, LmProbenahme> EinheitenCatMapper { get; private set; }
        public VmCatalogMapper<UntersuchungsAemterCatalogEntry, LmProbenahme> UntersuchungsamtCatMapper { get; private set; }
        public VmCatalogMapper<HerstellerCatalogEntry, DocumentLmProbenahmeNIViewModel> HerstellerCatMapper { get; private set; }
        public VmCatalogMapper<PostleitzahlenCatalogEntry, DocumentLmProbenahmeNIViewModel> PlzCatMapper1 { get; private set; }
        public VmCatalogMapper<LieferantCatalogEntry, DocumentLmProbenahmeNIViewModel> LieferantCatMapper { get; private set; }
        public VmCatalogMapper<UntersuchungsZieleCatalogEntry, DocumentLmProbenahmeNIViewModel> UntersuchungsZieleCatMapper1 { get; private set; }
        public VmCatalogMapper<UntersuchungsZieleCatalogEntry, DocumentLmProbenahmeNIViewModel> UntersuchungsZieleCatMapper2 { get; private set; }

        [SerializeModelProperty(IsExportProperty = false)]
        public UntersuchungsZieleCatalogEntry UZiel1 { get; set; }

        [SerializeModelProperty(IsExportProperty = false)]
        public UntersuchungsZieleCatalogEntry UZiel2 { get; set; }

        public VmCatalogMapper<PSchwerpunkteCatalogEntry, DocumentLmProbenahmeNIViewModel> SchwerpunktCatMapper { get; private set; }
        [SerializeModelProperty(IsExportProperty = false)]
        public PSchwerpunkteCatalogEntry Schwerpunkt { get; set; }

        [SerializeModelProperty(IsExportProperty = true)]
        public string EntnahmePlatzFreitext
        {
            get { return entnahmePlatzFreitext; }
            set { SetField(ref entnahmePlatzFreitext, value, () => EntnahmePlatzFreitext); }
        }

        //Delegate Command DE
        public DelegateCommand DeCommand
        {
            // Returns the deCommand field as it is; the getter does not create the command.
            get { return deCommand; }
        }
        /// <summary>
        /// Always true, so this check never disables the bound control.
        /// </summary>
        private bool CanShowDe()
        {
            return true;
        }
        private void ShowDe()
        {
            // Replaces the country mapper's selection with whatever the repository returns for
            // code "01202".
            LandCatMapper.SelectedEntry = catalogEntryRepository.FindByCode<LaenderCatalogEntry>("01202");
        }

        //Betriebsabteilung


        public IList<BetriebsAbteilung> BetriebsAbteilungList
        {
            get { return betriebsAbteilungList; }
            set
            {
                if (betriebsAbteilungList != value)
                {
                    betriebsAbteilungList = value;
                    RaisePropertyChanged("BetriebsAbteilungList");
                }
            }
        }


        public bool IsEntnahmeFreitextEnabled
        {
            get { return isEntnahmeFreitextEnabled; }
            set
            {
                if (isEntnahmeFreitextEnabled != value)
                {
                    isEntnahmeFreitextEnabled = value;
                    RaisePropertyChanged("IsEntnahmeFreitextEnabled");
                }
            }
        }

        public bool IsEntnahmeCatalogEntryEmpty
        {
            get { return isEntnahmeCatalogEntryEmpty; }
            set
            {
                if (isEntnahmeCatalogEntryEmpty != value)
                {
                    isEntnahmeCatalogEntryEmpty = value;
                    RaisePropertyChanged("IsEntnahmeCatalogEntryEmpty");
                    // EntnahmeAbteilung is raised as well, so bindings on it re-read it whenever
                    // this empty state flips.
                    RaisePropertyChanged("EntnahmeAbteilung");
                }
            }
        }

        public IList<string> SpezProbenartColl
        {
            get { return spezProbenartColl; }
            set
            {
                if (spezProbenartColl != value)
                {
                    spezProbenartColl = value;
                    RaisePropertyChanged("SpezProbenartColl");
                }
            }
        }

        public string SelectedProArt
        {
            get { return selectedProArt; }
            set
            {
                if (selectedProArt != value)
                {
                    selectedProArt = value;
                    RaisePropertyChanged("SelectedProArt");
                }
            }
        }

        public DelegateCommand HerstellerDelete { get; set; }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsBezugsquelleEnabled
        {
            get { return isBezugsquelleEnabled; }
            // IsBezugsQuelleCheckedChanged normally drives this value. A change re-raises all four
            // Bezugsquelle flags so their checkboxes refresh together.
            set
            {
                if (isBezugsquelleEnabled != value)
                {
                    isBezugsquelleEnabled = value;
                    RaisePropertyChanged("IsBezugsquelleEnabled");
                    RaisePropertyChanged("IsBezugsQuelleHersteller");
                    RaisePropertyChanged("IsBezugsQuelleImporteur");
                    RaisePropertyChanged("IsBezugsQuelleSelbstHergestellt");
                    RaisePropertyChanged("IsBezugsQuelleLieferant");
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsBezugsQuelleHersteller
        {
            get { return isBezugsQuelleHersteller; }
            set
            {
                if (isBezugsQuelleHersteller != value)
                {
                    isBezugsQuelleHersteller = value;
                    RaisePropertyChanged("IsBezugsQuelleHersteller");
                    RaisePropertyChanged("IsBezugsquelleEnabled");
                    // Runs after the field is stored, because IsBezugsQuelleCheckedChanged reads
                    // the new flag value to recompute IsBezugsquelleEnabled.
                    IsBezugsQuelleCheckedChanged();

                    // Checking Hersteller starts a fresh source: the address is emptied and the
                    // Hersteller picker is reset to no selection with empty autocomplete text.
                    // Unchecking leaves both untouched.
                    if (value)
                    {
                        ClearBqAddress();
                        HerstellerCatMapper.SelectedEntry = null;
                        HerstellerCatMapper.IsAcTextEmpty = true;
                    }
                }
            }
        }
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsBezugsQuelleImporteur
        {
            get { return isBezugsQuelleImporteur; }
            set
            {
                if (isBezugsQuelleImporteur != value)
                {
                    isBezugsQuelleImporteur = value;
                    RaisePropertyChanged("IsBezugsQuelleImporteur");
                    RaisePropertyChanged("IsBezugsquelleEnabled");
                    IsBezugsQuelleCheckedChanged();
                    // Only the address is emptied; unlike Hersteller and Lieferant, no mapper is
                    // reset here.
                    if (value)
                    {
                        ClearBqAddress();
                    }
                }
            }
        }
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsBezugsQuelleSelbstHergestellt
        {
            get { return isBezugsQuelleSelbstHergestellt; }
            set
            {
                if (isBezugsQuelleSelbstHergestellt != value)
                {
                    isBezugsQuelleSelbstHergestellt = value;
                    RaisePropertyChanged("IsBezugsQuelleSelbstHergestellt");
                    RaisePropertyChanged("IsBezugsquelleEnabled");
                    // Unchecking self-made clears HerstellungsDatum; checking it leaves the
                    // address as it is. Self-made is the one flag that cannot turn
                    // IsBezugsquelleEnabled on.
                    if (!value)
                    {
                        HerstellungsDatum = null;
                    }
                    IsBezugsQuelleCheckedChanged();
                }
            }
        }
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsBezugsQuelleLieferant
        {
            get { return isBezugsQuelleLieferant; }
            set
            {
                if (isBezugsQuelleLieferant != value)
                {
                    isBezugsQuelleLieferant = value;
                    RaisePropertyChanged("IsBezugsQuelleLieferant");
                    RaisePropertyChanged("IsBezugsquelleEnabled");
                    IsBezugsQuelleCheckedChanged();
                    // Like Hersteller, checking Lieferant empties the address and resets the
                    // Lieferant picker and its autocomplete text.
                    if (value)
                    {
                        ClearBqAddress();
                        LieferantCatMapper.SelectedEntry = null;
                        LieferantCatMapper.IsAcTextEmpty = true;
                    }
                }
            }
        }

        /// <summary>
        /// IsBezugsquelleEnabled becomes true when Hersteller, Importeur or Lieferant is checked
        /// and false otherwise. The second branch covers every remaining case, so self-made alone
        /// yields false.
        /// </summary>
        public void IsBezugsQuelleCheckedChanged()
        {
            if (IsBezugsQuelleHersteller || IsBezugsQuelleImporteur || IsBezugsQuelleLieferant)
            {
                IsBezugsquelleEnabled = true;
            }
            else if (!IsBezugsQuelleHersteller && !IsBezugsQuelleImporteur && !IsBezugsQuelleLieferant)
            {
                IsBezugsquelleEnabled = false;
            }
            else if (IsBezugsQuelleSelbstHergestellt)
            {
                IsBezugsquelleEnabled = false;
            }
        }

        /// <summary>
        /// Sets the seven Bezugsquelle address fields to empty strings rather than null.
        /// </summary>
        private void ClearBqAddress()
        {
            BezugsquelleBezeichnung = "";
            BezugsquelleZusatzbezeichnung = "";
            BezugsquelleStrasse = "";
            BezugsquelleHausnummer = "";
            BezugsQuellePLZ = "";
            BezugsQuelleOrt = "";
            BezugsquelleEMail = "";
        }
        public BezugsquellenArtenCatalogEntry BezugsQuellenArt
        {
            // Checks the flags in the order Hersteller, Lieferant, Importeur, selbst, so when
            // several are set the first one in that order wins. Each read queries the repository
            // again. Returns null when no flag is set.
            get
            {
                if (IsBezugsQuelleHersteller)
                {
                    return this.catalogEntryRepository.FindByCode<BezugsquellenArtenCatalogEntry>("Hersteller");
                }
                if (IsBezugsQuelleLieferant)
                {
                    return this.catalogEntryRepository.FindByCode<BezugsquellenArtenCatalogEntry>("Lieferant");
                }
                if (IsBezugsQuelleImporteur)
                {
                    return this.catalogEntryRepository.FindByCode<BezugsquellenArtenCatalogEntry>("Importeur");
                }
                if (IsBezugsQuelleSelbstHergestellt)
                {
                    return this.catalogEntryRepository.FindByCode<BezugsquellenArtenCatalogEntry>("selbst");
                }
                return null;
            }
            set
            {
                // Every flag is assigned from the code: an entry with code "Lieferant" checks
                // Lieferant and unchecks the other three, and null unchecks all four. A flag going
                // from unchecked to checked empties the address, so address values must be
                // restored after this setter, not before.
                if (value != null)
                {
                    IsBezugsQuelleHersteller = value.Code == "Hersteller";
                    IsBezugsQuelleLieferant = value.Code == "Lieferant";
                    IsBezugsQuelleImporteur = value.Code == "Importeur";
                    IsBezugsQuelleSelbstHergestellt = value.Code == "selbst";
                }
                else
                {
                    IsBezugsQuelleHersteller = false;
                    IsBezugsQuelleLieferant = false;
                    IsBezugsQuelleImporteur = false;
                    IsBezugsQuelleSelbstHergestellt = false;
                }
            }
        }


        //Betriebsart
        public Betriebsart SelectedBetriebsart
        {
            get { return selectedBetriebsart; }
            set
            {
                if (selectedBetriebsart != value)
                {
                    selectedBetriebsart = value;
                    // After notifying, the view is told to show the several-Betriebsarten state
                    // only when a selection exists and the current Betrieb lists more than one
                    // Betriebsart. A selection with two list entries gives true. A null selection
                    // gives false without reading the list. ViewCore must implement
                    // IDocumentLmProbenahmeNIView, or the cast throws InvalidCastException.
                    RaisePropertyChanged("SelectedBetriebsart");
                    ((IDocumentLmProbenahmeNIView)ViewCore).SetIsMehrereBetriebsarten(SelectedBetriebsart != null && this.CurrentLmProbenahme.Betrieb.BetriebsartList.Count > 1);
                }
            }
        }

        public bool IsGegenProbe
        {
            get { return isGegenProbe; }
            set
            {
                if (isGegenProbe != value)
                {
                    isGegenProbe = value;
                    // GZPCheckChanged runs before the notifications, so gzpCheckState and any
                    // cleared GZ flags are already updated when listeners react.
                    GZPCheckChanged();
                    RaisePropertyChanged("IsGegenProbe");
                    // IsGegenOderZweitProbe is computed from both sample flags, so both setters
                    // raise it.
                    RaisePropertyChanged("IsGegenOderZweitProbe");
                }
            }
        }

        public bool IsZweitProbe
        {
            get { return isZweitProbe; }
            set
            {
                if (isZweitProbe != value)
                {
                    isZweitProbe = value;
                    // Same order as IsGegenProbe: recompute gzpCheckState and the GZ flags first,
                    // then notify.
                    GZPCheckChanged();
                    RaisePropertyChanged("IsZweitProbe");
                    RaisePropertyChanged("IsGegenOderZweitProbe");
                }
            }
        }

        public bool IsGZZurueckgelassen
        {
            get { return isGZZurueckgelassen; }
            set
            {
                if (isGZZurueckgelassen != value)
                {
                    // Checking this without a date sets GzpEntsiegelungsDatum to one month after
                    // DomainModel.DateOfStartTime. AddMonths clamps to the last day of the month,
                    // so a start on the 31st followed by a 30-day month lands on the 30th. An
                    // existing date is kept, and unchecking does not clear it.
                    if (value && !this.GzpEntsiegelungsDatum.HasValue)
                    {
                        GzpEntsiegelungsDatum = this.DomainModel.DateOfStartTime.AddMonths(1);
                    }
                    isGZZurueckgelassen = value;
                    RaisePropertyChanged("IsGZZurueckgelassen");

                }

            }
        }

        public bool IsGZVerzichtet
        {
            get { return isGZVerzichtet; }
            set
            {
                if (isGZVerzichtet != value)
                {
                    isGZVerzichtet = value;
                    // Checking Verzichtet removes the date. GZVerzichtetChecked runs on every
                    // change but acts only when the flag is unchecked.
                    if (value)
                    {
                        GzpEntsiegelungsDatum = null;
                    }

                    RaisePropertyChanged("IsGZVerzichtet");
                    GZVerzichtetChecked();

                }
            }
        }

        public DateTime? GzpEntsiegelungsDatum
        {
            get { return gzpEntsiegelungsDatum; }
            set
            {
                if (gzpEntsiegelungsDatum != value)
                {
                    gzpEntsiegelungsDatum = value;
                    RaisePropertyChanged("GzpEntsiegelungsDatum");
                }
            }
        }

        /// <summary>
        /// Clears IsAnnahmeverzicht and IsAnnahmeverweigerung whenever IsGZVerzichtet is not set;
        /// when it is set, nothing changes.
        /// </summary>
        public void GZVerzichtetChecked()
        {
            if (!this.IsGZVerzichtet)
            {
                this.IsAnnahmeverzicht = false;
                IsAnnahmeverweigerung = false;
            }
        }

        public bool IsGZNichtMoeglich
        {
            get
            {
                return isGZNichtMoeglich;
            }
            set
            {
                if (isGZNichtMoeglich != value)
                {
                    isGZNichtMoeglich = value;
                    RaisePropertyChanged("IsGZNichtMoeglich");
                }
            }
        }

        public GzpCatalogEntry SelectedGzpCatalogEntry
        {
            get { return selectedGzpCatalogEntry; }
            set
            {
                if (selectedGzpCatalogEntry != value)
                {
                    selectedGzpCatalogEntry = value;
                    RaisePropertyChanged("SelectedGzpCatalogEntry");
                }
            }
        }

        public GzpCatalogEntry GegenZweitprobeArt
        {
            // Picks one GzpCatalogEntry by external id, in priority order: Gegenprobe with
            // IsGZZurueckgelassen (756001), Zweitprobe with IsGZZurueckgelassen (757001),
            // IsGZNichtMoeglich (1106001), IsGZVerzichtet (1007001). Otherwise it returns null.
            // When both sample flags are set, 756001 wins.
            get
            {
                if (IsGegenProbe && IsGZZurueckgelassen)
                {
                    return this.catalogEntryRepository.FindByExternalId<GzpCatalogEntry>(756001);
                }
                else if (IsZweitProbe && IsGZZurueckgelassen)
                {
                    return this.catalogEntryRepository.FindByExternalId<GzpCatalogEntry>(757001);
                }
                else if (IsGZNichtMoeglich)
                {
                    return this.catalogEntryRepository.FindByExternalId<GzpCatalogEntry>(1106001);
                }
                else if (IsGZVerzichtet)
                {
                    return this.catalogEntryRepository.FindByExternalId<GzpCatalogEntry>(1007001);
                }
                return null;
            }
            set
            {
                // Null leaves every flag untouched. gzpCheckState is read here, so it must be
                // restored through GzpCheckState before this setter. Example: entry 1007001 with
                // gzpCheckState 1 keeps IsGegenProbe true and sets IsGZVerzichtet true, with the
                // other flags false.
                if (value != null)
                {
                    // Setting IsGegenProbe can change gzpCheckState before the next line reads it.
                    // Entry 756001 with gzpCheckState 2 sets Gegen, which makes the state 1, so
                    // Zweit then becomes false.
                    IsGegenProbe = value.ExternalId == 756001 || gzpCheckState == 1;
                    IsZweitProbe = value.ExternalId == 757001 || gzpCheckState == 2;
                    IsGZZurueckgelassen = value.ExternalId == 756001 || value.ExternalId == 757001;
                    IsGZNichtMoeglich = value.ExternalId == 1106001;
                    IsGZVerzichtet = value.ExternalId == 1007001;
                }
            }
        }

        public bool IsGegenOderZweitProbe
        {
            get
            {
                return this.isGegenProbe || this.IsZweitProbe;
            }
        }

        /// <summary>
        /// Encodes the sample kind as 1 for Gegenprobe, 2 for Zweitprobe and 0 for neither;
        /// Gegenprobe wins when both are set.
        /// </summary>
        public void GZPCheckChanged()
        {
            if (isGegenProbe)
            {
                gzpCheckState = 1;
            }
            else if (IsZweitProbe)
            {
                gzpCheckState = 2;
            }
            else
            {
                gzpCheckState = 0;
            }

            // With neither sample kind set, the three GZ flags are cleared through their setters.
            // If IsGZVerzichtet was set, this also runs GZVerzichtetChecked and clears the Annahme
            // flags.
            if (!IsGegenProbe && !IsZweitProbe)
            {
                IsGZZurueckgelassen = false;
                IsGZVerzichtet = false;
                IsGZNichtMoeglich = false;
            }
        }
        /// <summary>
        /// Plain field access without notification or GZPCheckChanged, so restoring the stored
        /// state leaves the flags alone.
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public int GzpCheckState
        {
            get { return gzpCheckState; }
            set { gzpCheckState = value; }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public DateTime? MhdDatum
        {
            get { return mhdDatum; }
            set
            {
                if (mhdDatum != value)
                {
                    mhdDatum = value;
                    // A non-null date rewrites the backing text directly in the format dd.MM.yyyy.
                    // Going around MhdDatumText's setter avoids its clearing of the date. A null
                    // date leaves the text as it was.
                    if (mhdDatum.HasValue)
                    {
                        mhdDatumText = string.Format("{0:dd.MM.yyyy}", value);
                    }

                    RaisePropertyChanged("MhdDatumText");
                    RaisePropertyChanged("MhdDatum");
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public string MhdDatumText
        {
            get { return mhdDatumText; }
            set
            {
                if (mhdDatumText != value)
                {
                    mhdDatumText = value;
                    // Any non-null text, even empty, clears MhdDatum. With the date now null, its
                    // setter keeps this text, so typed text and a picked date do not coexist.
                    // Setting null keeps the current date.
                    if(mhdDatumText != null) {
                        MhdDatum = null;
                    }
                    
                    RaisePropertyChanged("MhdDatum");
                    RaisePropertyChanged("MhdDatumText");
                }
            }
        }

        public string ProbeNummer
        {
            get
            {
                // Rebuilt on every read from NI_PROBENUMMER_FORMAT and the four segment fields.
                var probeNr = String.Format(NI_PROBENUMMER_FORMAT, probeNummerSegment1, probeNummerSegment2,
                    probeNummerSegment3, probeNummerSegment4);

                // Each read stores a new stream of the UTF-8 bytes. A new instance never equals
                // the old reference, so every read also raises ProbeNummerData.
                ProbeNummerData = new MemoryStream(Encoding.UTF8.GetBytes(probeNr));

                return probeNr;
            }
        }

        public MemoryStream ProbeNummerData
        {
            get
            {
                return this.probeNummerData;
                
            }
            set
            {
                if (this.probeNummerData != value)
                {
                    this.probeNummerData = value;
                    RaisePropertyChanged("ProbeNummerData");
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public string ProbeNummerSegment3
        {
            get
            {
                return probeNummerSegment3;
            }
            set
            {
                // The comparison uses the raw value, so setting "12" while "0012" is stored runs
                // the padding and notifications again.
                if (probeNummerSegment3 != value)
                {
                    // RemoveWhitespaces strips the input and null becomes "". Non-empty input is
                    // left-padded with zeros to at least four characters: "12" becomes "0012",
                    // while "12345" stays as it is because PadLeft never truncates.
                    var probeNr = value != null ? value.RemoveWhitespaces() : "";
                    probeNummerSegment3 = probeNr == "" ? probeNr : probeNr.PadLeft(4, '0');
                    RaisePropertyChanged("ProbeNummerSegment3");
                    // Raising ProbeNummer makes bindings read it, and that read rebuilds
                    // ProbeNummerData.
                    RaisePropertyChanged("ProbeNummer");
                }
            }
        }

        public bool IsMhdOrVerbrauchsDatumChecked
        {
            get
            {
                // Reads the backing fields directly; no setter in this part raises a change for
                // this property.
                return this.isMhdDatum || this.isVerbrauchsDatum;
            }
        }

       

        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsLosNr
        {
            get { return isLosNr; }
            set
            {
                if(isLosNr != value)
                {
                    isLosNr = value;
                    RaisePropertyChanged("IsLosNr");
                    RaisePropertyChanged("IsLosOrChargenNr");
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsChargenNr
        {
            get { return isChargenNr; }
            set {
                if (isChargenNr != value)
                {
                    isChargenNr = value;
                    RaisePropertyChanged("IsChargenNr");
                    RaisePropertyChanged("IsLosOrChargenNr");
                }
            }
        }

        /// <summary>
        /// Computed, not stored; IsLosNr and IsChargenNr each raise its notification when they
        /// change.
        /// </summary>
        public bool IsLosOrChargenNr
        {
            get { return IsLosNr || IsChargenNr; }
        }


        [SerializeModelProperty(IsExportProperty = false)]
        public string GeplanteUntersuchungsZiele
        {
            get { return geplanteUntersuchungsZiele; }
            set
            {
                if (geplanteUntersuchungsZiele != value)
                {
                    geplanteUntersuchungsZiele = value;
                    RaisePropertyChanged("GeplanteUntersuchungsZiele");
                    RaisePropertyChanged("IsUntersuchungszielTextEditFieldVisible");
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public string UntersuchungszieleText
        {
            get { return untersuchungszieleText; }
            set
            {
                if (untersuchungszieleText != value)
                {
                    untersuchungszieleText = value;
                    RaisePropertyChanged("UntersuchungszieleText");
                    RaisePropertyChanged("IsUntersuchungszielTextEditFieldVisible");
                }
            }
        }
       
        public bool IsUntersuchungszielTextEditFieldVisible
        {
            // Depends only on IsUZiel3Active. The two Untersuchungsziele text setters raise its
            // notification so bindings re-read it.
            get { return !this.IsUZiel3Active; }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public String AngebotsformAggregate
        {
            get { return angebotsformAggregate; }
            set
            {
                if (angebotsformAggregate != value)
                {
                    angebotsformAggregate = value;
                    RaisePropertyChanged("AngebotsformAggregate");
                    // Null or empty text enables the self-made option. Any text disables it and
                    // unchecks IsBezugsQuelleSelbstHergestellt, which clears HerstellungsDatum and
                    // recomputes IsBezugsquelleEnabled.
                    if (String.IsNullOrEmpty(angebotsformAggregate))
                    {
                        IsSelbstHergestelltEnabled = true;
                    } else 
                    {
                        IsSelbstHergestelltEnabled = false;
                        IsBezugsQuelleSelbstHergestellt = false;
                    }
                }
            }
        }

        public bool IsSelbstHergestelltEnabled
        {
            get { return isSelbstHergestelltEnabled; }
            set
            {
                if (isSelbstHergestelltEnabled != value)
                {
                    isSelbstHergestelltEnabled = value;
                    RaisePropertyChanged("IsSelbstHergestelltEnabled");
                }
            }
        }

        /// <summary>
        /// Notification fires only when a different list reference is assigned; changing items
        /// inside the same list does not raise it.
        /// </summary>
        public List<HierarchicalCatalogEntry> AngebotsformList
        {
            get { return angebotsformList; }
            set
            {
                if (angebotsformList != value)
                {
                    angebotsformList = value;
                    RaisePropertyChanged("AngebotsformList");
                }
            }
        }


        private void GenerateIds(List<HierarchicalCatalogEntry> list)
        {
            var i = 0;
            list.ForEach(val =>
            {
                
            });
            
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public ObservableCollection<HierarchicalCatalogEntry> SelectedAngebotsform
        {
            get { return selectedAngebotsform; }
           
            // Only swaps the collection reference and notifies. AngebotsformAggregate is updated
            // by SelectedAngebotsformOnCollectionChanged, not here.
            set
            {
                if (selectedAngebotsform != value)
                {
                    selectedAngebotsform = value;
                    RaisePropertyChanged("SelectedAngebotsform");
                }
            }
        }

        private void SelectedAngebotsformOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs notifyCollectionChangedEventArgs)
        {
            // Joins the selected names with a comma and a space: entries named A and B give "A,
            // B", and an empty selection gives "". Assigning through the property lets an empty
            // result re-enable the self-made option.
            this.AngebotsformAggregate = String.Join(", ", SelectedAngebotsform.Select(val => val.Name));
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public String AllergenkennzeichnungAggregate
        {
            get { return allergenkennzeichnungAggregate; }
            set
            {
                if (allergenkennzeichnungAggregate != value)
                {
                    allergenkennzeichnungAggregate = value;
                    RaisePropertyChanged("AllergenkennzeichnungAggregate");



                }
            }
        }

        public List<HierarchicalCatalogEntry> AllergenkennzeichnungList
        {
            get { return allergenkennzeichnungList; }
            set
            {
                if (allergenkennzeichnungList != value)
                {
                    allergenkennzeichnungList = value;
                    RaisePropertyChanged("AllergenkennzeichnungList");
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public ObservableCollection<HierarchicalCatalogEntry> SelectedAllergenkennzeichnung
        {
            get { return selectedAllergenkennzeichnung; }

            set
            {
                if (selectedAllergenkennzeichnung != value)
                {
                    selectedAllergenkennzeichnung = value;
                    RaisePropertyChanged("SelectedAllergenkennzeichnung");
                }
            }
        }

        private void SelectedAllergenkennzeichnungOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs notifyCollectionChangedEventArgs)
        {
            // Same join as for Angebotsform, but this aggregate has no effect beyond its own
            // notification.
            this.AllergenkennzeichnungAggregate = String.Join(", ", SelectedAllergenkennzeichnung.Select(val => val.Name));
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public String ZusatzstoffAggregate
        {
            get { return zusatzstoffAggregate; }
            set
            {
                if (zusatzstoffAggregate != value)
                {
                    zusatzstoffAggregate = value;
                    RaisePropertyChanged("ZusatzstoffAggregate");
                }
            }
        }

        public List<HierarchicalCatalogEntry> ZusatzstoffList
        {
            get { return zusatzstoffList; }
            set
            {
                if (zusatzstoffList != value)
                {
                    zusatzstoffList = value;
                    RaisePropertyChanged("ZusatzstoffList");
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public ObservableCollection<HierarchicalCatalogEntry> SelectedZusatzstoff
        {
            get { return selectedZusatzstoff; }

            set
            {
                if (selectedZusatzstoff != value)
                {
                    selectedZusatzstoff = value;
                    RaisePropertyChanged("SelectedZusatzstoff");
                }
            }
        }

        private void SelectedZusatzstoffOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs notifyCollectionChangedEventArgs)
        {
            // Same comma-and-space join of the selected names, stored in ZusatzstoffAggregate.
            this.ZusatzstoffAggregate = String.Join(", ", SelectedZusatzstoff.Select(val => val.Name));
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public String KenntlichmachungAggregate
        {
            // Stored text with change notification, following the same pattern as the other
            // aggregates.
            get { return kenntlichmachungAggregate; }
            set
            {
                if (kenntlichmachungAggregate != value)
                {
                    kenntlichmachungAggregate = value;
                    RaisePropertyChanged("KenntlichmachungAggregate");

                }
            }
        }


        


    }
}
