/*
 * Partial view model holding the sample fields of a sampling document: most properties store a
 * private backing field and raise a change notification under their own name only when the
 * assigned value differs. Two properties are computed rather than stored. Haltbarkeitsart maps to
 * and from the IsMhdDatum/IsVerbrauchsDatum flags through catalog codes. Auszeichnungen maps to
 * and from seven Auszeichnung flags plus a free catalog entry. The private Validate methods each
 * take an instance and a member name and return an empty string when the value passes, or a German
 * message to show otherwise. ValidateProbeSegment3 combines several messages into one
 * newline-separated string.
 */
using System.Linq;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;

using MobileClientXT.ExtensionInterface.Shared;
using MobileClientXT.Foundation.PropterySerialization;


namespace MobileClientXT.Extensions.lmpftNI
{
    public partial class DocumentLmProbenahmeNIViewModel : DocumentLmProbenahmeBase
    {
        /// <summary>
        /// Catalog entries offered for Kenntlichmachung. List&lt;T&gt; itself raises no events, so
        /// bindings see a change only when a different list instance is assigned here, not when
        /// items are added to the current one.
        /// </summary>
        public List<Domain.Catalogs.HierarchicalCatalogEntry> KenntlichmachungList
        {
            get { return kenntlichmachungList; }
            set
            {
                // List has no equality operator of its own, so this compares references: assigning
                // the same instance again does nothing.
                if (kenntlichmachungList != value)
                {
                    kenntlichmachungList = value;
                    RaisePropertyChanged("KenntlichmachungList");
                }
            }
        }

        /// <summary>
        /// Chosen Kenntlichmachung entries. Being an ObservableCollection, it reports item changes
        /// itself; the setter below only reports when the whole collection instance is swapped.
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public ObservableCollection<Domain.Catalogs.HierarchicalCatalogEntry> SelectedKenntlichmachung
        {
            get { return selectedKenntlichmachung; }
            set
            {
                if (selectedKenntlichmachung != value)
                {
                    selectedKenntlichmachung = value;
                    RaisePropertyChanged("SelectedKenntlichmachung");
                }
            }
        }

        /// <summary>
        /// Rebuilds KenntlichmachungAggregate from the current selection on every collection
        /// change, so the text always mirrors the collection contents rather than being edited
        /// incrementally.
        /// </summary>
        private void SelectedKenntlichmachungOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs notifyCollectionChangedEventArgs)
        {
            // Joins entry names with a comma and a space, e.g. entries named "A" and "B" give "A,
            // B"; an empty selection gives an empty string.
            KenntlichmachungAggregate = string.Join(", ", SelectedKenntlichmachung.Select((val) => val.Name));
        }

        /// <summary>
        /// Plain auto-properties: unlike the fields below they raise no change notification, so a
        /// binding only picks up a new value when it re-reads them.
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public System.DateTime EntnahmeDatum { get; set; }


        [SerializeModelProperty(IsExportProperty = false)]
        public System.DateTime EntnahmeUhrzeit { get; set; }

        /// <summary>
        /// Passes for any non-empty Bezeichnung; null and "" both fail, while a string of spaces
        /// passes because IsNullOrEmpty does not trim.
        /// </summary>
        private string ValidateBezeichnung(object objectInstance, string memberName)
        {
            if (string.IsNullOrEmpty(this.Bezeichnung))
                return "Eine Probenbezeichnung muss eingegeben werden.";
            return string.Empty;
        }

        /// <summary>
        /// Validates the assembled sample number segment by segment, collecting each failing rule
        /// so that several problems can be reported at once. The first two segments come from
        /// settings, as their messages point the user there.
        /// </summary>
        private string ValidateProbeSegment3(object objectInstance, string memberName)
        {
            var validationMessages = new List<string>();

            // The length limit is applied after trimming, so "1234 " passes while "12345" fails
            // with 5 characters.
            if (string.IsNullOrEmpty(probeNummerSegment3))
                validationMessages.Add("Eine Probenummer wird benötigt.");
            else if (probeNummerSegment3.Trim().Length > 4)
                validationMessages.Add("Die Probenummer darf maximal 4 Zeichen lang sein.");

            // The uniqueness lookup runs only when a validation service is present and the full
            // ProbeNummer differs, ignoring case, from the number already stored on
            // currentLmProbenahme, so a record is not reported as a duplicate of itself.
            if (numberValidationService != null && !ProbeNummer.Equals(currentLmProbenahme.Nummer, System.StringComparison.CurrentCultureIgnoreCase))
            {
                // A taken number returns at once with only this message; messages collected above
                // are not included and the segment 1 and 2 checks below do not run.
                if (numberValidationService.ProbenummerExists(this.ProbeNummer))
                    return "Die Probenummer wurde bereits vergeben.";
            }

            // Segment 1 uses the same empty and four-character rules as segment 3; its message
            // names the settings page where the value is entered.
            if (string.IsNullOrEmpty(probeNummerSegment1))
                validationMessages.Add("Ein Kreiskennzeichen wird benötigt. Eingabe unter Einstellungen - Behördenangaben - Stadt/Kreis-Kennung");
            else if (probeNummerSegment1.Trim().Length > 4)
                validationMessages.Add("Das Kreiskennzeichen darf maximal 4 Zeichen lang sein. Eingabe unter Einstellungen - Behördenangaben - Stadt/Kreis-Kennung");

            if (string.IsNullOrEmpty(probeNummerSegment2))
                validationMessages.Add("Eine Personalnummer wird benötigt. Eingabe unter Einstellungen - Personalangaben - Nummer/Kürzel");
            else if (probeNummerSegment2.Trim().Length > 4)
                validationMessages.Add("Die Personalnummer darf maximal 4 Zeichen lang sein. Eingabe unter Einstellungen - Personalangaben - Nummer/Kürzel");

            // Appends NewLine after every message and then trims the trailing line break, so two
            // messages become "first" NewLine "second" and no messages become an empty string,
            // which counts as valid.
            var result = validationMessages.Aggregate("", (current, msg) => current + msg + System.Environment.NewLine).TrimEnd('\r', '\n');
            return result;
        }

        /// <summary>
        /// Fails only when Sonstiges is ticked but no catalog entry has been chosen for it; the
        /// fixed Auszeichnung flags need no extra input.
        /// </summary>
        private string ValidateAuszeichnung(object objectInstance, string memberName)
        {
            if (SelectedAuszeichnungenCatalogEntry == null && IsAuszeichnungSonstiges)
                return "Eine Auszeichnung wird benötigt.";
            return string.Empty;
        }

        /// <summary>
        /// Checks the backing field directly; any non-null Betriebsart passes.
        /// </summary>
        private string ValidateBetriebsarten(object objectInstance, string memberName)
        {
            if (this.selectedBetriebsart == null)
                return "Eine Betriebsart wird benötigt.";
            return string.Empty;
        }

        private string ValidateEntnahmeDatumUhrzeit(object objectInstance, string memberName)
        {
            var datum = this.EntnahmeDatum;
            var uhrzeit = this.EntnahmeUhrzeit;
            return string.Empty;
        }

        /// <summary>
        /// Reports a missing Entnahmeplatz when the domain model has no EntnahmeAbteilung while
        /// IsEntnahmeCatalogEntryEmpty is false; if that flag is true, a null department passes.
        /// </summary>
        private string ValidateEntnahmeplatz(object objectInstance, string memberName)
        {
            if (DomainModel.EntnahmeAbteilung == null && !IsEntnahmeCatalogEntryEmpty)
                return "Ein Entnahmeplatz wird benötigt.";
            return string.Empty;
        }

        /// <summary>
        /// One of the two flags behind Haltbarkeitsart. Its setter also notifies
        /// IsMhdOrVerbrauchsDatumChecked, a name that depends on either flag, so bindings to it
        /// re-read after either one changes.
        /// </summary>
        public bool IsMhdDatum
        {
            get { return isMhdDatum; }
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
            get { return isVerbrauchsDatum; }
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
        /// Stored selection of a Haltbarkeitsart entry, kept separately from the computed
        /// Haltbarkeitsart property below, which derives its value from the two flags instead.
        /// </summary>
        public Domain.Catalogs.HaltbarkeitsArtenCatalogEntry SelectedHaltbarkeitsArtenCatalogEntry
        {
            get { return selectedHaltbarkeitsArtenCatalogEntry; }
            set
            {
                if (selectedHaltbarkeitsArtenCatalogEntry != value)
                {
                    selectedHaltbarkeitsArtenCatalogEntry = value;
                    RaisePropertyChanged("SelectedHaltbarkeitsArtenCatalogEntry");
                }
            }
        }

        /// <summary>
        /// Computed from the two flags rather than stored, so it raises no notification of its own
        /// and looks up the catalog on every read.
        /// </summary>
        public Domain.Catalogs.HaltbarkeitsArtenCatalogEntry Haltbarkeitsart
        {
            get
            {
                // IsMhdDatum is tested first, so when both flags are set the getter returns the
                // "mhd" entry; with neither set it returns null.
                if (IsMhdDatum)
                    return catalogEntryRepository.FindByCode<Domain.Catalogs.HaltbarkeitsArtenCatalogEntry>("mhd");
                if (IsVerbrauchsDatum)
                    return catalogEntryRepository.FindByCode<Domain.Catalogs.HaltbarkeitsArtenCatalogEntry>("verbrauchsdatum");
                else
                    return null;
            }
            // The setter writes both flags from the entry code. For example, an entry with code
            // "verbrauchsdatum" gives IsMhdDatum false and IsVerbrauchsDatum true; a code matching
            // neither string clears both, the same as null.
            set
            {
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

        public bool IsAuszeichnungOrgVerpackung
        {
            get { return isAuszeichnungOrgVerpackung; }
            set
            {
                if (isAuszeichnungOrgVerpackung != value)
                {
                    isAuszeichnungOrgVerpackung = value;
                    RaisePropertyChanged("IsAuszeichnungOrgVerpackung");
                }
            }
        }
        public bool IsAuszeichnungAufdruck
        {
            get { return isAuszeichnungAufdruck; }
            set
            {
                if (isAuszeichnungAufdruck != value)
                {
                    isAuszeichnungAufdruck = value;
                    RaisePropertyChanged("IsAuszeichnungAufdruck");
                }
            }
        }

        public bool IsAuszeichnungSchild
        {
            get { return isAuszeichnungSchild; }
            set
            {
                if (isAuszeichnungSchild != value)
                {
                    isAuszeichnungSchild = value;
                    RaisePropertyChanged("IsAuszeichnungSchild");
                }
            }
        }

        public bool IsAuszeichnungPreistafel
        {
            get { return isAuszeichnungPreistafel; }
            set
            {
                if (isAuszeichnungPreistafel != value)
                {
                    isAuszeichnungPreistafel = value;
                    RaisePropertyChanged("IsAuszeichnungPreistafel");
                }
            }
        }

        public bool IsAuszeichnungMuendlicheAngabe
        {
            get { return isAuszeichnungMuendlicheAngabe; }
            set
            {
                if (isAuszeichnungMuendlicheAngabe != value)
                {
                    isAuszeichnungMuendlicheAngabe = value;
                    RaisePropertyChanged("IsAuszeichnungMuendlicheAngabe");
                }
            }
        }

        public bool IsAuszeichnungAngabeFehlt
        {
            get { return isAuszeichnungAngabeFehlt; }
            set
            {
                if (isAuszeichnungAngabeFehlt != value)
                {
                    isAuszeichnungAngabeFehlt = value;
                    RaisePropertyChanged("IsAuszeichnungAngabeFehlt");
                }
            }
        }

        /// <summary>
        /// Marks that a free catalog entry, held in SelectedAuszeichnungenCatalogEntry, is part of
        /// the Auszeichnungen.
        /// </summary>
        public bool IsAuszeichnungSonstiges
        {
            get { return isAuszeichnungSonstiges; }
            set
            {
                if (isAuszeichnungSonstiges != value)
                {
                    isAuszeichnungSonstiges = value;
                    RaisePropertyChanged("IsAuszeichnungSonstiges");
                    // SelectedAuszeichnungenCatalogEntry is notified together with this flag so
                    // that bindings depending on both, such as the Auszeichnung validation, are
                    // re-evaluated when the flag flips.
                    RaisePropertyChanged("SelectedAuszeichnungenCatalogEntry");
                }
            }
        }

        /// <summary>
        /// The free entry used when IsAuszeichnungSonstiges is ticked; the Auszeichnungen getter
        /// adds it to the list only while that flag is true.
        /// </summary>
        public Domain.Catalogs.AuszeichnungenCatalogEntry SelectedAuszeichnungenCatalogEntry
        {
            get { return selectedAuszeichnungenCatalogEntry; }
            set
            {
                if (selectedAuszeichnungenCatalogEntry != value)
                {
                    selectedAuszeichnungenCatalogEntry = value;
                    RaisePropertyChanged("SelectedAuszeichnungenCatalogEntry");
                }
            }
        }

        /// <summary>
        /// Converts the Auszeichnung flags into catalog entries and back. Each fixed flag stands
        /// for one catalog code: OrgVerpackung 0201, Aufdruck 0203, Schild 03, Preistafel 06,
        /// MuendlicheAngabe 05, AngabeFehlt 99.
        /// </summary>
        public IList<Domain.Catalogs.AuszeichnungenCatalogEntry> Auszeichnungen
        {
            get
            {
                // A new list is built on every read, so changing the returned list does not change
                // the flags; assign a list through the setter instead.
                IList<Domain.Catalogs.AuszeichnungenCatalogEntry> auszeichnungenList = new List<Domain.Catalogs.AuszeichnungenCatalogEntry>();

                if (IsAuszeichnungOrgVerpackung)
                {
                    // Each code is looked up twice, once to test and once to add. A code absent
                    // from the catalog is logged as a warning and left out, so the list can hold
                    // fewer entries than flags ticked.
                    if (catalogEntryRepository.FindByCode<Domain.Catalogs.AuszeichnungenCatalogEntry>("0201") != null)
                        auszeichnungenList.Add(catalogEntryRepository.FindByCode<Domain.Catalogs.AuszeichnungenCatalogEntry>("0201"));
                    else
                        logger.Warn("Katalogeintrag \"{0}\" nicht gefunden in Katalog {1}", "0201", "AuszeichnungenCatalogEntry");
                }

                if (IsAuszeichnungAufdruck)
                {
                    if (catalogEntryRepository.FindByCode<Domain.Catalogs.AuszeichnungenCatalogEntry>("0203") != null)
                        auszeichnungenList.Add(catalogEntryRepository.FindByCode<Domain.Catalogs.AuszeichnungenCatalogEntry>("0203"));
                    else
                        logger.Warn("Katalogeintrag \"{0}\" nicht gefunden in Katalog {1}", "0203", "AuszeichnungenCatalogEntry");
                }

                if (IsAuszeichnungSchild)
                {
                    if (catalogEntryRepository.FindByCode<Domain.Catalogs.AuszeichnungenCatalogEntry>("03") != null)
                        auszeichnungenList.Add(catalogEntryRepository.FindByCode<Domain.Catalogs.AuszeichnungenCatalogEntry>("03"));
                    else
                        logger.Warn("Katalogeintrag \"{0}\" nicht gefunden in Katalog {1}", "03", "AuszeichnungenCatalogEntry");
                }

                if (IsAuszeichnungPreistafel)
                {
                    if (catalogEntryRepository.FindByCode<Domain.Catalogs.AuszeichnungenCatalogEntry>("06") != null)
                        auszeichnungenList.Add(catalogEntryRepository.FindByCode<Domain.Catalogs.AuszeichnungenCatalogEntry>("06"));
                    else
                        logger.Warn("Katalogeintrag \"{0}\" nicht gefunden in Katalog {1}", "06", "AuszeichnungenCatalogEntry");
                }

                if (IsAuszeichnungMuendlicheAngabe)
                {
                    if (catalogEntryRepository.FindByCode<Domain.Catalogs.AuszeichnungenCatalogEntry>("05") != null)
                        auszeichnungenList.Add(catalogEntryRepository.FindByCode<Domain.Catalogs.AuszeichnungenCatalogEntry>("05"));
                    else
                        logger.Warn("Katalogeintrag \"{0}\" nicht gefunden in Katalog {1}", "05", "AuszeichnungenCatalogEntry");
                }

                if (IsAuszeichnungAngabeFehlt)
                {
                    if (catalogEntryRepository.FindByCode<Domain.Catalogs.AuszeichnungenCatalogEntry>("99") != null)
                        auszeichnungenList.Add(catalogEntryRepository.FindByCode<Domain.Catalogs.AuszeichnungenCatalogEntry>("99"));
                    else
                        logger.Warn("Katalogeintrag \"{0}\" nicht gefunden in Katalog {1}", "99", "AuszeichnungenCatalogEntry");
                }

                // The free entry is added without a null check, so with Sonstiges ticked and
                // nothing chosen the list contains a null item.
                if (IsAuszeichnungSonstiges)
                {
                    auszeichnungenList.Add(SelectedAuszeichnungenCatalogEntry);
                }

                return auszeichnungenList;
            }
            // The setter first resets all seven flags, so the result depends only on the assigned
            // list. Each reset raises a notification for any flag that was true.
            set
            {
                // SelectedAuszeichnungenCatalogEntry is not cleared here; a previously chosen free
                // entry stays in the field even when the new list contains none.
                IsAuszeichnungOrgVerpackung = false;
                IsAuszeichnungAufdruck = false;
                IsAuszeichnungSchild = false;
                IsAuszeichnungPreistafel = false;
                IsAuszeichnungMuendlicheAngabe = false;
                IsAuszeichnungAngabeFehlt = false;
                IsAuszeichnungSonstiges = false;

                // A null or empty list leaves every flag false. For example, a list with codes
                // "0201" and "99" sets only IsAuszeichnungOrgVerpackung and
                // IsAuszeichnungAngabeFehlt.
                if (value != null && value.Count > 0)
                {
                    foreach (Domain.Catalogs.AuszeichnungenCatalogEntry catalogEntry in value)
                    {
                        if (catalogEntry.Code == "0201")
                            IsAuszeichnungOrgVerpackung = true;
                        else if (catalogEntry.Code == "0203")
                            IsAuszeichnungAufdruck = true;
                        else if (catalogEntry.Code == "03")
                            IsAuszeichnungSchild = true;
                        else if (catalogEntry.Code == "06")
                            IsAuszeichnungPreistafel = true;
                        else if (catalogEntry.Code == "05")
                            IsAuszeichnungMuendlicheAngabe = true;
                        else if (catalogEntry.Code == "99")
                            IsAuszeichnungAngabeFehlt = true;
                        else
                        {
                            // Any code outside the six fixed ones counts as Sonstiges; with
                            // several such entries, the last one in the list ends up as the
                            // selected entry.
                            IsAuszeichnungSonstiges = true;
                            // Writes the backing field directly, so the
                            // SelectedAuszeichnungenCatalogEntry setter and its equality check are
                            // bypassed for this assignment.
                            selectedAuszeichnungenCatalogEntry = catalogEntry;
                        }

                    }
                }
            }
        }

        /// <summary>
        /// Each flag here is stored independently; nothing in these setters keeps IsProbenahme and
        /// IsProbenannahme from both being true.
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsProbenahme
        {
            get { return isProbenahme; }
            set
            {
                if (isProbenahme != value)
                {
                    isProbenahme = value;
                    RaisePropertyChanged("IsProbenahme");
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsProbenannahme
        {
            get { return isProbenannahme; }
            set
            {
                if (isProbenannahme != value)
                {
                    isProbenannahme = value;
                    RaisePropertyChanged("IsProbenannahme");
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public string Versionsnummer
        {
            get { return versionsnummer; }
            set
            {
                if (versionsnummer != value)
                {
                    versionsnummer = value;
                    RaisePropertyChanged("Versionsnummer");
                }
            }
        }

        /// <summary>
        /// Segment 1 of the sample number, checked for presence and a four-character limit in
        /// ValidateProbeSegment3.
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public string ProbeNummerSegment1
        {
            get { return probeNummerSegment1; }
            set
            {
                if (probeNummerSegment1 != value)
                {
                    probeNummerSegment1 = value;
                    RaisePropertyChanged("ProbeNummerSegment1");
                }
            }
        }

        /// <summary>
        /// Segment 2 of the sample number, validated in ValidateProbeSegment3 with the same
        /// presence and length rules as segment 1.
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public string ProbeNummerSegment2
        {
            get { return probeNummerSegment2; }
            set
            {
                if (probeNummerSegment2 != value)
                {
                    probeNummerSegment2 = value;
                    RaisePropertyChanged("ProbeNummerSegment2");
                }
            }
        }

        /// <summary>
        /// Segment 4 is stored and notified like the others, but ValidateProbeSegment3 applies no
        /// rule to it.
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public string ProbeNummerSegment4
        {
            get { return probeNummerSegment4; }
            set
            {
                if (probeNummerSegment4 != value)
                {
                    probeNummerSegment4 = value;
                    RaisePropertyChanged("ProbeNummerSegment4");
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
                    RaisePropertyChanged("IsNichtGekuehlt");
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsGekuehltGefrorenBei
        {
            get { return isGekuehltGefrorenBei; }
            set
            {
                if (isGekuehltGefrorenBei != value)
                {
                    isGekuehltGefrorenBei = value;
                    RaisePropertyChanged("IsGekuehltGefrorenBei");
                }
            }
        }

        /// <summary>
        /// Temperature kept as free text; no numeric parsing or range check happens in this setter.
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public string GekuehltGefrorenBeiGradC
        {
            get { return gekuehltGefrorenBeiGradC; }
            set
            {
                if (gekuehltGefrorenBeiGradC != value)
                {
                    gekuehltGefrorenBeiGradC = value;
                    RaisePropertyChanged("GekuehltGefrorenBeiGradC");
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public string ProjektNr
        {
            get { return projektNr; }
            set
            {
                if (projektNr != value)
                {
                    projektNr = value;
                    RaisePropertyChanged("ProjektNr");
                }
            }
        }

        /// <summary>
        /// String setters compare by value, whereas this and the catalog-entry properties compare
        /// with the type's equality operator, which is reference equality unless the domain type
        /// defines its own.
        /// </summary>
        public Domain.Betrieb EntnahmeBetrieb
        {
            get { return entnahmeBetrieb; }
            set
            {
                if (entnahmeBetrieb != value)
                {
                    entnahmeBetrieb = value;
                    RaisePropertyChanged("EntnahmeBetrieb");
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public string BetriebspersonalText
        {
            get { return betriebspersonalText; }
            set
            {
                if (betriebspersonalText != value)
                {
                    betriebspersonalText = value;
                    RaisePropertyChanged("BetriebspersonalText");
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public string PlanprobeProgramm
        {
            get { return planprobeProgramm; }
            set
            {
                if (planprobeProgramm != value)
                {
                    planprobeProgramm = value;
                    RaisePropertyChanged("PlanprobeProgramm");
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsProbenahmeVerdachtAufGesundheitsschaden
        {
            get { return isProbenahmeVerdachtAufGesundheitsschaden; }
            set
            {
                if (isProbenahmeVerdachtAufGesundheitsschaden != value)
                {
                    isProbenahmeVerdachtAufGesundheitsschaden = value;
                    RaisePropertyChanged("IsProbenahmeVerdachtAufGesundheitsschaden");
                }
            }
        }

        /// <summary>
        /// Checked by ValidateBezeichnung, which requires a non-empty value.
        /// </summary>
        public string Bezeichnung
        {
            get { return bezeichnung; }
            set
            {
                if (bezeichnung != value)
                {
                    bezeichnung = value;
                    RaisePropertyChanged("Bezeichnung");
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public string ZusatzAngaben
        {
            get { return zusatzAngaben; }
            set
            {
                if (zusatzAngaben != value)
                {
                    zusatzAngaben = value;
                    RaisePropertyChanged("ZusatzAngaben");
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
                    RaisePropertyChanged("ExterneProbenKennung");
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
                    RaisePropertyChanged("EANCode");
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
                    RaisePropertyChanged("NachprobeZuNummer");
                }
            }
        }

        /// <summary>
        /// Nullable dates: null means no date entered, and the lifted != treats null and a value as
        /// different, so moving between them always notifies.
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public System.DateTime? HaltbarkeitsDatum
        {
            get { return haltbarkeitsDatum; }
            set
            {
                if (haltbarkeitsDatum != value)
                {
                    haltbarkeitsDatum = value;
                    RaisePropertyChanged("HaltbarkeitsDatum");
                }
            }
        }

        /// <summary>
        /// VerbrauchsTemperatur and TempKuehleinrichtung carry the serialization attribute without
        /// setting IsExportProperty, unlike most attributed properties in this class.
        /// </summary>
        [SerializeModelProperty()]
        public string VerbrauchsTemperatur
        {
            get { return verbrauchsTemperatur; }
            set
            {
                if (verbrauchsTemperatur != value)
                {
                    verbrauchsTemperatur = value;
                    RaisePropertyChanged("VerbrauchsTemperatur");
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
                    RaisePropertyChanged("Haltbarkeit");
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public string BezugsquelleEMail
        {
            get { return bezugsquelleEMail; }
            set
            {
                if (bezugsquelleEMail != value)
                {
                    bezugsquelleEMail = value;
                    RaisePropertyChanged("BezugsquelleEMail");
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public string BezugsquelleBezeichnung
        {
            get { return bezugsquelleBezeichnung; }
            set
            {
                if (bezugsquelleBezeichnung != value)
                {
                    bezugsquelleBezeichnung = value;
                    RaisePropertyChanged("BezugsquelleBezeichnung");
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public string BezugsquelleZusatzbezeichnung
        {
            get { return bezugsquelleZusatzbezeichnung; }
            set
            {
                if (bezugsquelleZusatzbezeichnung != value)
                {
                    bezugsquelleZusatzbezeichnung = value;
                    RaisePropertyChanged("BezugsquelleZusatzbezeichnung");
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public string BezugsquelleStrasse
        {
            get { return bezugsquelleStrasse; }
            set
            {
                if (bezugsquelleStrasse != value)
                {
                    bezugsquelleStrasse = value;
                    RaisePropertyChanged("BezugsquelleStrasse");
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public string BezugsquelleHausnummer
        {
            get { return bezugsquelleHausnummer; }
            set
            {
                if (bezugsquelleHausnummer != value)
                {
                    bezugsquelleHausnummer = value;
                    RaisePropertyChanged("BezugsquelleHausnummer");
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public string BezugsQuellePLZ
        {
            get { return bezugsQuellePLZ; }
            set
            {
                if (bezugsQuellePLZ != value)
                {
                    bezugsQuellePLZ = value;
                    RaisePropertyChanged("BezugsQuellePLZ");
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public string BezugsQuelleOrt
        {
            get { return bezugsQuelleOrt; }
            set
            {
                if (bezugsQuelleOrt != value)
                {
                    bezugsQuelleOrt = value;
                    RaisePropertyChanged("BezugsQuelleOrt");
                }
            }
        }

        /// <summary>
        /// The three Inverkehrbringer flags are stored independently; their setters do not clear
        /// one another.
        /// </summary>
        public bool IsBezugsQuelleInverkehrbringer
        {
            get { return isBezugsQuelleInverkehrbringer; }
            set
            {
                if (isBezugsQuelleInverkehrbringer != value)
                {
                    isBezugsQuelleInverkehrbringer = value;
                    RaisePropertyChanged("IsBezugsQuelleInverkehrbringer");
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
                    RaisePropertyChanged("IsBezugsQuelleInverkehrbringerHersteller");
                }
            }
        }

        public bool IsBezugsQuelleInverkehrbringerLieferant
        {
            get { return isBezugsQuelleInverkehrbringerLieferant; }
            set
            {
                if (isBezugsQuelleInverkehrbringerLieferant != value)
                {
                    isBezugsQuelleInverkehrbringerLieferant = value;
                    RaisePropertyChanged("IsBezugsQuelleInverkehrbringerLieferant");
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public string LieferantRegistrierNr
        {
            get { return lieferantRegistrierNr; }
            set
            {
                if (lieferantRegistrierNr != value)
                {
                    lieferantRegistrierNr = value;
                    RaisePropertyChanged("LieferantRegistrierNr");
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public string HerstellerRegistrierNr
        {
            get { return herstellerRegistrierNr; }
            set
            {
                if (herstellerRegistrierNr != value)
                {
                    herstellerRegistrierNr = value;
                    RaisePropertyChanged("HerstellerRegistrierNr");
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public string ZulassungsNr
        {
            get { return zulassungsNr; }
            set
            {
                if (zulassungsNr != value)
                {
                    zulassungsNr = value;
                    RaisePropertyChanged("ZulassungsNr");
                }
            }
        }

        /// <summary>
        /// LieferDatum, HerstellungsDatum and VersandDatum carry no serialization attribute, unlike
        /// HaltbarkeitsDatum.
        /// </summary>
        public System.DateTime? LieferDatum
        {
            get { return lieferDatum; }
            set
            {
                if (lieferDatum != value)
                {
                    lieferDatum = value;
                    RaisePropertyChanged("LieferDatum");
                }
            }
        }

        public System.DateTime? HerstellungsDatum
        {
            get { return herstellungsDatum; }
            set
            {
                if (herstellungsDatum != value)
                {
                    herstellungsDatum = value;
                    RaisePropertyChanged("HerstellungsDatum");
                }
            }
        }

        public System.DateTime? VersandDatum
        {
            get { return versandDatum; }
            set
            {
                if (versandDatum != value)
                {
                    versandDatum = value;
                    RaisePropertyChanged("VersandDatum");
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsSBZugaenglich
        {
            get { return isSBZugaenglich; }
            set
            {
                if (isSBZugaenglich != value)
                {
                    isSBZugaenglich = value;
                    RaisePropertyChanged("IsSBZugaenglich");
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsFuerKaeuferNichtZugaenglich
        {
            get { return isFuerKaeuferNichtZugaenglich; }
            set
            {
                if (isFuerKaeuferNichtZugaenglich != value)
                {
                    isFuerKaeuferNichtZugaenglich = value;
                    RaisePropertyChanged("IsFuerKaeuferNichtZugaenglich");
                }
            }
        }

        [SerializeModelProperty()]
        public string TempKuehleinrichtung
        {
            get { return tempKuehleinrichtung; }
            set
            {
                if (tempKuehleinrichtung != value)
                {
                    tempKuehleinrichtung = value;
                    RaisePropertyChanged("TempKuehleinrichtung");
                }
            }
        }

        /// <summary>
        /// Stored and notified like the other flags; no validation method in this class reads it.
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsAnnahmeverzicht
        {
            get { return isAnnahmeverzicht; }
            set
            {
                if (isAnnahmeverzicht != value)
                {
                    isAnnahmeverzicht = value;
                    RaisePropertyChanged("IsAnnahmeverzicht");
                }
            }
        }

    }
}
