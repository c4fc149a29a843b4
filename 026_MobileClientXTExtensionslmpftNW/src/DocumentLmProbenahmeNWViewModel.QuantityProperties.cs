/*
 * Holds quantity, source, responsibility and filter state of the LmProbenahme document view model
 * as change-notifying properties, and fills them from an LmProbenahme in BindToViewModel. Every
 * setter here stores the value and raises PropertyChanged only when the new value differs from the
 * stored one. Some setters also update other state: IsAnzahlCa, Anzahl and Menge copy into their
 * GP counterparts, and the two Uamt flags act on UamtCatMapper. BindToViewModel assigns through
 * these setters so those updates fire, then calls the base binding, then derives the responsible
 * person, the Sonstiges place mode and the Gemeinde filter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MobileClientXT.Domain;
using MobileClientXT.Domain.Catalogs;
using MobileClientXT.ExtensionInterface.Shared;
using MobileClientXT.Foundation.PropterySerialization;
using System.Xml.Linq;

namespace MobileClientXT.Extensions.lmpftNW
{
    public partial class DocumentLmProbenahmeNWViewModel : DocumentLmProbenahmeBase
    {
        public bool IsBezugsQuelleInverkehrbringerLieferant
        {
            get { return isBezugsQuelleInverkehrbringerLieferant; }
            set
            {
			    // Plain bool comparison, so assigning the current value raises nothing.
			    if (isBezugsQuelleInverkehrbringerLieferant != value)
			    {
				    isBezugsQuelleInverkehrbringerLieferant = value;
                    RaisePropertyChanged(nameof(IsBezugsQuelleInverkehrbringerLieferant));
			    }
            }
        }

        /// <summary>
        /// Unlike LieferantZulassungsnummer below, this attribute leaves IsExportProperty at its
        /// default.
        /// </summary>
        [SerializeModelProperty]
        public string VeterinaerbetriebsNr
        {
            get
            {
                return veterinaerbetriebsNr;
            }
            set
            {
                // String != compares contents, so assigning an equal string that is a different
                // instance raises no notification.
                if (veterinaerbetriebsNr != value)
                {
                    veterinaerbetriebsNr = value;
                    RaisePropertyChanged(nameof(VeterinaerbetriebsNr));
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public string LieferantZulassungsnummer
        {
            get
            {
                return lieferantZulassungsnummer;
            }
            set
            {
                if (lieferantZulassungsnummer != value)
                {
                    lieferantZulassungsnummer = value;
                    RaisePropertyChanged(nameof(LieferantZulassungsnummer));
                }
            }
        }

        [SerializeModelProperty]
        public string ADVKennung
        {
            get
            {
                return aDVKennung;
            }
            set
            {
                if (aDVKennung != value)
                {
                    aDVKennung = value;
                    RaisePropertyChanged(nameof(ADVKennung));
                }
            }
        }

        /// <summary>
        /// A long id rather than the entry itself; when this id changes, only PropertyChanged is
        /// raised, and no catalog lookup happens here.
        /// </summary>
        [SerializeModelProperty]
        public long SelectedKuehlungenCatalogEntryId
        {
            get
            {
                return selectedKuehlungenCatalogEntryId;
            }
            set
            {
                if (selectedKuehlungenCatalogEntryId != value)
                {
                    selectedKuehlungenCatalogEntryId = value;
                    RaisePropertyChanged(nameof(SelectedKuehlungenCatalogEntryId));
                }
            }
        }

        /// <summary>
        /// Three-state flag: true and false are copied into IsGPAnzahlCa, while null leaves
        /// IsGPAnzahlCa as it was, because neither branch below matches.
        /// </summary>
        public bool? IsAnzahlCa
        {
            get
            {
                return isAnzahlCa;
            }
            set
            {
                // Lifted nullable comparison: null to null counts as equal, null to a value counts
                // as a change.
                if (isAnzahlCa != value)
                {
                    isAnzahlCa = value;
                    RaisePropertyChanged(nameof(IsAnzahlCa));
                    // Runs after this property's own notification, so listeners see IsAnzahlCa
                    // first and IsGPAnzahlCa second.
                    if(isAnzahlCa == true)
                    {
                        IsGPAnzahlCa = true;
                    }
                    if(isAnzahlCa == false)
                    {
                        IsGPAnzahlCa = false;
                    }
                }
            }
        }
        
        /// <summary>
        /// A change here overwrites GPAnzahl with the same value, e.g. 3 becomes GPAnzahl 3;
        /// GPAnzahl can later be edited on its own until Anzahl changes again.
        /// </summary>
        public double? Anzahl
        {
            get
            {
                return anzahl;
            }
            set
            {
                if (anzahl != value)
                {
                    anzahl = value;
                    RaisePropertyChanged(nameof(Anzahl));
                    // Also copies null, clearing GPAnzahl when Anzahl is cleared.
                    GPAnzahl = value;
                }
            }
        }

        /// <summary>
        /// Follows the same pattern as Anzahl: each change of Menge is copied into GPMenge,
        /// including null.
        /// </summary>
        public double? Menge
        {
            get
            {
                return menge;
            }
            set
            {
                if (menge != value)
                {
                    menge = value;
                    RaisePropertyChanged(nameof(Menge));
                    GPMenge = menge;
                }
            }
        }

        /// <summary>
        /// Set from IsAnzahlCa but also settable directly, so it can differ from IsAnzahlCa until
        /// IsAnzahlCa changes to true or false.
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsGPAnzahlCa
        {
            get
            {
                return isGPAnzahlCa;
            }
            set
            {
                if (isGPAnzahlCa != value)
                {
                    isGPAnzahlCa = value;
                    RaisePropertyChanged(nameof(IsGPAnzahlCa));
                }
            }
        }

        /// <summary>
        /// Starts as a copy of Anzahl through the Anzahl setter; when the incoming value equals the
        /// current one, nothing is raised.
        /// </summary>
        [SerializeModelProperty]
        public double? GPAnzahl
        {
            get
            {
                return gPAnzahl;
            }
            set
            {
                if (gPAnzahl != value)
                {
                    gPAnzahl = value;
                    RaisePropertyChanged(nameof(GPAnzahl));
                }
            }
        }

        [SerializeModelProperty]
        public double? GPMenge
        {
            get
            {
                return gPMenge;
            }
            set
            {
                if (gPMenge != value)
                {
                    gPMenge = value;
                    RaisePropertyChanged(nameof(GPMenge));
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsProduktartFilterVisible
        {
            get
            {
                return isProduktartFilterVisible;
            }
            set
            {
                if (isProduktartFilterVisible != value)
                {
                    isProduktartFilterVisible = value;
                    RaisePropertyChanged(nameof(IsProduktartFilterVisible));
                }
            }
        }

        /// <summary>
        /// Switching this flag either way makes UamtCatMapper validate again after the
        /// notification.
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsUamtCvua
        {
            get
            {
                return isUamtCvua;
            }
            set
            {
                if (isUamtCvua != value)
                {
                    isUamtCvua = value;
                    RaisePropertyChanged(nameof(IsUamtCvua));
                    // Called only on an actual change of the flag, not on every assignment.
                    UamtCatMapper.ForceValidation();
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public string UamtCvua
        {
            get
            {
                return uamtCvua;
            }
            set
            {
                if(uamtCvua != value)
                {
                    uamtCvua = value;
                    RaisePropertyChanged(nameof(UamtCvua));
                }
            }
        }

        /// <summary>
        /// Turning this flag on clears UamtCatMapper's selection first; turning it off leaves the
        /// mapper untouched.
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsUamtSonstiges
        {
            get
            {
                return isUamtSonstiges;
            }
            set
            {
                if (isUamtSonstiges != value)
                {
                    // The selection is cleared before the flag is stored and announced, so
                    // listeners of IsUamtSonstiges already see an empty Uamt selection.
                    if(value)
                    {
                        // The selector ignores the catalog entries and returns null, so no entry
                        // stays selected.
                        UamtCatMapper.SafeSetValue(entries => null);
                    }
                    isUamtSonstiges = value;
                    RaisePropertyChanged(nameof(IsUamtSonstiges));
                }
            }
        }

        [SerializeModelProperty]
        public long SelectedGPGebindeCatalogEntryId
        {
            get
            {
                return selectedGPGebindeCatalogEntryId;
            }
            set
            {
                if (selectedGPGebindeCatalogEntryId != value)
                {
                    selectedGPGebindeCatalogEntryId = value;
                    RaisePropertyChanged(nameof(SelectedGPGebindeCatalogEntryId));
                }
            }
        }

        [SerializeModelProperty]
        public long SelectedGPEinheitenCatalogEntryId
        {
            get
            {
                return selectedGPEinheitenCatalogEntryId;
            }
            set
            {
                if (selectedGPEinheitenCatalogEntryId != value)
                {
                    selectedGPEinheitenCatalogEntryId = value;
                    RaisePropertyChanged(nameof(SelectedGPEinheitenCatalogEntryId));
                }
            }
        }

        [SerializeModelProperty]
        public long SelectedProbenahmeMethodenCatalogEntryId
        {
            get
            {
                return selectedProbenahmeMethodenCatalogEntryId;
            }
            set
            {
                if (selectedProbenahmeMethodenCatalogEntryId != value)
                {
                    selectedProbenahmeMethodenCatalogEntryId = value;
                    RaisePropertyChanged(nameof(SelectedProbenahmeMethodenCatalogEntryId));
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public string ManuellerVerantwortlicher
        {
            get
            {
                return manuellerVerantwortlicher;
            }
            set
            {
                if (manuellerVerantwortlicher != value)
                {
                    manuellerVerantwortlicher = value;
                    RaisePropertyChanged(nameof(ManuellerVerantwortlicher));
                }
            }
        }

        /// <summary>
        /// Compared with Equals instead of !=; while no entry is held, the condition is true for
        /// any value, so every assignment is stored and raises a notification.
        /// </summary>
        public BetriebsPersonal SelectedBetriebspersonalEntry
        {
            get
            {
                return selectedBetriebspersonalEntry;
            }
            set
            {
                if (selectedBetriebspersonalEntry == null || selectedBetriebspersonalEntry.Equals(value) == false)
                {
                    selectedBetriebspersonalEntry = value;
                    RaisePropertyChanged(nameof(SelectedBetriebspersonalEntry));
                }
            }
        }

        /// <summary>
        /// Reference comparison: assigning a different collection with the same people still counts
        /// as a change.
        /// </summary>
        public IEnumerable<BetriebsPersonal> VorhBetriebspersonal
        {
            get
            {
                return vorhBetriebspersonal;
            }
            set
            {
                if (vorhBetriebspersonal != value)
                {
                    vorhBetriebspersonal = value;
                    RaisePropertyChanged(nameof(VorhBetriebspersonal));
                }
            }
        }

        /// <summary>
        /// Order matters: the local fields and the source data are set before base.BindToViewModel
        /// runs, and the steps after it rely on EntnahmeBetrieb and Entnahmeplatz being set.
        /// </summary>
        public override void BindToViewModel(LmProbenahme lmProbenahme)
        {
            //Allgemeine Daten
            currentLmProbenahme = lmProbenahme;
            CurrentAccount = lmProbenahme.Account;
            this.HerstellungsDatum = lmProbenahme.HerstellungsDatum;
            this.LieferDatum = lmProbenahme.LieferDatum;
            LoggerNummer = lmProbenahme.LoggerNummer;
            NachprobeZuNummer = lmProbenahme.NachprobeZuNummer;
            Bezeichnung = lmProbenahme.Bezeichnung;
            ExterneProbenKennung = lmProbenahme.ExterneProbenKennung;
            Haltbarkeit = lmProbenahme.Haltbarkeit;
            EANCode = lmProbenahme.EANCode;
            LagerTemperatur = lmProbenahme.LagerTemperatur;
            Bemerkung = lmProbenahme.Bemerkung;
            EntnahmeBetrieb = lmProbenahme.Betrieb;
            GzpEntsiegelungsDatum = lmProbenahme.GzpEntsiegelungsDatum;

            // Going through the setters makes IsAnzahlCa, Anzahl and Menge copy into IsGPAnzahlCa,
            // GPAnzahl and GPMenge, so after binding the GP values equal the document's values.
            this.IsAnzahlCa = lmProbenahme.IsAnzahlCa;
            this.Anzahl = lmProbenahme.Anzahl;
            this.Menge = lmProbenahme.Menge;
            this.Haltbarkeitsart = lmProbenahme.Haltbarkeitsart;
            this.Auszeichnungen = lmProbenahme.Auszeichnungen;
            this.Entnahmeplatz = lmProbenahme.Entnahmeplatz;
			
            // The list of selectable staff comes from the sampled Betrieb, not from the document
            // itself.
            VorhBetriebspersonal = lmProbenahme.Betrieb.BetriebsPersonalList;

            // Each source whose Quelle and BezugsQuellenArt are set is sorted by its art code;
            // other codes are skipped. With two sources of the same code, the later one overwrites
            // the fields of the earlier one.
            if (lmProbenahme.BezugsQuellen != null && lmProbenahme.BezugsQuellen.Count >= 1)
            {
                foreach (var item in lmProbenahme.BezugsQuellen)
                {
                    if (item.Quelle != null && item.BezugsQuellenArt != null && item.BezugsQuellenArt.Code == "Hersteller")
                    {
                        // The manual flag is set before the catalog entry is selected and before
                        // the address fields are written.
                        keepHerstellerDataManuell = true;
                        // Picks the first catalog entry whose Code equals the source's
                        // BetriebExternalId, or null when none matches; the address fields below
                        // are still copied from the stored Quelle.
                        HerstellerCatMapper.SafeSetValue(
                            cat => cat.FirstOrDefault(h => h.Code == item.BetriebExternalId)
                        );
                        HerstellerBezeichnung = item.Quelle.Bezeichnung;
                        HerstellerZusatzbezeichnung = item.Quelle.ZusatzBezeichnung;
                        HerstellerStrasse = item.Quelle.Strasse;
                        HerstellerHausnummer = item.Quelle.Hausnummer;
                        HerstellerPLZ = item.Quelle.Postleitzahl;
                        HerstellerOrt = item.Quelle.Ort;
                        IsBezugsQuelleInverkehrbringerHersteller = item.IsInverkehrbringer;
                    }
                    else if (item.Quelle != null && item.BezugsQuellenArt != null && item.BezugsQuellenArt.Code == "Lieferant")
                    {
                        // Same sequence as for Hersteller, on the Lieferant flag, mapper and
                        // fields.
                        keepLieferantDataManuell = true;
                        LieferantCatMapper.SafeSetValue(
                            cat => cat.FirstOrDefault(l => l.Code == item.BetriebExternalId)
                        );
                        LieferantBezeichnung = item.Quelle.Bezeichnung;
                        LieferantZusatzbezeichnung = item.Quelle.ZusatzBezeichnung;
                        LieferantStrasse = item.Quelle.Strasse;
                        LieferantHausnummer = item.Quelle.Hausnummer;
                        LieferantPLZ = item.Quelle.Postleitzahl;
                        LieferantOrt = item.Quelle.Ort;
                        IsBezugsQuelleInverkehrbringerLieferant = item.IsInverkehrbringer;
                    }
                }
            }

            // Runs after the local fields and the source data are in place.
            base.BindToViewModel(lmProbenahme);
			
            // Only a stored Verantwortlicher replaces the selection; a null one leaves the current
            // SelectedBetriebspersonalEntry as it is.
            if(lmProbenahme.Verantwortlicher != null)
            {
                SelectedBetriebspersonalEntry = lmProbenahme.Verantwortlicher;
            }

            // When no Entnahmeplatz is set but a free-text place is present, Sonstiges mode is
            // switched on so that the text is kept as the place.
            if(Entnahmeplatz == null && !String.IsNullOrEmpty(EntnahmeplatzText))
            {
                IsEntnahmeortSonstiges = true;
            }

            // True only when Gkz8 has exactly five characters; null or any other length gives
            // false.
            HasBetriebGkz5 = EntnahmeBetrieb.Gkz8 != null && EntnahmeBetrieb.Gkz8.Length == 5;
            if (HasBetriebGkz5)
            {
                // Keeps only Gemeinde entries whose code starts with those five characters, e.g.
                // Gkz8 "12345" keeps "12345678" and drops "12399000"; entries with a null code are
                // dropped. When HasBetriebGkz5 is false, the filter is left unchanged.
                GemeindeCatMapper1.UpdateFilter(cat => cat.Code != null && cat.Code.StartsWith(EntnahmeBetrieb.Gkz8));
            }
            
            // True for any non-null Gkz8, including a five-character one, so HasBetriebGkz5 and
            // IsBetriebGkz8 can both be true.
            IsBetriebGkz8 = !(EntnahmeBetrieb.Gkz8 == null);
        }

    }

}
