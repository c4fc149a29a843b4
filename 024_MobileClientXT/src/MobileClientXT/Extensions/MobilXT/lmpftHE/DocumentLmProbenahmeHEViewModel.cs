/*
 * Holds the editable state of one LmProbenahme record for a form view and moves it between the
 * record and the form. BindToViewModel copies a record into plain properties, flag groups and
 * catalog mappers, and BindToModel writes them back, including address, examination-goal, lab and
 * attachment data rebuilt from those flags. Several catalog choices are shown as groups of bool
 * flags; combined properties such as Haltbarkeitsart, ExterneProbenkennungsArt, Auszeichnungen,
 * BezugsQuellenArt and GegenZweitprobeArt turn the flags into catalog entries looked up by fixed
 * codes, and turn entries back into flags. The sample number is put together from three segments;
 * segment 2 comes from INumberProvider and is declared used when the record is saved.
 * InitialValues (new record) and PrepareCopyValues (copy) both draw a fresh number, stamp the
 * current time and then apply the linked plan position through SetProbenplann.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using System.Waf.Applications;
using System.Windows;
using MobileClientXT.Domain;
using MobileClientXT.Domain.Catalogs;
using MobileClientXT.ExtensionInterface.Shared;
using MobileClientXT.Foundation;
using MobileClientXT.Foundation.PropterySerialization;
using MobileClientXT.Persistence.Repositories;
using NLog;
using Betrieb = MobileClientXT.Domain.Betrieb;
// ReSharper disable ExportedMemberTypeNeverUsed

namespace MobileClientXT.Extensions.MobilXT.lmpftHE
{
    public class DocumentLmProbenahmeHEViewModel : DocumentLmProbenahmeBase
    {
        /// <summary>
        /// Hides the base class logger with `new`. The Error and Warn calls in this class therefore
        /// go to a logger named after this class.
        /// </summary>
        private new static Logger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Joins segment 1, segment 2 and segment 3 with no separator. NeueNummer also uses it with
        /// a literal "{0}" as the middle argument, which yields a pattern for the number provider:
        /// segment 1 "AB" and segment 3 "24" give "AB{0}24".
        /// </summary>
        private const string HE_PROBENUMMER_FORMAT = "{0}{1}{2}";

        /// <summary>
        /// Only ValidateProbeNummer uses this, to ask whether a composed number already exists.
        /// That check is skipped when the field is null.
        /// </summary>
        readonly INumberValidationService numberValidationService;
        /// <summary>
        /// NeueNummer asks this for the next free segment-2 value, and the end of BindToModel
        /// reports the segment-2 value that was actually saved.
        /// </summary>
        readonly INumberProvider numberProvider;

        /// <summary>
        /// BindToViewModel sets this after it restores a stored Hersteller source. While it is
        /// true, the next non-null selection callback of HerstellerCatMapper leaves the address
        /// fields alone. That callback always resets it to false, so the protection covers exactly
        /// one selection.
        /// </summary>
        bool keepHerstellerDataManuell = false;

        #region ProbenartCatMapper

        /// <summary>
        /// Each VmCatalogMapper gets the catalog repository and an expression that names the
        /// property its selection is tied to. With LmProbenahme as the second type argument, that
        /// property is on the model record.
        /// </summary>
        public VmCatalogMapper<ProbenartenCatalogEntry, LmProbenahme> ProbenartCatMapper { get; private set; }

        #endregion

        #region LandCatMapper

        /// <summary>
        /// InitialValues preselects the entry with code "01202" in this mapper.
        /// </summary>
        public VmCatalogMapper<LaenderCatalogEntry, LmProbenahme> LandCatMapper { get; private set; }

        #endregion

        #region DatenloggerCatMapper
        /// <summary>
        /// The second type argument here is this view model, so the selection is tied to the local
        /// Datenlogger property and not to a model property.
        /// </summary>
        public VmCatalogMapper<DatenloggerCatalogEntry, DocumentLmProbenahmeHEViewModel> DatenloggerCatMapper { get; private set; }

        /// <summary>
        /// Not exported. BindToModel only carries the mapper's selection out as
        /// SelectedDatenloggerCatalogEntryId, which is set from the selected entry's ExternalId.
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public DatenloggerCatalogEntry Datenlogger { get; set; }

        #endregion

        #region ProduktArtCatMapper

        /// <summary>
        /// SetProbenplann may both preselect an entry and narrow the visible entries of this mapper
        /// with UpdateFilter, depending on the plan position.
        /// </summary>
        public VmCatalogMapper<ProduktartenCatalogEntry, LmProbenahme> ProduktArtCatMapper { get; private set; }

        #endregion

        #region AnlieferortCatMapper
        /// <summary>
        /// Tied to the local Anlieferort property. SetProbenplann selects the plan position's
        /// AnlieferOrt here by matching Id.
        /// </summary>
        public VmCatalogMapper<AnlieferOrteCatalogEntry, DocumentLmProbenahmeHEViewModel> AnlieferortCatMapper { get; private set; }

        /// <summary>
        /// Not exported. BindToModel carries the selection out through
        /// SelectedAnlieferOrteCatalogEntryId.
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public AnlieferOrteCatalogEntry Anlieferort { get; set; }

        #endregion

        #region EntGebindeCatMapper

        /// <summary>
        /// Shares its state with IsProbenUmfangGebindeLose, whose setter clears this mapper's
        /// selection.
        /// </summary>
        public VmCatalogMapper<GebindeCatalogEntry, LmProbenahme> EntGebindeCatMapper { get; private set; }


        #region IsProbenUmfangGebindeLose

        /// <summary>
        /// Backing field for IsProbenUmfangGebindeLose.
        /// </summary>
        bool isProbenUmfangGebindeLose;

        /// <summary>
        /// Not exported. The setter keeps the loose flag and a container selection from both being
        /// set.
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsProbenUmfangGebindeLose
        {
            get { return isProbenUmfangGebindeLose; }
            set
            {
                if (isProbenUmfangGebindeLose != value)
                {
                    isProbenUmfangGebindeLose = value;
                    RaisePropertyChanged("IsProbenUmfangGebindeLose");

                    // Only the change to true clears EntGebindeCatMapper. Switching back to false
                    // does not restore the earlier selection, so the user has to choose again.
                    if (value)
                        EntGebindeCatMapper.SelectedEntry = null;

                }
            }
        }

        #endregion IsProbenUmfangGebindeLose

        #endregion

        #region EntMengeCatMapper 

        /// <summary>
        /// SetProbenplann copies the plan position's ProbenumfangEinheit straight into this mapper.
        /// </summary>
        public VmCatalogMapper<EinheitenCatalogEntry, LmProbenahme> EntMengeCatMapper { get; private set; }

        #endregion

        #region VorGebindeCatMapper

        /// <summary>
        /// Paired with IsBVGebindeLose in the same way as EntGebindeCatMapper is paired with
        /// IsProbenUmfangGebindeLose.
        /// </summary>
        public VmCatalogMapper<GebindeCatalogEntry, LmProbenahme> VorGebindeCatMapper { get; private set; }

        #region IsBVGebindeLose

        /// <summary>
        /// Backing field for IsBVGebindeLose.
        /// </summary>
        bool isBVGebindeLose;

        /// <summary>
        /// Not exported. Turning the flag on empties VorGebindeCatMapper; turning it off leaves the
        /// mapper empty.
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsBVGebindeLose
        {
            get { return isBVGebindeLose; }
            set
            {
                if (isBVGebindeLose != value)
                {
                    isBVGebindeLose = value;
                    RaisePropertyChanged("IsBVGebindeLose");

                    // The selection is cleared only after the change notification for the flag has
                    // been raised.
                    if (value)
                    {
                        VorGebindeCatMapper.SelectedEntry = null;
                    }
                }
            }
        }

        #endregion IsBVGebindeLose



        #endregion

        #region VorMengeCatMapper

        /// <summary>
        /// The mapper expression binds to the model property BVMengenEinheit.
        /// </summary>
        public VmCatalogMapper<EinheitenCatalogEntry, LmProbenahme> VorMengeCatMapper { get; private set; }

        #endregion

        #region Uebergaenger

        /// <summary>
        /// Runs delBezugsquelle, which blanks every source address field, the PLZ selection and,
        /// while the Hersteller flag is set, the Hersteller selection.
        /// </summary>
        public DelegateCommand HerstellerDelete { get; set; }

        #endregion

        #region PlzCatMapper

        /// <summary>
        /// It has no target property. Picking a PLZ entry only fills BezugsQuellePLZ and
        /// BezugsQuelleOrt through the callback set up in the constructor.
        /// </summary>
        public VmCatalogMapper<PostleitzahlenCatalogEntry, DocumentLmProbenahmeHEViewModel> PlzCatMapper { get; private set; }

        #endregion

        #region EntnahmeplatzCatMapper

        /// <summary>
        /// The mapper expression binds to the model property Entnahmeplatz.
        /// </summary>
        public VmCatalogMapper<EntnahmeplatzCatalogEntry, LmProbenahme> EntnahmeplatzCatMapper { get; private set; }

        #endregion

        #region ZusatzMatrixCodeCatMapper

        /// <summary>
        /// The mapper expression binds to the model property ZusatzMatrixCode.
        /// </summary>
        public VmCatalogMapper<ZusatzMatrixCodeAngabenCatalogEntry, LmProbenahme> ZusatzMatrixCodeCatMapper { get; private set; }

        #endregion

        #region VerarbeitungCatMapper

        /// <summary>
        /// The mapper expression binds to the model property Verarbeitung.
        /// </summary>
        public VmCatalogMapper<VerarbeitungenCatalogEntry, LmProbenahme> VerarbeitungCatMapper { get; private set; }

        #endregion

        #region VerpackungCatMapper

        /// <summary>
        /// The mapper expression binds to the model property Verpackung.
        /// </summary>
        public VmCatalogMapper<VerpackungenCatalogEntry, LmProbenahme> VerpackungCatMapper { get; private set; }

        #endregion

        #region AngebotsformCatMapper

        /// <summary>
        /// The mapper expression binds to the model property Angebotsform.
        /// </summary>
        public VmCatalogMapper<AngebotsformenCatalogEntry, LmProbenahme> AngebotsformCatMapper { get; private set; }

        #endregion

        #region ZusatzHerkunftCatMapper

        /// <summary>
        /// The mapper expression binds to the model property ZusatzHerkunft.
        /// </summary>
        public VmCatalogMapper<HerkunftAngabenCatalogEntry, LmProbenahme> ZusatzHerkunftCatMapper { get; private set; }

        #endregion

        #region HerstellerCatMapper

        /// <summary>
        /// It has no target property. Its constructor callback copies the chosen entry's address
        /// into the source fields, and BindToModel reads its selection for the source's Email and
        /// BetriebExternalId.
        /// </summary>
        public VmCatalogMapper<HerstellerCatalogEntry, DocumentLmProbenahmeHEViewModel> HerstellerCatMapper { get; private set; }

        #endregion

        #region Uziel1CatMapper
        /// <summary>
        /// The first of four free slots for UntersuchungsZiele entries. Each slot mapper is
        /// filtered so that it never offers the four codes that the fixed IsUZiel* flags already
        /// add.
        /// </summary>
        public VmCatalogMapper<UntersuchungsZieleCatalogEntry, DocumentLmProbenahmeHEViewModel> Uziel1CatMapper { get; private set; }

        /// <summary>
        /// Not exported. This is the property that Uziel1CatMapper's expression targets.
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public UntersuchungsZieleCatalogEntry Uziel1 { get; set; }

        #endregion

        #region Uziel2CatMapper
        /// <summary>
        /// The second free slot, built the same way as Uziel1CatMapper.
        /// </summary>
        public VmCatalogMapper<UntersuchungsZieleCatalogEntry, DocumentLmProbenahmeHEViewModel> Uziel2CatMapper { get; private set; }

        /// <summary>
        /// Not exported. This is the target of Uziel2CatMapper.
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public UntersuchungsZieleCatalogEntry Uziel2 { get; set; }

        #endregion

        #region Uziel3CatMapper
        /// <summary>
        /// The third free slot, built the same way as Uziel1CatMapper.
        /// </summary>
        public VmCatalogMapper<UntersuchungsZieleCatalogEntry, DocumentLmProbenahmeHEViewModel> Uziel3CatMapper { get; private set; }

        /// <summary>
        /// Not exported. This is the target of Uziel3CatMapper.
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public UntersuchungsZieleCatalogEntry Uziel3 { get; set; }

        #endregion

        #region Uziel4CatMapper
        /// <summary>
        /// The fourth free slot, built the same way as Uziel1CatMapper.
        /// </summary>
        public VmCatalogMapper<UntersuchungsZieleCatalogEntry, DocumentLmProbenahmeHEViewModel> Uziel4CatMapper { get; private set; }

        /// <summary>
        /// Not exported. This is the target of Uziel4CatMapper.
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public UntersuchungsZieleCatalogEntry Uziel4 { get; set; }

        #endregion


        /// <summary>
        /// The constructor registers validation rules, stores the numbering services, builds the
        /// delete command and every catalog mapper, and registers mappers with the base class. The
        /// mappers have to exist before the registration calls at the end.
        /// </summary>
        public DocumentLmProbenahmeHEViewModel(ILmProbenahmeView view, ICatalogEntryRepository catalogEntryRepository,
            INumberValidationService numberValidationService,
            INumberProvider numberProvider)
            : base(view, catalogEntryRepository)
        {
            // The rules are keyed by property-name strings, so renaming ProbeNummerSegment2,
            // Bezeichnung, SelectedAuszeichnungenCatalogEntry or VerteilwegEmailFax means updating
            // these strings too. ValidateAuszeichnung sits on SelectedAuszeichnungenCatalogEntry,
            // and IsAuszeichnungSonstiges raises a change notification for that name as well.
            DataErrorSupport
                .AddValidationRule("ProbeNummerSegment2", ValidateProbeNummer)
                .AddValidationRule("Bezeichnung", ValidateBezeichnung)
                .AddValidationRule("SelectedAuszeichnungenCatalogEntry", ValidateAuszeichnung)
                .AddValidationRule("VerteilwegEmailFax", ValidateVerteilwegEmailFax);

            this.numberValidationService = numberValidationService;
            this.numberProvider = numberProvider;

            // Bound to delBezugsquelle, the same method the IsBezugsQuelle* setters call when one
            // of them is turned on.
            HerstellerDelete = new DelegateCommand(delBezugsquelle);

            // The expression targets LmProbenahme.Probenart. InitialValues and SetProbenplann both
            // preselect an entry through this mapper.
            ProbenartCatMapper = new VmCatalogMapper<ProbenartenCatalogEntry, LmProbenahme>(catalogEntryRepository, probe => probe.Probenart)
            {
                ForceSelectionInListMode = true,
                DefaultValidationMessageText = "Eine Probenart muss ausgewählt werden."
            };

            // Herkunfsland is spelled here as on the model. InitialValues fills it with the entry
            // whose code is "01202".
            LandCatMapper = new VmCatalogMapper<LaenderCatalogEntry, LmProbenahme>(catalogEntryRepository,
                probe => probe.Herkunfsland)
            {
                SelectFromList = true,
                DefaultValidationMessageText = "Ein Land muss ausgewählt werden."
            };

            // The expression targets this view model's Datenlogger property.
            // DatenLoggerCatalogInputVisiblity and DatenLoggerTextInputVisiblity depend on whether
            // this mapper's Catalog has entries.
            DatenloggerCatMapper = new VmCatalogMapper<DatenloggerCatalogEntry, DocumentLmProbenahmeHEViewModel>(catalogEntryRepository,
                vm => vm.Datenlogger)
            {
                SelectFromList = true,
                DefaultValidationMessageText = "Es muss ein Datenlogger ausgewählt werden."
            };

            // SetProbenplann replaces the filter given here through UpdateFilter, and so does
            // SetProduktArtProbenplanFilter.
            ProduktArtCatMapper = new VmCatalogMapper<ProduktartenCatalogEntry, LmProbenahme>(catalogEntryRepository,
                    probenahme => probenahme.Produktart)
            {
                SelectFromList = true,
                DefaultValidationMessageText = "Es muss eine Produktart ausgewählt werden."
            };

            // The expression targets this view model's Anlieferort property.
            AnlieferortCatMapper = new VmCatalogMapper<AnlieferOrteCatalogEntry, DocumentLmProbenahmeHEViewModel>(catalogEntryRepository,
                    vm => vm.Anlieferort)
            {
                SelectFromList = true,
                DefaultValidationMessageText = "Es muss ein Anlieferort ausgewählt werden."
            };

            // This container mapper and the three below it are created without a
            // DefaultValidationMessageText.
            EntGebindeCatMapper = new VmCatalogMapper<GebindeCatalogEntry, LmProbenahme>(catalogEntryRepository,
                probe => probe.Gebinde)
            {
                ForceSelectionInListMode = true
            };

            // SetProbenplann copies the plan position's ProbenumfangEinheit into this mapper.
            EntMengeCatMapper = new VmCatalogMapper<EinheitenCatalogEntry, LmProbenahme>(catalogEntryRepository,
                probe => probe.MengenEinheit)
            {
                ForceSelectionInListMode = true
            };
            // The mapper expression binds to the model property BVGebinde.
            VorGebindeCatMapper = new VmCatalogMapper<GebindeCatalogEntry, LmProbenahme>(catalogEntryRepository,
                probe => probe.BVGebinde) { ForceSelectionInListMode = true };

            // The mapper expression binds to the model property BVMengenEinheit.
            VorMengeCatMapper = new VmCatalogMapper<EinheitenCatalogEntry, LmProbenahme>(catalogEntryRepository,
                probe => probe.BVMengenEinheit) { ForceSelectionInListMode = true };

            // The second and third arguments are null, so there is no target property and no
            // filter. The fourth is the selection callback below. The fifth returns an empty
            // string for every entry.
            PlzCatMapper = new VmCatalogMapper<PostleitzahlenCatalogEntry, DocumentLmProbenahmeHEViewModel>(catalogEntryRepository, null, null, entry =>
            {
                // A null entry leaves BezugsQuellePLZ and BezugsQuelleOrt as they are, so clearing
                // the selection does not blank them by itself. delBezugsquelle blanks them with
                // separate assignments.
                if (entry != null)
                {
                    BezugsQuellePLZ = entry.Code;
                    BezugsQuelleOrt = entry.Name;
                }
            }, entry => "")
            {
                SelectFromList = true
            };


            // Same argument layout as PlzCatMapper. The callback copies the chosen Hersteller's
            // address into the source fields, and the last argument sorts the list by Name.
            HerstellerCatMapper = new VmCatalogMapper<HerstellerCatalogEntry, DocumentLmProbenahmeHEViewModel>(catalogEntryRepository, null, null, entry =>
            {
                if (entry != null)
                {
                    // False unless BindToViewModel has just restored a stored Hersteller source.
                    // In that case the stored address stays and only the flag is reset.
                    if (!keepHerstellerDataManuell)
                    {
                        BezugsquelleBezeichnung = entry.Name;
                        BezugsquelleZusatzbezeichnung = entry.Zusatzbezeichnung;
                        BezugsquelleStrasse = entry.Strasse;
                        BezugsquelleHausnummer = entry.Hausnummer;
                        // The PLZ field is set by selecting a matching PlzCatMapper entry, whose
                        // own callback then writes Code and Name into BezugsQuellePLZ and
                        // BezugsQuelleOrt.
                        PlzCatMapper.SafeSetValue(cat =>
                        {
                                // The entry must match the Hersteller's Plz exactly, have a
                                // non-null Gkz8, and have a Name that starts with the Hersteller's
                                // Ort, ignoring case. For example, an Ort of "Neu" matches a
                                // catalog Name "Neustadt" with the same Code.
                                var x = cat.FirstOrDefault(p => string.Equals(p.Code, entry.Plz) && p.Name!= null && entry.Ort!= null && p.Gkz8!= null && p.Name.StartsWith(entry.Ort,StringComparison.CurrentCultureIgnoreCase));
                                // When no entry matches, the Hersteller's Plz and Ort are written
                                // into the fields as free text, and the PLZ mapper ends up with
                                // the null this lambda returns.
                                if (x == null)
                                {
                                    BezugsQuellePLZ = entry.Plz;
                                    BezugsQuelleOrt = entry.Ort;
                                }
                                return x;
                        });
                    }

                    // Reset after every non-null selection, so that only the first selection after
                    // BindToViewModel keeps the stored address.
                    keepHerstellerDataManuell = false;
                }
            }, null, l => l.ToList().OrderBy(h => h.Name).ToList())
            {
                SelectFromList = true,
                DefaultValidationMessageText = "Ein Hersteller muss ausgewählt werden."
            };

            EntnahmeplatzCatMapper = new VmCatalogMapper<EntnahmeplatzCatalogEntry, LmProbenahme>(catalogEntryRepository,
                probenahme => probenahme.Entnahmeplatz)
            {
                SelectFromList = true,
                DefaultValidationMessageText = "Es muss eine Entnahmeort ausgewählt werden."
            };

            ZusatzMatrixCodeCatMapper = new VmCatalogMapper<ZusatzMatrixCodeAngabenCatalogEntry, LmProbenahme>(catalogEntryRepository,
                probe => probe.ZusatzMatrixCode)
            {
                ForceSelectionInListMode = true,
                DefaultValidationMessageText = "Eine Zusatzangabe zum Matrixcode muss ausgewählt werden."
            };

            VerarbeitungCatMapper = new VmCatalogMapper<VerarbeitungenCatalogEntry, LmProbenahme>(catalogEntryRepository,
                probe => probe.Verarbeitung)
            {
                ForceSelectionInListMode = true,
                DefaultValidationMessageText = "Es muss eine Verarbeitungsform ausgewählt werden."
            };

            VerpackungCatMapper = new VmCatalogMapper<VerpackungenCatalogEntry, LmProbenahme>(catalogEntryRepository,
                probe => probe.Verpackung)
            {
                ForceSelectionInListMode = true,
                DefaultValidationMessageText = "Es muss eine Verpackung ausgewählt werden."
            };

            AngebotsformCatMapper = new VmCatalogMapper<AngebotsformenCatalogEntry, LmProbenahme>(catalogEntryRepository,
                probe => probe.Angebotsform)
            {
                ForceSelectionInListMode = true
            };

            ZusatzHerkunftCatMapper = new VmCatalogMapper<HerkunftAngabenCatalogEntry, LmProbenahme>(catalogEntryRepository,
                probe => probe.ZusatzHerkunft)
            {
                SelectFromList = true,
                DefaultValidationMessageText = "Es muss eine Zusatzangabe zur Herkunft ausgewählt werden."
            };

            // The four excluded codes are the ones that BindToModel adds through
            // IsUZielKennzeichnung, IsUZielVerkehrsfaehigkeit, IsUZielZusatzstoffe and
            // IsUZielMikrobiologisch, so a free slot cannot repeat a fixed goal.
            Uziel1CatMapper = new VmCatalogMapper<UntersuchungsZieleCatalogEntry, DocumentLmProbenahmeHEViewModel>(catalogEntryRepository, vm => vm.Uziel1,
                ent => ent.Code != "100" && ent.Code != "150" && ent.Code != "110" && ent.Code != "300")
            {
                SelectFromList = true,
                DefaultValidationMessageText = "Es muss eine Untersuchungsziel ausgewählt werden."
            };
            // The second slot uses the same exclusion filter as Uziel1CatMapper.
            Uziel2CatMapper = new VmCatalogMapper<UntersuchungsZieleCatalogEntry, DocumentLmProbenahmeHEViewModel>(catalogEntryRepository, vm => vm.Uziel2,
                ent => ent.Code != "100" && ent.Code != "150" && ent.Code != "110" && ent.Code != "300")
            {
                SelectFromList = true,
                DefaultValidationMessageText = "Es muss eine Untersuchungsziel ausgewählt werden."
            };
            // The third slot uses the same exclusion filter as Uziel1CatMapper.
            Uziel3CatMapper = new VmCatalogMapper<UntersuchungsZieleCatalogEntry, DocumentLmProbenahmeHEViewModel>(catalogEntryRepository, vm => vm.Uziel3,
                ent => ent.Code != "100" && ent.Code != "150" && ent.Code != "110" && ent.Code != "300")
            {
                SelectFromList = true,
                DefaultValidationMessageText = "Es muss eine Untersuchungsziel ausgewählt werden."
            };
            // The fourth slot uses the same exclusion filter as Uziel1CatMapper.
            Uziel4CatMapper = new VmCatalogMapper<UntersuchungsZieleCatalogEntry, DocumentLmProbenahmeHEViewModel>(catalogEntryRepository, vm => vm.Uziel4,
                ent => ent.Code != "100" && ent.Code != "150" && ent.Code != "110" && ent.Code != "300")
            {
                SelectFromList = true,
                DefaultValidationMessageText = "Es muss eine Untersuchungsziel ausgewählt werden."
            };


            // Registration with the base class follows the same order as construction above. A
            // mapper added later needs both a construction and a RegisterCatalogMapper call.
            RegisterCatalogMapper(ProbenartCatMapper);

            RegisterCatalogMapper(LandCatMapper);
            RegisterCatalogMapper(DatenloggerCatMapper);
            RegisterCatalogMapper(ProduktArtCatMapper);
            RegisterCatalogMapper(AnlieferortCatMapper);
            RegisterCatalogMapper(EntGebindeCatMapper);
            RegisterCatalogMapper(EntMengeCatMapper);
            RegisterCatalogMapper(VorGebindeCatMapper);
            RegisterCatalogMapper(VorMengeCatMapper);
            RegisterCatalogMapper(PlzCatMapper);
            RegisterCatalogMapper(EntnahmeplatzCatMapper);
            RegisterCatalogMapper(ZusatzMatrixCodeCatMapper);
            RegisterCatalogMapper(VerarbeitungCatMapper);
            RegisterCatalogMapper(VerpackungCatMapper);
            RegisterCatalogMapper(AngebotsformCatMapper);
            RegisterCatalogMapper(ZusatzHerkunftCatMapper);
            RegisterCatalogMapper(Uziel1CatMapper);
            RegisterCatalogMapper(Uziel2CatMapper);
            RegisterCatalogMapper(Uziel3CatMapper);
            RegisterCatalogMapper(Uziel4CatMapper);
        }

        #region BindToViewModel / BindToModel

        /// <summary>
        /// Copies a stored record into the form: first the plain values and the flag groups, then
        /// the first source address, then the base-class binding, and GegenZweitprobeArt last.
        /// </summary>
        public override void BindToViewModel(LmProbenahme lmProbenahme)
        {

            // Stored before anything else because BindToModel reads this record's Betrieb for a
            // self-produced source, and ValidateProbeNummer compares against its Nummer.
            currentLmProbenahme = lmProbenahme;

            #region Base

            CurrentAccount = lmProbenahme.Account;

            EntnahmeBetrieb = lmProbenahme.Betrieb;

            Bezeichnung = lmProbenahme.Bezeichnung;

            Bemerkung = lmProbenahme.Bemerkung;

            NachprobeZuNummer = lmProbenahme.NachprobeZuNummer;

            ExterneProbenKennung = lmProbenahme.ExterneProbenKennung;
            #endregion

            EntnahmeplatzBemerkung = lmProbenahme.EntnahmeplatzBemerkung;

            Haltbarkeit = lmProbenahme.Haltbarkeit;

            EANCode = lmProbenahme.EANCode;

            LagerTemperatur = lmProbenahme.LagerTemperatur;

            LoggerNummer = lmProbenahme.LoggerNummer;

            GzpSiegelNummer = lmProbenahme.GzpSiegelNummer;

            HerstellungsDatum = lmProbenahme.HerstellungsDatum;
            LieferDatum = lmProbenahme.LieferDatum;
            LieferscheinDatum = lmProbenahme.LieferscheinDatum;
            RechnungsDatum = lmProbenahme.RechnungsDatum;

            VerantwortlicherVorname = lmProbenahme.VerantwortlicherVorname;
            VerantwortlicherNachname = lmProbenahme.VerantwortlicherNachname;

            // These three assignments go through combined setters. Each one first decides every
            // flag of its group again from the stored entries, so flags left over from earlier
            // edits do not survive.
            Haltbarkeitsart = lmProbenahme.Haltbarkeitsart;

            ExterneProbenkennungsArt = lmProbenahme.ExterneProbenkennungsArt;

            Auszeichnungen = lmProbenahme.Auszeichnungen;

            // Only index 0 is read back, and only when its Quelle is non-null. BindToModel can
            // write up to two sources, and a second entry is not restored here.
            if(lmProbenahme.BezugsQuellen != null && lmProbenahme.BezugsQuellen.Count >= 1 && lmProbenahme.BezugsQuellen[0].Quelle != null)
            {
                // Set before the address fields because turning on any IsBezugsQuelle* flag runs
                // delBezugsquelle. Assigning the address afterwards keeps the blanking from wiping
                // the restored values.
                BezugsQuellenArt = lmProbenahme.BezugsQuellen[0].BezugsQuellenArt;
                // For a Hersteller source, the catalog entry whose Code equals the stored
                // BetriebExternalId is reselected. The flag is set afterwards, and the stored
                // address is assigned right after, so the stored values end up in the fields. The
                // flag then shields them from the next non-null Hersteller callback.
                if (lmProbenahme.BezugsQuellen[0].BezugsQuellenArt != null && lmProbenahme.BezugsQuellen[0].BezugsQuellenArt.Code.Equals("Hersteller"))
                {
                    HerstellerCatMapper.SafeSetValue(cat => cat.FirstOrDefault(h => h.Code == lmProbenahme.BezugsQuellen[0].BetriebExternalId));
                    keepHerstellerDataManuell = true;
                }
                BezugsquelleBezeichnung = lmProbenahme.BezugsQuellen[0].Quelle.Bezeichnung;
                BezugsquelleZusatzbezeichnung = lmProbenahme.BezugsQuellen[0].Quelle.ZusatzBezeichnung;
                BezugsquelleStrasse = lmProbenahme.BezugsQuellen[0].Quelle.Strasse;
                BezugsquelleHausnummer = lmProbenahme.BezugsQuellen[0].Quelle.Hausnummer;
                BezugsQuellePLZ = lmProbenahme.BezugsQuellen[0].Quelle.Postleitzahl;
                BezugsQuelleOrt = lmProbenahme.BezugsQuellen[0].Quelle.Ort;
            }
                      
            // The base class binds its own part after this class has set its fields.
            base.BindToViewModel(lmProbenahme);

            // Set after the base call. The setter combines the entry with the current
            // gzpCheckState, so for entries other than 756001 and 757001, whatever gzpCheckState
            // holds here decides IsGegenProbe and IsZweitProbe.
            GegenZweitprobeArt = lmProbenahme.GegenZweitprobeArt;

        }

        /// <summary>
        /// Writes the form back into the given record and, at the end, reports the used segment-2
        /// value to the number provider.
        /// </summary>
        public override void BindToModel(LmProbenahme lmProbenahme)
        {
            #region Base

            lmProbenahme.Account = CurrentAccount;
            // Reading Probenummer also replaces ProbeNummerData with a new stream, so saving
            // raises that change notification as well.
            lmProbenahme.Nummer = Probenummer;
            lmProbenahme.DateOfStartTime = EntnahmeDatum;
            lmProbenahme.TimeOfStartTime = EntnahmeUhrzeit;

            #endregion

            #region GZP

            // The stored opening date is copied only when the GZ is marked as left behind and a
            // date has been entered. If GZ is waived or not possible, the date is cleared in both
            // places. In every other case the model's date is left untouched.
            if (IsGZZurueckgelassen && (GzpEntsiegelungsdatum != null))
            {
                lmProbenahme.GzpEntsiegelungsDatum = this.GzpEntsiegelungsdatum;
            }
            else if (IsGZVerzichtet || IsGZNichtMoeglich)
            {
                GzpEntsiegelungsdatum = null;
                lmProbenahme.GzpEntsiegelungsDatum = null;
            }

            #endregion

            #region Kataloge

            // The ids are overwritten only when there is a selection. A cleared selection keeps
            // the id from an earlier save.
            if (AnlieferortCatMapper.SelectedEntry != null)
                SelectedAnlieferOrteCatalogEntryId = AnlieferortCatMapper.SelectedEntry.ExternalId;

            if (DatenloggerCatMapper.SelectedEntry != null)
                SelectedDatenloggerCatalogEntryId = DatenloggerCatMapper.SelectedEntry.ExternalId;

            #endregion

            #region Base

            lmProbenahme.Betrieb = EntnahmeBetrieb;

            lmProbenahme.Bezeichnung = Bezeichnung;

            lmProbenahme.Bemerkung = Bemerkung;

            lmProbenahme.NachprobeZuNummer = NachprobeZuNummer;

            lmProbenahme.ExterneProbenKennung = ExterneProbenKennung;

            #endregion Base

            lmProbenahme.EntnahmeplatzBemerkung = EntnahmeplatzBemerkung;

            lmProbenahme.Haltbarkeit = Haltbarkeit;

            lmProbenahme.EANCode = EANCode;

            lmProbenahme.LagerTemperatur = LagerTemperatur;

            lmProbenahme.LoggerNummer = LoggerNummer;

            lmProbenahme.GzpSiegelNummer = GzpSiegelNummer;

            lmProbenahme.HerstellungsDatum = HerstellungsDatum;

            lmProbenahme.LieferDatum = LieferDatum;

            lmProbenahme.LieferscheinDatum = LieferscheinDatum;

            lmProbenahme.RechnungsDatum = RechnungsDatum;

            lmProbenahme.VerantwortlicherVorname = VerantwortlicherVorname;

            lmProbenahme.VerantwortlicherNachname = VerantwortlicherNachname;

            lmProbenahme.Haltbarkeitsart = Haltbarkeitsart;

            lmProbenahme.ExterneProbenkennungsArt = ExterneProbenkennungsArt;

            lmProbenahme.Auszeichnungen = Auszeichnungen;

            // A new list is built on every save, so earlier sources are discarded. It gets zero,
            // one or two entries from the two blocks below.
            lmProbenahme.BezugsQuellen = new List<BezugsQuelle>();

            // A self-produced source takes its address from currentLmProbenahme.Betrieb, the
            // record given to BindToViewModel, not from the record passed in here. Turning this
            // flag on blanks the typed fields through delBezugsquelle.
            if (IsBezugsQuelleSelbstHergestellt)
                lmProbenahme.BezugsQuellen.Add(new BezugsQuelle
                {
                    Quelle = new CommonAddress()
                    {
                        Bezeichnung = currentLmProbenahme.Betrieb.Bezeichnung,
                        ZusatzBezeichnung = currentLmProbenahme.Betrieb.Zusatzbezeichnung,
                        Strasse = currentLmProbenahme.Betrieb.Strasse,
                        Hausnummer = currentLmProbenahme.Betrieb.Hausnummer,
                        Postleitzahl = currentLmProbenahme.Betrieb.Plz,
                        Ort = currentLmProbenahme.Betrieb.Ort
                    },
                    BezugsQuellenArt = BezugsQuellenArt,
                    IsInverkehrbringer = IsBezugsQuelleInverkehrbringer
                });
            // A second source is added as soon as any one of the six address fields holds text.
            // For example, a PLZ alone is enough, while all six empty or null skips the entry.
            if (
                !string.IsNullOrEmpty(BezugsquelleBezeichnung) ||
                !string.IsNullOrEmpty(BezugsquelleZusatzbezeichnung) ||
                !string.IsNullOrEmpty(BezugsquelleStrasse) ||
                !string.IsNullOrEmpty(BezugsquelleHausnummer) ||
                !string.IsNullOrEmpty(BezugsQuellePLZ) ||
                !string.IsNullOrEmpty(BezugsQuelleOrt))
            {
                // Email and BetriebExternalId come from the Hersteller catalog entry only while
                // IsBezugsQuelleHersteller is set and an entry is selected; otherwise both are
                // null. BindToViewModel uses BetriebExternalId to find the entry again.
                lmProbenahme.BezugsQuellen.Add(new BezugsQuelle()
                {
                    Quelle = new CommonAddress
                    {
                        Bezeichnung = BezugsquelleBezeichnung,
                        ZusatzBezeichnung = BezugsquelleZusatzbezeichnung,
                        Strasse = BezugsquelleStrasse,
                        Hausnummer = BezugsquelleHausnummer,
                        Postleitzahl = BezugsQuellePLZ,
                        Ort = BezugsQuelleOrt,
                        Email = !IsBezugsQuelleHersteller || HerstellerCatMapper.SelectedEntry == null ? null : (HerstellerCatMapper.SelectedEntry).Email
                    },
                    BezugsQuellenArt = BezugsQuellenArt,
                    IsInverkehrbringer = IsBezugsQuelleInverkehrbringer,
                    BetriebExternalId = !IsBezugsQuelleHersteller || HerstellerCatMapper.SelectedEntry == null ? null : (HerstellerCatMapper.SelectedEntry).Code

                });
            }
            // Also assigned again after base.BindToModel below, so this class's value is the one
            // left on the model.
            lmProbenahme.GegenZweitprobeArt = GegenZweitprobeArt;

            #region UntersuchungsZiele

            // The fixed flags are added first, in code order "100", "150", "110", "300", and then
            // each free slot whose flag is set and whose mapper has a selection. For example,
            // Kennzeichnung plus Mikrobiologisch plus slot 1 gives three entries: the "100" entry,
            // the "300" entry and the slot-1 entry.
            var uZ = new List<UntersuchungsZieleCatalogEntry>();
            if (IsUZielKennzeichnung)
                uZ.Add(catalogEntryRepository.FindByCode<UntersuchungsZieleCatalogEntry>("100"));
            if (IsUZielVerkehrsfaehigkeit)
                uZ.Add(catalogEntryRepository.FindByCode<UntersuchungsZieleCatalogEntry>("150"));
            if (IsUZielZusatzstoffe)
                uZ.Add(catalogEntryRepository.FindByCode<UntersuchungsZieleCatalogEntry>("110"));
            if (IsUZielMikrobiologisch)
                uZ.Add(catalogEntryRepository.FindByCode<UntersuchungsZieleCatalogEntry>("300"));

            // A slot counts only when both its flag and a selection are present. A flag without a
            // selection, or a selection without its flag, adds nothing.
            if (IsUziel1 && Uziel1CatMapper.SelectedEntry != null)
                uZ.Add(Uziel1CatMapper.SelectedEntry);
            if (IsUziel2 && Uziel2CatMapper.SelectedEntry != null)
                uZ.Add(Uziel2CatMapper.SelectedEntry);
            if (IsUziel3 && Uziel3CatMapper.SelectedEntry != null)
                uZ.Add(Uziel3CatMapper.SelectedEntry);
            if (IsUziel4 && Uziel4CatMapper.SelectedEntry != null)
                uZ.Add(Uziel4CatMapper.SelectedEntry); 

            lmProbenahme.UntersuchungsZiele = uZ;

            #endregion

            #region FormAttachedDocuments

            // Replaced on every save. Only two checkboxes feed it, each adding a fixed string key.
            lmProbenahme.FormAttachedDocuments = new List<string>();
            if (IsAnlageFritierfett)
                lmProbenahme.FormAttachedDocuments.Add("braroRo.frittierfett");
            if (IsAnlageZusatzstoffe)
                lmProbenahme.FormAttachedDocuments.Add("braroRo.zusatzstoffe");

            #endregion

            #region Labor
            // These are independent ifs, so a later flag overrides an earlier one. With IsLabor1
            // and IsLabor3 both set, Labor ends up as the "062106" entry. With none set, the
            // model's Labor is left unchanged.
            if (IsLabor1)
                lmProbenahme.Labor = catalogEntryRepository.FindByCode<UntersuchungsAemterCatalogEntry>("062101");
            if (IsLabor2)
                lmProbenahme.Labor = catalogEntryRepository.FindByCode<UntersuchungsAemterCatalogEntry>("062102");
            if (IsLabor3)
                lmProbenahme.Labor = catalogEntryRepository.FindByCode<UntersuchungsAemterCatalogEntry>("062106");

            #endregion

            // The entered address or number is written onto the Betrieb object of the record,
            // replacing its Email or Telefax. With both flags set, the same text goes into both.
            if (IsVerteilwegEmail && !string.IsNullOrEmpty(VerteilwegEmailFax)) lmProbenahme.Betrieb.Email = VerteilwegEmailFax;
            if (IsVerteilwegFax && !string.IsNullOrEmpty(VerteilwegEmailFax)) lmProbenahme.Betrieb.Telefax = VerteilwegEmailFax;

            // The base class writes its own part after this class has filled the record.
            base.BindToModel(lmProbenahme);

            lmProbenahme.GegenZweitprobeArt = GegenZweitprobeArt;


            // Convert.ToInt32 turns "0042" into 42. Empty or non-numeric text, or a value beyond
            // int range, throws; the exception is logged and the save still completes.
            try
            {
                numberProvider.DeclareUsedNumber(Convert.ToInt32(ProbeNummerSegment2));
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }

        /// <summary>
        /// Date and time are kept in two separate DateTime properties, and both get the current
        /// moment.
        /// </summary>
        private void AktuelleUhrzeit()
        {
            EntnahmeDatum = DateTime.Now;

            EntnahmeUhrzeit = DateTime.Now;
        }

        /// <summary>
        /// Applies the plan position linked to the current record. It does nothing when there is
        /// none, and otherwise assumes the position is an LmProbenplanPosition.
        /// </summary>
        public void SetProbenplann()
        {
            if (CurrentLmProbenahme.ProbenplanPosition != null)
            {
                var pp = (LmProbenplanPosition)CurrentLmProbenahme.ProbenplanPosition;
                #region Produktart
                // Three cases. A preferred Produktart plus alternatives selects the preferred one
                // and limits the list to it and the alternatives. A preferred Produktart alone
                // selects it and limits the list to it. Alternatives alone select the first one
                // and switch on the plan filter through IsPPFilterEnabled.
                if (pp.PreferedProduktart != null && pp.PreferedProduktart.Id != null && pp.AlternativeProduktarten != null &&
                    pp.AlternativeProduktarten.Count > 0)
                { //Produktart und neue Alternativen
                    ProduktArtCatMapper.SafeSetValue(cat => cat.FirstOrDefault(x => string.Equals(x.Id, pp.PreferedProduktart.Id)));

                    ProduktArtCatMapper.UpdateFilter(ent => string.Equals(ent.Id, pp.PreferedProduktart.Id) ||
                                                            pp.AlternativeProduktarten.Any(alten => string.Equals(ent.Id, alten.Id)));
                }
                else if (pp.PreferedProduktart != null && pp.PreferedProduktart.Id != null)
                { //Fixe Produktart

                    ProduktArtCatMapper.SafeSetValue(cat => cat.FirstOrDefault(x => string.Equals(x.Id, pp.PreferedProduktart.Id)));
                    ProduktArtCatMapper.UpdateFilter(ent => string.Equals(ent.Id, pp.PreferedProduktart.Id));

                }
                else if (pp.AlternativeProduktarten != null && pp.AlternativeProduktarten.Count > 0)
                { //Produktart mit Auswahl

                    ProduktArtCatMapper.SafeSetValue(cat => cat.FirstOrDefault(x => string.Equals(x.Id, pp.AlternativeProduktarten[0].Id)));
                    // This setter calls SetProduktArtProbenplanFilter(true) only when the flag
                    // changes. If it is already true, the filter set earlier stays as it is.
                    IsPPFilterEnabled = true;

                }
                #endregion

                // Quantity, container, amount, unit and Probenart come straight from the plan
                // position. The SafeSetValue lambdas ignore the catalog and return the plan's own
                // entries.
                DomainModel.Anzahl = pp.ProbenumfangAnzahl;

                EntGebindeCatMapper.SafeSetValue(cat => pp.ProbenumfangGebinde);

                DomainModel.Menge = pp.ProbenumfangMenge;

                EntMengeCatMapper.SafeSetValue(cat => pp.ProbenumfangEinheit);

                ProbenartCatMapper.SafeSetValue(cat => pp.Probenart);

                // Replaces any remark already present, including one carried over by
                // PrepareCopyValues.
                Bemerkung = string.Format("PP-Nr. ext.: {0}", pp.NummerExtern);

                // Goals with the four fixed codes only ever switch their flags on. Flags that are
                // already set stay set when the plan lacks those codes.
                if (pp.UntersuchungsZiele != null && pp.UntersuchungsZiele.Count >= 0)
                {
                    if (pp.UntersuchungsZiele.Any(uz => uz.Code == "100"))
                        IsUZielKennzeichnung = true;
                    if (pp.UntersuchungsZiele.Any(uz => uz.Code == "150"))
                        IsUZielVerkehrsfaehigkeit = true;
                    if (pp.UntersuchungsZiele.Any(uz => uz.Code == "110"))
                        IsUZielZusatzstoffe = true;
                    if (pp.UntersuchungsZiele.Any(uz => uz.Code == "300"))
                        IsUZielMikrobiologisch = true;

                    // The remaining goals fill slots 1 to 4 in plan order, and goals beyond the
                    // fourth are not shown. For example, plan codes "100", X and Y set
                    // IsUZielKennzeichnung, put X in slot 1 and Y in slot 2.
                    var uZieleOhneStatischeCodes = pp.UntersuchungsZiele.Where(uz => uz.Code != "100" && uz.Code != "150" && uz.Code != "110" && uz.Code != "300").ToArray();


                    if (uZieleOhneStatischeCodes.Count() >= 1)
                    {
                        IsUziel1 = true;
                        Uziel1CatMapper.SafeSetValue(cat => uZieleOhneStatischeCodes[0]);
                    }
                    if (uZieleOhneStatischeCodes.Count() >= 2)
                    {
                        IsUziel2 = true;
                        Uziel2CatMapper.SafeSetValue(cat => uZieleOhneStatischeCodes[1]);
                    }
                    if (uZieleOhneStatischeCodes.Count() >= 3)
                    {
                        IsUziel3 = true;
                        Uziel3CatMapper.SafeSetValue(cat => uZieleOhneStatischeCodes[2]);
                    }
                    if (uZieleOhneStatischeCodes.Count() >= 4)
                    {
                        IsUziel4 = true;
                        Uziel4CatMapper.SafeSetValue(cat => uZieleOhneStatischeCodes[3]);
                    }

                }

                // A known lab code sets exactly one of the three flags and clears the other two. A
                // missing code clears all three, which overrides any lab preset by InitialValues.
                var laborAdvKennung = pp.LaborAdvKennung;
                if (laborAdvKennung != null)
                {
                    IsLabor1 = laborAdvKennung == "062101";
                    IsLabor2 = laborAdvKennung == "062102";
                    IsLabor3 = laborAdvKennung == "062106";

                }
                else
                {
                    IsLabor1 = false;
                    IsLabor2 = false;
                    IsLabor3 = false;
                }


                // The place is matched by Id in the Anlieferort catalog. When the plan has none,
                // the current selection stays.
                if (pp.AnlieferOrt != null)
                {
                    AnlieferortCatMapper.SafeSetValue(cat => cat.FirstOrDefault(x => string.Equals(x.Id, pp.AnlieferOrt.Id)));

                }

            }
        }

        /// <summary>
        /// True limits the Produktart list to the alternatives of DomainModel's plan position,
        /// which must then be an LmProbenplanPosition with a non-null AlternativeProduktarten.
        /// False shows every entry.
        /// </summary>
        public void SetProduktArtProbenplanFilter(bool active)
        {
            if (active)
                ProduktArtCatMapper.UpdateFilter(
                        ent =>
                            ((LmProbenplanPosition)DomainModel.ProbenplanPosition).AlternativeProduktarten.Any(
                                altent => string.Equals(ent.Id, altent.Id)));
            else
                ProduktArtCatMapper.UpdateFilter(
                        ent => true);
        }

        #endregion BindToViewModel / BindToModel
        #region IsPPFilterEnabled

        /// <summary>
        /// Backing field for IsPPFilterEnabled.
        /// </summary>
        bool isPPFilterEnabled;

        /// <summary>
        /// Lets the form switch the plan-based Produktart filter on and off. The filter is applied
        /// before the change notification is raised.
        /// </summary>
        public bool IsPPFilterEnabled
        {
            get { return isPPFilterEnabled; }
            set
            {
                if (isPPFilterEnabled != value)
                {
                    isPPFilterEnabled = value;
                    SetProduktArtProbenplanFilter(value);
                    RaisePropertyChanged("IsPPFilterEnabled");
                }
            }
        }

        #endregion IsPPFilterEnabled

        #region InitialValues / PrepareCopyValues

        /// <summary>
        /// Defaults for a new record. Fixed Land and Probenart entries, a fresh number, the current
        /// time, the contact names from the Betrieb, cleared approximate-amount flags and a lab
        /// taken from the account are set first, and SetProbenplann runs last so the plan can
        /// override them.
        /// </summary>
        public override void InitialValues()
        {
            LandCatMapper.SafeSetValue(cat => cat.FirstOrDefault(la => string.Equals(la.Code, "01202")));

            ProbenartCatMapper.SafeSetValue(cat => cat.FirstOrDefault(pa => string.Equals(pa.Code, "010210")));

            NeueNummer();

            AktuelleUhrzeit();

            VerantwortlicherNachname = CurrentLmProbenahme.Betrieb.VerantwortlicherNachname;
            VerantwortlicherVorname = CurrentLmProbenahme.Betrieb.VerantwortlicherVorname;

            DomainModel.IsAnzahlCa = false;
            DomainModel.IsMengeCa = false;
            DomainModel.IsBezogeneAnzahlCa = false;
            DomainModel.IsVorhandeneAnzahlCa = false;
            DomainModel.IsBVMengeCa = false;

            // Only the three known codes preset a lab; any other code leaves the flags as they
            // are. For example, an account code "062102" sets IsLabor2, but a plan with
            // LaborAdvKennung "062101" then switches to IsLabor1 and clears IsLabor2.
            if (CurrentAccount.Behoerde != null && !string.IsNullOrEmpty(CurrentAccount.Behoerde.UntersuchungsamtCode))
            {
                switch (CurrentAccount.Behoerde.UntersuchungsamtCode)
                {
                    case "062101":
                        IsLabor1 = true;
                        break;
                    case "062102":
                        IsLabor2 = true;
                        break;
                    case "062106":
                        IsLabor3 = true;
                        break;
                }
            }

            SetProbenplann();
        }

        /// <summary>
        /// Prepares a copied record. After the base class has run, the number is cleared and drawn
        /// again, the time is stamped and the plan position is applied again.
        /// </summary>
        public override void PrepareCopyValues()
        {
            base.PrepareCopyValues();

            ProbeNummerSegment2 = "";
            // Clearing the record's Nummer matters for ValidateProbeNummer. That check skips the
            // existence test when the composed number equals this Nummer, so without clearing, a
            // copy could keep a number that already exists.
            currentLmProbenahme.Nummer = "";

            NeueNummer();

            AktuelleUhrzeit();

            SetProbenplann();
        }

        #endregion InitialValues / PrepareCopyValues

        /// <summary>
        /// Builds a fresh sample number: segment 1 from the staff member's Nummer and segment 3 as
        /// the two-digit current year. The provider is then asked for the next segment-2 value that
        /// fits the pattern. Segment 2 is assigned last because only its setter raises the change
        /// notification for Probenummer.
        /// </summary>
        void NeueNummer()
        {
            if (CurrentAccount != null && CurrentAccount.Personal != null)
                ProbeNummerSegment1 = CurrentAccount.Personal.Nummer;

            // Cleared first so that a failed request leaves an empty segment 2, which
            // ValidateProbeNummer reports, rather than the previous number.
            ProbeNummerSegment2 = "";

            ProbeNummerSegment3 = $"{DateTime.Now:yy}";

            var formatLikePattern = string.Format(HE_PROBENUMMER_FORMAT, ProbeNummerSegment1, "{0}", ProbeNummerSegment3);

            int newNumber;
            // Pattern example: segment 1 "AB" and year "24" give "AB{0}24". A returned 7 becomes
            // "0007" through the segment-2 setter, and Probenummer then reads "AB000724".
            var success = numberProvider.TryGetNextNumber(out newNumber, formatLikePattern);

            ProbeNummerSegment2 = success ? newNumber.ToString() : "";
        }

        /// <summary>
        /// Reads CurrentAccount, not the parameter, and only updates segment 1 when a Personal
        /// entry is present.
        /// </summary>
        protected override void HandleAccountChanged(Account account)
        {

            if (CurrentAccount.Personal != null)
            {
                ProbeNummerSegment1 = CurrentAccount.Personal.Nummer;
                // The segment-1 setter does not raise this notification. Raising it here refreshes
                // ProbeNummerSegment2, whose validation rule also checks segment 1.
                RaisePropertyChanged("ProbeNummerSegment2");
            }

        }

        /// <summary>
        /// Takes over a changed Betrieb together with its responsible person's names.
        /// </summary>
        public void HandleBetriebModified(Betrieb modifiedBetrieb)
        {
            EntnahmeBetrieb = modifiedBetrieb;
            VerantwortlicherNachname = modifiedBetrieb.VerantwortlicherNachname;
            VerantwortlicherVorname = modifiedBetrieb.VerantwortlicherVorname;
            // Raised again after the setter because the setter stays silent when the same Betrieb
            // instance is passed back after being changed in place.
            RaisePropertyChanged("EntnahmeBetrieb");
        }

        #region Probenummer

        /// <summary>
        /// Composes segment 1, segment 2 and segment 3 with HE_PROBENUMMER_FORMAT. A null segment
        /// is formatted as empty text.
        /// </summary>
        public string Probenummer
        {
            get
            {
                var result = string.Format(HE_PROBENUMMER_FORMAT, probeNummerSegment1, probeNummerSegment2, probeNummerSegment3);
                // Every read creates a new UTF-8 MemoryStream of the number and stores it in
                // ProbeNummerData. Because the reference always differs, each read also raises
                // ProbeNummerData's change notification.
                ProbeNummerData = new MemoryStream(Encoding.UTF8.GetBytes(result));
                return result;

            }
        }

        #region ProbeNummerData

        MemoryStream probeNummerData;

        /// <summary>
        /// Set only by the Probenummer getter. The setter compares references, not contents.
        /// </summary>
        public MemoryStream ProbeNummerData
        {
            get { return probeNummerData; }
            set
            {
                if (!ReferenceEquals(probeNummerData, value))
                {
                    probeNummerData = value;
                    RaisePropertyChanged("ProbeNummerData");
                }
            }
        }

        #endregion ProbeNummerData
        #region ProbeNummerSegment2

        string probeNummerSegment2;

        /// <summary>
        /// Not exported. This is the user-editable running-number part, and the property name under
        /// which ValidateProbeNummer is registered.
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public string ProbeNummerSegment2
        {
            get { return probeNummerSegment2; }
            set
            {
                // The comparison uses the raw input, so typing "7" when "0007" is stored still
                // runs the normalisation and yields "0007" again.
                if (probeNummerSegment2 != value)
                {
                    // Whitespace is removed and the result is padded on the left with zeros to
                    // four characters. Null and blank input become empty. For example, " 12 "
                    // becomes "0012", while "12345" stays five characters long and is rejected by
                    // ValidateProbeNummer.
                    var result = value != null ? value.RemoveWhitespaces() : "";
                    probeNummerSegment2 = result == "" ? result : result.PadLeft(4, '0');
                    RaisePropertyChanged("ProbeNummerSegment2");
                    // Probenummer is derived, so its notification is raised together with the
                    // segment's own notification.
                    RaisePropertyChanged("Probenummer");
                }
            }
        }

        #endregion ProbeNummerSegment2

        /// <summary>
        /// An error is reported only when the other-label option is ticked and no entry has been
        /// chosen for it.
        /// </summary>
        private string ValidateAuszeichnung(object objectInstance, string memberName)
        {
            if (selectedAuszeichnungenCatalogEntry == null && IsAuszeichnungSonstiges)
            {
                return "Eine Auszeichnung wird benötigt.";
            }
            return "";
        }
        #endregion Probenummer
        #region IsGegenProbe

        /// <summary>
        /// Backing field for IsGegenProbe.
        /// </summary>
        bool isGegenProbe;

        /// <summary>
        /// Changing it recomputes gzpCheckState and may clear the three GZ flags through
        /// GZPCheckChanged. It also notifies IsGegenOderZweitProbe.
        /// </summary>
        public bool IsGegenProbe
        {
            get { return isGegenProbe; }
            set
            {
                if (isGegenProbe != value)
                {
                    isGegenProbe = value;
                    GZPCheckChanged();
                    RaisePropertyChanged("IsGegenProbe");
                    RaisePropertyChanged("IsGegenOderZweitProbe");
                }
            }
        }

        #endregion IsGegenProbe
        #region IsZweitProbe

        /// <summary>
        /// Backing field for IsZweitProbe.
        /// </summary>
        bool isZweitProbe;

        /// <summary>
        /// Same handling as IsGegenProbe. When both are set, GZPCheckChanged gives IsGegenProbe
        /// precedence for gzpCheckState.
        /// </summary>
        public bool IsZweitProbe
        {
            get { return isZweitProbe; }
            set
            {
                if (isZweitProbe != value)
                {
                    isZweitProbe = value;
                    GZPCheckChanged();
                    RaisePropertyChanged("IsZweitProbe");
                    RaisePropertyChanged("IsGegenOderZweitProbe");
                }
            }
        }

        #endregion IsZweitProbe

        #region IsGZZurueckgelassen

        bool isGZZurueckgelassen;

        /// <summary>
        /// Together with IsGegenProbe or IsZweitProbe, this flag makes GegenZweitprobeArt return
        /// 756001 or 757001. In BindToModel it lets the opening date be stored.
        /// </summary>
        public bool IsGZZurueckgelassen
        {
            get { return isGZZurueckgelassen; }
            set
            {
                if (isGZZurueckgelassen != value)
                {
                    isGZZurueckgelassen = value;
                    RaisePropertyChanged("IsGZZurueckgelassen");
                }
            }
        }

        #endregion IsGZZurueckgelassen

        #region IsGZVerzichtet

        bool isGZVerzichtet;

        /// <summary>
        /// When set, BindToModel clears the opening date, and GegenZweitprobeArt returns 1007001
        /// unless a left-behind combination ranks higher.
        /// </summary>
        public bool IsGZVerzichtet
        {
            get { return isGZVerzichtet; }
            set
            {
                if (isGZVerzichtet != value)
                {
                    isGZVerzichtet = value;
                    RaisePropertyChanged("IsGZVerzichtet");
                }
            }
        }

        #endregion IsGZVerzichtet

        #region IsGZNichtMoeglich

        bool isGZNichtMoeglich;

        /// <summary>
        /// When set, BindToModel clears the opening date, and GegenZweitprobeArt returns 1106001
        /// unless a left-behind combination ranks higher.
        /// </summary>
        public bool IsGZNichtMoeglich
        {
            get { return isGZNichtMoeglich; }
            set
            {
                if (isGZNichtMoeglich != value)
                {
                    isGZNichtMoeglich = value;
                    RaisePropertyChanged("IsGZNichtMoeglich");
                }
            }
        }

        #endregion IsGZNichtMoeglich

        #region SelectedGzpCatalogEntry

        GzpCatalogEntry selectedGzpCatalogEntry;

        /// <summary>
        /// Plain selected-entry property. GegenZweitprobeArt does not read it.
        /// </summary>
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

        #endregion SelectedGzpCatalogEntry

        #region GegenZweitprobenArt

        /// <summary>
        /// Turns the GZ flags into one catalog entry by ExternalId.
        /// </summary>
        public GzpCatalogEntry GegenZweitprobeArt
        {
            get
            {
                // Checks run in priority order. For example, IsGegenProbe with IsGZZurueckgelassen
                // returns 756001 even if IsGZNichtMoeglich is set too. With no matching flags the
                // result is null.
                if (IsGegenProbe && IsGZZurueckgelassen)
                {
                    return catalogEntryRepository.FindByExternalId<GzpCatalogEntry>(756001);
                }

                if (IsZweitProbe && IsGZZurueckgelassen)
                {
                    return catalogEntryRepository.FindByExternalId<GzpCatalogEntry>(757001);
                }

                if (IsGZNichtMoeglich)
                {
                    return catalogEntryRepository.FindByExternalId<GzpCatalogEntry>(1106001);
                }

                if (IsGZVerzichtet)
                {
                    return catalogEntryRepository.FindByExternalId<GzpCatalogEntry>(1007001);
                }

                return null;
            }
            set
            {
                // A null value leaves all flags unchanged, unlike Haltbarkeitsart, which clears
                // its flags on null.
                if (value != null)
                {
                    // The order matters. Setting IsGegenProbe can change gzpCheckState before
                    // IsZweitProbe is worked out. With gzpCheckState 2 and value 756001,
                    // IsGegenProbe becomes true and the state moves to 1, so IsZweitProbe comes
                    // out false.
                    IsGegenProbe = (value.ExternalId == 756001) || (gzpCheckState == 1);
                    IsZweitProbe = (value.ExternalId == 757001) || (gzpCheckState == 2);
                    // The three GZ flags are set after the two probe flags, so a clearing done by
                    // GZPCheckChanged during those setters does not undo them.
                    IsGZZurueckgelassen = (value.ExternalId == 756001) || (value.ExternalId == 757001);
                    IsGZNichtMoeglich = (value.ExternalId == 1106001);
                    IsGZVerzichtet = (value.ExternalId == 1007001);
                }
            }
        }

        #endregion GegenZweitprobenArt

        #region IsGegenOderZweitProbe

        /// <summary>
        /// Reads the field for one flag and the property for the other. Both setters raise this
        /// notification.
        /// </summary>
        public bool IsGegenOderZweitProbe { get { return isGegenProbe || IsZweitProbe; } }

        #endregion IsGegenOderZweitProbe

        #region GZPCheckChanged

        /// <summary>
        /// Stores which probe kind is active, with 1 for Gegen, 2 for Zweit and 0 for neither;
        /// Gegen wins when both are set. When neither is set, the three GZ flags are cleared, since
        /// they only apply to one of the two kinds.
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

            if (!IsGegenProbe && !IsZweitProbe)
            {
                IsGZZurueckgelassen = false;
                IsGZVerzichtet = false;
                IsGZNichtMoeglich = false;
            }
        }

        #endregion GZPCheckChanged
        #region GzpCheckState

        /// <summary>
        /// Backing field for GzpCheckState. GZPCheckChanged writes it directly, and the
        /// GegenZweitprobeArt setter reads it.
        /// </summary>
        int gzpCheckState;

        /// <summary>
        /// Not exported. The setter raises no change notification and does not touch the probe
        /// flags.
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public int GzpCheckState
        {
            get { return gzpCheckState; }
            set
            {
                gzpCheckState = value;
            }
        }

        #endregion GzpCheckState

        #region UntersuchterBestandteil

        string untersuchterBestandteil;

        /// <summary>
        /// Exported, unlike most flags here. No other code in this class reads it.
        /// </summary>
        [SerializeModelProperty]
        public string UntersuchterBestandteil
        {
            get { return untersuchterBestandteil; }
            set
            {
                if (untersuchterBestandteil != value)
                {
                    untersuchterBestandteil = value;
                    RaisePropertyChanged("UntersuchterBestandteil");
                }
            }
        }

        #endregion UntersuchterBestandteil

        #region IsAnlageZusatzstoffe

        bool isAnlageZusatzstoffe;

        /// <summary>
        /// Adds the key "braroRo.zusatzstoffe" to FormAttachedDocuments in BindToModel.
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsAnlageZusatzstoffe
        {
            get { return isAnlageZusatzstoffe; }
            set
            {
                if (isAnlageZusatzstoffe != value)
                {
                    isAnlageZusatzstoffe = value;
                    RaisePropertyChanged("IsAnlageZusatzstoffe");
                }
            }
        }

        #endregion IsAnlageZusatzstoffe
        #region IsAnlageFritierfett

        bool isAnlageFritierfett;

        /// <summary>
        /// Adds the key "braroRo.frittierfett" to FormAttachedDocuments in BindToModel.
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsAnlageFritierfett
        {
            get { return isAnlageFritierfett; }
            set
            {
                if (isAnlageFritierfett != value)
                {
                    isAnlageFritierfett = value;
                    RaisePropertyChanged("IsAnlageFritierfett");
                }
            }
        }

        #endregion IsAnlageFritierfett
        #region IsAnlageSonstiges

        bool isAnlageSonstiges;

        /// <summary>
        /// Stored for the view only. BindToModel does not read it.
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
                    RaisePropertyChanged("IsAnlageSonstiges");
                }
            }
        }

        #endregion IsAnlageSonstiges

        #region AnlageSonstiges

        string anlageSonstiges;

        /// <summary>
        /// Free text for the other attachment. BindToModel does not read it.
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
                    RaisePropertyChanged("AnlageSonstiges");
                }
            }
        }

        #endregion AnlageSonstiges

        #region IsMhdDatum

        bool isMhdDatum;

        /// <summary>
        /// Part of the Haltbarkeitsart group. It also notifies IsMhdOrVerbrauchsDatumChecked.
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

        #endregion IsMhdDatum
        #region IsVerbrauchsDatum

        bool isVerbrauchsDatum;

        /// <summary>
        /// Second flag of the Haltbarkeitsart group. It also notifies
        /// IsMhdOrVerbrauchsDatumChecked.
        /// </summary>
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

        #endregion IsVerbrauchsDatum

        #region IsMhdOrVerbrauchsDatumChecked

        /// <summary>
        /// True when either durability flag is set. Both setters raise this notification.
        /// </summary>
        public bool IsMhdOrVerbrauchsDatumChecked { get { return isMhdDatum || isVerbrauchsDatum; } }

        #endregion IsMhdOrVerbrauchsDatumChecked

        #region SelectedHaltbarkeitsArtenCatalogEntry

        HaltbarkeitsArtenCatalogEntry selectedHaltbarkeitsArtenCatalogEntry;

        /// <summary>
        /// Plain selected-entry property. Haltbarkeitsart works from the flags only.
        /// </summary>
        public HaltbarkeitsArtenCatalogEntry SelectedHaltbarkeitsArtenCatalogEntry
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

        #endregion SelectedHaltbarkeitsArtenCatalogEntry

        #region Haltbarkeitsart

        /// <summary>
        /// The getter returns the "mhd" entry when IsMhdDatum is set, otherwise the
        /// "verbrauchsdatum" entry when IsVerbrauchsDatum is set, and otherwise null. When both are
        /// set, "mhd" wins.
        /// </summary>
        public HaltbarkeitsArtenCatalogEntry Haltbarkeitsart
        {
            get
            {
                if (IsMhdDatum)
                {
                    return catalogEntryRepository.FindByCode<HaltbarkeitsArtenCatalogEntry>("mhd");
                }

                if (IsVerbrauchsDatum)
                {
                    return catalogEntryRepository.FindByCode<HaltbarkeitsArtenCatalogEntry>("verbrauchsdatum");
                }

                return null;
            }
            set
            {
                // Both flags are recomputed from the code, so a code other than "mhd" or
                // "verbrauchsdatum" clears both, just as null does.
                if (value != null)
                {
                    IsMhdDatum = (value.Code == "mhd");
                    IsVerbrauchsDatum = (value.Code == "verbrauchsdatum");
                }
                else
                {
                    IsMhdDatum = false;
                    IsVerbrauchsDatum = false;
                }
            }
        }

        #endregion Haltbarkeitsart
        #region IsLosNr

        bool isLosNr;

        /// <summary>
        /// Part of the ExterneProbenkennungsArt group. It also notifies IsLosOrChargenNrChecked.
        /// </summary>
        public bool IsLosNr
        {
            get { return isLosNr; }
            set
            {
                if (isLosNr != value)
                {
                    isLosNr = value;
                    RaisePropertyChanged("IsLosNr");
                    RaisePropertyChanged("IsLosOrChargenNrChecked");
                }
            }
        }

        #endregion IsLosNr
        #region IsChargenNr

        bool isChargenNr;

        /// <summary>
        /// Second flag of the ExterneProbenkennungsArt group. It also notifies
        /// IsLosOrChargenNrChecked.
        /// </summary>
        public bool IsChargenNr
        {
            get { return isChargenNr; }
            set
            {
                if (isChargenNr != value)
                {
                    isChargenNr = value;
                    RaisePropertyChanged("IsChargenNr");
                    RaisePropertyChanged("IsLosOrChargenNrChecked");
                }
            }
        }

        #endregion IsChargenNr

        #region IsLosOrChargenNrChecked

        /// <summary>
        /// True when either flag is set. Both setters raise this notification.
        /// </summary>
        public bool IsLosOrChargenNrChecked { get { return isLosNr || isChargenNr; } }

        #endregion IsLosOrChargenNrChecked

        #region SelectedExterneProbenkennungsArtenCatalogEntry

        ExterneProbenkennungsArtenCatalogEntry selectedExterneProbenkennungsArtenCatalogEntry;

        /// <summary>
        /// Plain selected-entry property. ExterneProbenkennungsArt works from the flags only.
        /// </summary>
        public ExterneProbenkennungsArtenCatalogEntry SelectedExterneProbenkennungsArtenCatalogEntry
        {
            get { return selectedExterneProbenkennungsArtenCatalogEntry; }
            set
            {
                if (selectedExterneProbenkennungsArtenCatalogEntry != value)
                {
                    selectedExterneProbenkennungsArtenCatalogEntry = value;
                    RaisePropertyChanged("SelectedExterneProbenkennungsArtenCatalogEntry");
                }
            }
        }

        #endregion SelectedExterneProbenkennungsArtenCatalogEntry

        #region ExterneProbenkennungsArt

        /// <summary>
        /// The getter returns the "000302" entry for IsLosNr, otherwise the "000301" entry for
        /// IsChargenNr, and otherwise null. When both are set, IsLosNr wins.
        /// </summary>
        public ExterneProbenkennungsArtenCatalogEntry ExterneProbenkennungsArt
        {
            get
            {
                if (IsLosNr)
                {
                    return catalogEntryRepository.FindByCode<ExterneProbenkennungsArtenCatalogEntry>("000302");
                }

                if (IsChargenNr)
                {
                    return catalogEntryRepository.FindByCode<ExterneProbenkennungsArtenCatalogEntry>("000301");
                }

                return null;
            }
            set
            {
                // Any other code, like null, clears both flags.
                if (value != null)
                {
                    IsLosNr = (value.Code == "000302");
                    IsChargenNr = (value.Code == "000301");
                }
                else
                {
                    IsLosNr = false;
                    IsChargenNr = false;
                }
            }
        }

        #endregion ExterneProbenkennungsArt
        #region IsAuszeichnungSchild

        bool isAuszeichnungSchild;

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

        #endregion IsAuszeichnungSchild
        #region IsAuszeichnungEtikett

        bool isAuszeichnungEtikett;

        public bool IsAuszeichnungEtikett
        {
            get { return isAuszeichnungEtikett; }
            set
            {
                if (isAuszeichnungEtikett != value)
                {
                    isAuszeichnungEtikett = value;
                    RaisePropertyChanged("IsAuszeichnungEtikett");
                }
            }
        }

        #endregion IsAuszeichnungEtikett
        #region IsAuszeichnungOrgVerpackung

        bool isAuszeichnungOrgVerpackung;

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

        #endregion IsAuszeichnungOrgVerpackung
        #region IsAuszeichnungPreistafel

        bool isAuszeichnungPreistafel;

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

        #endregion IsAuszeichnungPreistafel
        #region IsAuszeichnungMuendlicheAngabe

        bool isAuszeichnungMuendlicheAngabe;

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

        #endregion IsAuszeichnungMuendlicheAngabe
        #region IsAuszeichnungSonstiges

        bool isAuszeichnungSonstiges;

        /// <summary>
        /// Marks the other-label option. Its notification also names
        /// SelectedAuszeichnungenCatalogEntry, the property ValidateAuszeichnung is registered
        /// under.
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
                    RaisePropertyChanged("SelectedAuszeichnungenCatalogEntry");
                }
            }
        }

        #endregion IsAuszeichnungSonstiges

        #region SelectedAuszeichnungenCatalogEntry

        AuszeichnungenCatalogEntry selectedAuszeichnungenCatalogEntry;

        /// <summary>
        /// The entry chosen for the other-label option. The Auszeichnungen setter writes the field
        /// directly, bypassing this setter.
        /// </summary>
        public AuszeichnungenCatalogEntry SelectedAuszeichnungenCatalogEntry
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

        #endregion SelectedAuszeichnungenCatalogEntry

        #region Auszeichnungen

        /// <summary>
        /// Maps five fixed flags to catalog codes "03", "0202", "0201", "06" and "05", plus one
        /// free entry for the other-label option.
        /// </summary>
        public IList<AuszeichnungenCatalogEntry> Auszeichnungen
        {
            get
            {
                IList<AuszeichnungenCatalogEntry> retVal = new List<AuszeichnungenCatalogEntry>();

                // Each code is looked up once to test it and once more to add it. A missing
                // catalog entry is logged as a warning and skipped, so the list can be shorter
                // than the number of ticked flags.
                if (IsAuszeichnungSchild)
                {
                    if (catalogEntryRepository.FindByCode<AuszeichnungenCatalogEntry>("03") != null)
                        retVal.Add(catalogEntryRepository.FindByCode<AuszeichnungenCatalogEntry>("03"));
                    else
                        logger.Warn("Katalogeintrag \"{0}\" nicht gefunden in Katalog {1}", "03", "AuszeichnungenCatalogEntry");
                }
                if (IsAuszeichnungEtikett)
                {
                    if (catalogEntryRepository.FindByCode<AuszeichnungenCatalogEntry>("0202") != null)
                        retVal.Add(catalogEntryRepository.FindByCode<AuszeichnungenCatalogEntry>("0202"));
                    else
                        logger.Warn("Katalogeintrag \"{0}\" nicht gefunden in Katalog {1}", "0202", "AuszeichnungenCatalogEntry");
                }
                if (IsAuszeichnungOrgVerpackung)
                {
                    if (catalogEntryRepository.FindByCode<AuszeichnungenCatalogEntry>("0201") != null)
                        retVal.Add(catalogEntryRepository.FindByCode<AuszeichnungenCatalogEntry>("0201"));
                    else
                        logger.Warn("Katalogeintrag \"{0}\" nicht gefunden in Katalog {1}", "0201", "AuszeichnungenCatalogEntry");
                }
                if (IsAuszeichnungPreistafel)
                {
                    if (catalogEntryRepository.FindByCode<AuszeichnungenCatalogEntry>("06") != null)
                        retVal.Add(catalogEntryRepository.FindByCode<AuszeichnungenCatalogEntry>("06"));
                    else
                        logger.Warn("Katalogeintrag \"{0}\" nicht gefunden in Katalog {1}", "06", "AuszeichnungenCatalogEntry");
                }
                if (IsAuszeichnungMuendlicheAngabe)
                {
                    if (catalogEntryRepository.FindByCode<AuszeichnungenCatalogEntry>("05") != null)
                        retVal.Add(catalogEntryRepository.FindByCode<AuszeichnungenCatalogEntry>("05"));
                    else
                        logger.Warn("Katalogeintrag \"{0}\" nicht gefunden in Katalog {1}", "05", "AuszeichnungenCatalogEntry");
                }
                // The chosen entry is added even when it is null; ValidateAuszeichnung reports
                // that case.
                if (IsAuszeichnungSonstiges)
                {
                    retVal.Add(SelectedAuszeichnungenCatalogEntry);
                }

                return retVal;
            }
            set
            {
                // Every flag is cleared first, so an assignment fully replaces the earlier state.
                // Null or an empty list leaves all six flags off.
                IsAuszeichnungSchild = false;
                IsAuszeichnungEtikett = false;
                IsAuszeichnungOrgVerpackung = false;
                IsAuszeichnungPreistafel = false;
                IsAuszeichnungMuendlicheAngabe = false;
                IsAuszeichnungSonstiges = false;

                if (value != null && value.Count > 0)
                {
                    foreach (var selectedEntry in value)
                    {
                        if (selectedEntry.Code == "03")
                        {
                            IsAuszeichnungSchild = true;
                        }
                        else if (selectedEntry.Code == "0202")
                        {
                            IsAuszeichnungEtikett = true;
                        }
                        else if (selectedEntry.Code == "0201")
                        {
                            IsAuszeichnungOrgVerpackung = true;
                        }
                        else if (selectedEntry.Code == "06")
                        {
                            IsAuszeichnungPreistafel = true;
                        }
                        else if (selectedEntry.Code == "05")
                        {
                            IsAuszeichnungMuendlicheAngabe = true;
                        }
                        else
                        {
                            IsAuszeichnungSonstiges = true;
                            selectedAuszeichnungenCatalogEntry = selectedEntry;
                        }
                    }
                }
            }
        }

        #endregion Auszeichnungen
        #region IsUnterschriftNichtGeleistet

        bool isUnterschriftNichtGeleistet;

        /// <summary>
        /// Not exported. No other code in this class reads it.
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsUnterschriftNichtGeleistet
        {
            get { return isUnterschriftNichtGeleistet; }
            set
            {
                if (isUnterschriftNichtGeleistet != value)
                {
                    isUnterschriftNichtGeleistet = value;
                    RaisePropertyChanged("IsUnterschriftNichtGeleistet");
                }
            }
        }

        #endregion IsUnterschriftNichtGeleistet

        #region IsVerteilwegPost

        bool isVerteilwegPost;

        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsVerteilwegPost
        {
            get { return isVerteilwegPost; }
            set
            {
                if (isVerteilwegPost != value)
                {
                    isVerteilwegPost = value;
                    RaisePropertyChanged("IsVerteilwegPost");
                    // Choosing post empties the shared email/fax text.
                    if (value)
                    {
                        VerteilwegEmailFax = "";
                    }
                }
            }
        }

        #endregion IsVerteilwegPost
        #region IsVerteilwegEmail

        bool isVerteilwegEmail;

        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsVerteilwegEmail
        {
            get { return isVerteilwegEmail; }
            set
            {
                if (isVerteilwegEmail != value)
                {
                    isVerteilwegEmail = value;
                    if (value)
                    {
                        // Turning email on fills the shared text with the Betrieb's Email, or
                        // empty text if it has none, and replaces what was typed. EntnahmeBetrieb
                        // must be set at that point.
                        VerteilwegEmailFax = !string.IsNullOrEmpty(EntnahmeBetrieb.Email) ? EntnahmeBetrieb.Email : "";
                    }
                    RaisePropertyChanged("IsVerteilwegEmail");
                    // The combined flag and the text are notified too, since both depend on this
                    // choice.
                    RaisePropertyChanged("IsVerteilwegEmailFax");
                    RaisePropertyChanged("VerteilwegEmailFax");
                }
            }
        }

        #endregion IsVerteilwegEmail
        #region IsVerteilwegFax

        bool isVerteilwegFax;

        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsVerteilwegFax
        {
            get { return isVerteilwegFax; }
            set
            {
                if (isVerteilwegFax != value)
                {
                    isVerteilwegFax = value;
                    if (value)
                    {
                        // Same as email, but filled from the Betrieb's Telefax. Turning fax on
                        // after email overwrites the text.
                        VerteilwegEmailFax = !string.IsNullOrEmpty(EntnahmeBetrieb.Telefax) ? EntnahmeBetrieb.Telefax : "";
                    }
                    RaisePropertyChanged("IsVerteilwegFax");
                    RaisePropertyChanged("IsVerteilwegEmailFax");
                    RaisePropertyChanged("VerteilwegEmailFax");
                }
            }
        }

        #endregion IsVerteilwegFax

        #region VerteilwegEmailFax

        string verteilwegEmailFax;

        /// <summary>
        /// A single text that holds either an email address or a fax number, depending on which
        /// flag is set. BindToModel copies it into the Betrieb.
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public string VerteilwegEmailFax
        {
            get { return verteilwegEmailFax; }
            set
            {
                if (verteilwegEmailFax != value)
                {
                    verteilwegEmailFax = value;
                    RaisePropertyChanged("VerteilwegEmailFax");
                }
            }
        }

        #endregion VerteilwegEmailFax

        #region IsVerteilwegEmailFax

        /// <summary>
        /// True when email or fax is chosen. ValidateVerteilwegEmailFax requires text only in that
        /// case.
        /// </summary>
        public bool IsVerteilwegEmailFax { get { return IsVerteilwegEmail || IsVerteilwegFax; } }

        #endregion IsVerteilwegEmailFax

        #region ProbeNummerSegment1
        string probeNummerSegment1;

        /// <summary>
        /// Not exported. It is filled from the staff member's Nummer, and the setter does not
        /// notify Probenummer.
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
        #endregion ProbeNummerSegment1
        #region ProbeNummerSegment3      
        string probeNummerSegment3;

        /// <summary>
        /// Not exported. NeueNummer sets it to the two-digit current year.
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public string ProbeNummerSegment3
        {
            get { return probeNummerSegment3; }
            set
            {
                if (probeNummerSegment3 != value)
                {
                    probeNummerSegment3 = value;
                    RaisePropertyChanged("ProbeNummerSegment3");
                }
            }
        }
        #endregion ProbeNummerSegment3
        #region Bezeichnung       
        string bezeichnung;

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
        #endregion Bezeichnung

        #region Bemerkung       
        string bemerkung;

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
        #endregion Bemerkung
        #region EntnahmeDatum       
        DateTime entnahmeDatum;

        /// <summary>
        /// Not exported. BindToModel writes it to DateOfStartTime.
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public DateTime EntnahmeDatum
        {
            get { return entnahmeDatum; }
            set
            {
                if (entnahmeDatum != value)
                {
                    entnahmeDatum = value;
                    RaisePropertyChanged("EntnahmeDatum");
                }
            }
        }
        #endregion EntnahmeDatum
        #region EntnahmeUhrzeit  
        DateTime entnahmeUhrzeit;

        /// <summary>
        /// Not exported. BindToModel writes it to TimeOfStartTime.
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public DateTime EntnahmeUhrzeit
        {
            get { return entnahmeUhrzeit; }
            set
            {
                if (entnahmeUhrzeit != value)
                {
                    entnahmeUhrzeit = value;
                    RaisePropertyChanged("EntnahmeUhrzeit");
                }
            }
        }
        #endregion EntnahmeUhrzeit
        #region GzpEntsiegelungsdatum      
        DateTime? gzpEntsiegelungsdatum;

        /// <summary>
        /// BindToModel stores it only together with IsGZZurueckgelassen, and sets it back to null
        /// when GZ is waived or not possible.
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public DateTime? GzpEntsiegelungsdatum
        {
            get { return gzpEntsiegelungsdatum; }
            set
            {
                if (gzpEntsiegelungsdatum != value)
                {
                    gzpEntsiegelungsdatum = value;
                    RaisePropertyChanged("GzpEntsiegelungsdatum");
                }
            }
        }
        #endregion GzpEntsiegelungsdatum
        #region NachprobeZuNummer

        string nachprobeZuNummer;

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
        #endregion NachprobeZuNummer
        #region ExterneProbenKennung

        string externeProbenKennung;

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
        #endregion ExterneProbenKennung

        #region EntnahmeBetrieb

        Betrieb entnahmeBetrieb;

        /// <summary>
        ///     Gets or sets EntnahmeBetrieb
        /// </summary>
        public Betrieb EntnahmeBetrieb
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

        #endregion
        #region EntnahmeplatzBemerkung

        string entnahmeplatzBemerkung;

        public string EntnahmeplatzBemerkung
        {
            get { return entnahmeplatzBemerkung; }
            set
            {
                if (entnahmeplatzBemerkung != value)
                {
                    entnahmeplatzBemerkung = value;
                    RaisePropertyChanged("EntnahmeplatzBemerkung");
                }
            }
        }
        #endregion EntnahmeplatzBemerkung

        #region Haltbarkeit

        string haltbarkeit;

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
        #endregion Haltbarkeit

        #region EANCode       
        string eANCode;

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
        #endregion EANCode

        #region LagerTemperatur
        decimal? lagerTemperatur;

        /// <summary>
        /// The setter compares nullable decimals, so setting the same value again, or null onto
        /// null, raises nothing.
        /// </summary>
        public decimal? LagerTemperatur
        {
            get { return lagerTemperatur; }
            set
            {
                if (lagerTemperatur != value)
                {
                    lagerTemperatur = value;
                    RaisePropertyChanged("LagerTemperatur");
                }
            }
        }
        #endregion LagerTemperatur

        #region LoggerNummer      
        string loggerNummer;

        public string LoggerNummer
        {
            get { return loggerNummer; }
            set
            {
                if (loggerNummer != value)
                {
                    loggerNummer = value;
                    RaisePropertyChanged("LoggerNummer");
                }
            }
        }
        #endregion LoggerNummer
        #region GzpSiegelNummer

        string gzpSiegelNummer;

        public string GzpSiegelNummer
        {
            get { return gzpSiegelNummer; }
            set
            {
                if (gzpSiegelNummer != value)
                {
                    gzpSiegelNummer = value;
                    RaisePropertyChanged("GzpSiegelNummer");
                }
            }
        }
        #endregion GzpSiegelNummer
        #region HerstellungsDatum       
        DateTime? herstellungsDatum;

        public DateTime? HerstellungsDatum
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
        #endregion HerstellungsDatum
        #region LieferDatum
        DateTime? lieferDatum;

        public DateTime? LieferDatum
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
        #endregion LieferDatum
        #region LieferscheinDatum
        DateTime? lieferscheinDatum;

        public DateTime? LieferscheinDatum
        {
            get { return lieferscheinDatum; }
            set
            {
                if (lieferscheinDatum != value)
                {
                    lieferscheinDatum = value;
                    RaisePropertyChanged("LieferscheinDatum");
                }
            }
        }
        #endregion LieferscheinDatum
        #region RechnungsDatum

        DateTime? rechnungsDatum;

        public DateTime? RechnungsDatum
        {
            get { return rechnungsDatum; }
            set
            {
                if (rechnungsDatum != value)
                {
                    rechnungsDatum = value;
                    RaisePropertyChanged("RechnungsDatum");
                }
            }
        }
        #endregion RechnungsDatum

        #region VerantwortlicherVorname

        string verantwortlicherVorname;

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
        #endregion VerantwortlicherVorname
        #region VerantwortlicherNachname

        string verantwortlicherNachname;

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
        #endregion VerantwortlicherNachname
        #region IsUZielKennzeichnung

        bool isUZielKennzeichnung;

        /// <summary>
        /// The first of four fixed goal flags. BindToModel adds the "100" entry for it, and
        /// SetProbenplann can switch it on but never off.
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsUZielKennzeichnung
        {
            get { return isUZielKennzeichnung; }
            set
            {
                if (isUZielKennzeichnung != value)
                {
                    isUZielKennzeichnung = value;
                    RaisePropertyChanged("IsUZielKennzeichnung");
                }
            }
        }

        #endregion IsUZielKennzeichnung
        #region IsUZielVerkehrsfaehigkeit

        bool isUZielVerkehrsfaehigkeit;

        /// <summary>
        /// Fixed goal flag for code "150", handled like IsUZielKennzeichnung.
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsUZielVerkehrsfaehigkeit
        {
            get { return isUZielVerkehrsfaehigkeit; }
            set
            {
                if (isUZielVerkehrsfaehigkeit != value)
                {
                    isUZielVerkehrsfaehigkeit = value;
                    RaisePropertyChanged("IsUZielVerkehrsfaehigkeit");
                }
            }
        }

        #endregion IsUZielVerkehrsfaehigkeit
        #region IsUZielZusatzstoffe

        bool isUZielZusatzstoffe;

        /// <summary>
        /// Fixed goal flag for code "110", handled like IsUZielKennzeichnung.
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsUZielZusatzstoffe
        {
            get { return isUZielZusatzstoffe; }
            set
            {
                if (isUZielZusatzstoffe != value)
                {
                    isUZielZusatzstoffe = value;
                    RaisePropertyChanged("IsUZielZusatzstoffe");
                }
            }
        }

        #endregion IsUZielZusatzstoffe
        #region IsUZielMikrobiologisch

        bool isUZielMikrobiologisch;

        /// <summary>
        /// Fixed goal flag for code "300", handled like IsUZielKennzeichnung.
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsUZielMikrobiologisch
        {
            get { return isUZielMikrobiologisch; }
            set
            {
                if (isUZielMikrobiologisch != value)
                {
                    isUZielMikrobiologisch = value;
                    RaisePropertyChanged("IsUZielMikrobiologisch");
                }
            }
        }

        #endregion IsUZielMikrobiologisch

        #region IsUziel1
        bool isUziel1;

        /// <summary>
        /// Activates free slot 1. BindToModel adds Uziel1CatMapper's selection only while this flag
        /// is set.
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsUziel1
        {
            get { return isUziel1; }
            set
            {
                if (isUziel1 != value)
                {
                    isUziel1 = value;
                    RaisePropertyChanged("IsUziel1");
                }
            }
        }

        #endregion IsUziel1

        #region IsUziel2
        bool isUziel2;

        /// <summary>
        /// Activates free slot 2, with the same rule as IsUziel1.
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsUziel2
        {
            get { return isUziel2; }
            set
            {
                if (isUziel2 != value)
                {
                    isUziel2 = value;
                    RaisePropertyChanged("IsUziel2");
                }
            }
        }

        #endregion IsUziel2
        #region IsUziel3
        bool isUziel3;

        /// <summary>
        /// Activates free slot 3, with the same rule as IsUziel1.
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsUziel3
        {
            get { return isUziel3; }
            set
            {
                if (isUziel3 != value)
                {
                    isUziel3 = value;
                    RaisePropertyChanged("IsUziel3");
                }
            }
        }

        #endregion IsUziel3

        #region IsUziel4
        bool isUziel4;

        /// <summary>
        /// Activates free slot 4, with the same rule as IsUziel1.
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsUziel4
        {
            get { return isUziel4; }
            set
            {
                if (isUziel4 != value)
                {
                    isUziel4 = value;
                    RaisePropertyChanged("IsUziel4");
                }
            }
        }

        #endregion IsUziel4
        #region IsLabor1

        bool isLabor1;

        /// <summary>
        /// Selects the "062101" lab in BindToModel. InitialValues and SetProbenplann set it from
        /// codes.
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsLabor1
        {
            get { return isLabor1; }
            set
            {
                if (isLabor1 != value)
                {
                    isLabor1 = value;
                    RaisePropertyChanged("IsLabor1");
                }
            }
        }


        #endregion IsLabor1
        #region IsLabor2

        bool isLabor2;

        /// <summary>
        /// Selects the "062102" lab in BindToModel, and overrides IsLabor1 when both are set.
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsLabor2
        {
            get { return isLabor2; }
            set
            {
                if (isLabor2 != value)
                {
                    isLabor2 = value;
                    RaisePropertyChanged("IsLabor2");
                }
            }
        }

        #endregion IsLabor2
        #region IsLabor3

        bool isLabor3;

        /// <summary>
        /// Selects the "062106" lab in BindToModel, and overrides both other lab flags when set.
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsLabor3
        {
            get { return isLabor3; }
            set
            {
                if (isLabor3 != value)
                {
                    isLabor3 = value;
                    RaisePropertyChanged("IsLabor3");
                }
            }
        }

        #endregion IsLabor3
        #region VeterinaerbetriebsNr

        string veterinaerbetriebsNr;

        /// <summary>
        /// Exported, unlike most fields here. No other code in this class reads it.
        /// </summary>
        [SerializeModelProperty]
        public string VeterinaerbetriebsNr
        {
            get { return veterinaerbetriebsNr; }
            set
            {
                if (veterinaerbetriebsNr != value)
                {
                    veterinaerbetriebsNr = value;
                    RaisePropertyChanged("VeterinaerbetriebsNr");
                }
            }
        }
        #endregion VeterinaerbetriebsNr

        #region SelectedAnlieferOrteCatalogEntryId

        long selectedAnlieferOrteCatalogEntryId;

        /// <summary>
        /// Exported copy of the Anlieferort selection's ExternalId, written by BindToModel whenever
        /// a selection exists.
        /// </summary>
        [SerializeModelProperty]
        public long SelectedAnlieferOrteCatalogEntryId
        {
            get { return selectedAnlieferOrteCatalogEntryId; }
            set
            {
                if (selectedAnlieferOrteCatalogEntryId != value)
                {
                    selectedAnlieferOrteCatalogEntryId = value;
                    RaisePropertyChanged("SelectedAnlieferOrteCatalogEntryId");
                }
            }
        }
        #endregion SelectedAnlieferOrteCatalogEntryId

        #region SelectedDatenloggerCatalogEntryId

        long selectedDatenloggerCatalogEntryId;

        /// <summary>
        /// Exported copy of the Datenlogger selection's ExternalId, written by BindToModel whenever
        /// a selection exists.
        /// </summary>
        [SerializeModelProperty]
        public long SelectedDatenloggerCatalogEntryId
        {
            get { return selectedDatenloggerCatalogEntryId; }
            set
            {
                if (selectedDatenloggerCatalogEntryId != value)
                {
                    selectedDatenloggerCatalogEntryId = value;
                    RaisePropertyChanged("SelectedDatenloggerCatalogEntryId");
                }
            }
        }
        #endregion SelectedDatenloggerCatalogEntryId




        /// <summary>
        /// Collects messages about segment 2 and segment 1 and returns them joined by line breaks,
        /// or empty text when all checks pass.
        /// </summary>
        private string ValidateProbeNummer(object objectInstance, string memberName)
        {
            var errorMessages = new List<string>();
            if (string.IsNullOrEmpty(probeNummerSegment2))
            {
                errorMessages.Add("Eine Probenummer wird benötigt.");
            }
            else if (probeNummerSegment2.Trim().Length > 4)
            {
                errorMessages.Add("Die Probenummer darf maximal 4 Zeichen lang sein.");
            }
            // The existence check is skipped when the composed number equals the record's stored
            // Nummer, ignoring case, so re-saving an existing record does not flag its own number.
            // A duplicate returns only this message and drops the messages already collected.
            if ((numberValidationService != null) && !Probenummer.Equals(currentLmProbenahme.Nummer, StringComparison.CurrentCultureIgnoreCase) &&
                numberValidationService.ProbenummerExists(Probenummer))
            {
                return "Die Probenummer wurde bereits vergeben.";
            }
            if (string.IsNullOrEmpty(probeNummerSegment1))
            {
                errorMessages.Add("Eine Personalnummer wird benötigt. Eingabe unter Einstellungen - Personalangaben - Nummer/Kürzel");
            }
            else if (probeNummerSegment1.Trim().Length > 4)
            {
                errorMessages.Add("Die Personalnummer darf maximal 4 Zeichen lang sein. Eingabe unter Einstellungen - Personalangaben - Nummer/Kürzel");
            }

            // Each message is followed by a newline and the trailing one is trimmed. For example,
            // two messages A and B give "A", a newline, then "B". No messages give "".
            return errorMessages.Aggregate("", (current, msg) => current + msg + Environment.NewLine).TrimEnd('\r', '\n');
        }

        private string ValidateBezeichnung(object objectInstance, string memberName)
        {
            // Empty text means no error for this rule.
            return string.IsNullOrEmpty(Bezeichnung) ? "Eine Probenbezeichnung muss eingegeben werden." : "";
        }

        private string ValidateVerteilwegEmailFax(object objectInstance, string memberName)
        {
            // Text is required only when email or fax is chosen. The message names email when
            // IsVerteilwegEmail is set, and fax otherwise.
            return IsVerteilwegEmailFax && string.IsNullOrEmpty(VerteilwegEmailFax)
                ? (IsVerteilwegEmail ? "Eine E-Mail-Adresse muss angegeben werden." : "Eine Fax-Nummer muss angegeben werden.")
                : "";
        }
        #region IsBezugsQuelleHersteller

        bool isBezugsQuelleHersteller;

        /// <summary>
        /// Turning it on blanks the source fields through delBezugsquelle. Turning it off clears
        /// the Hersteller selection, since a Hersteller entry only applies to this source kind.
        /// </summary>
        public bool IsBezugsQuelleHersteller
        {
            get { return isBezugsQuelleHersteller; }
            set
            {
                if (isBezugsQuelleHersteller != value)
                {
                    isBezugsQuelleHersteller = value;
                    RaisePropertyChanged("IsBezugsQuelleHersteller");

                    if (!value)
                    {
                        HerstellerCatMapper.SelectedEntry = null;
                    }
                    else
                    {
                        // delBezugsquelle sees this flag already set to true, so it also clears
                        // the Hersteller selection.
                        delBezugsquelle();
                    }
                }
            }
        }

        #endregion IsBezugsQuelleHersteller
        #region IsBezugsQuelleLieferant

        bool isBezugsQuelleLieferant;

        /// <summary>
        /// Like the other IsBezugsQuelle* flags, turning it on blanks the typed source address.
        /// Turning it off changes nothing else.
        /// </summary>
        public bool IsBezugsQuelleLieferant
        {
            get { return isBezugsQuelleLieferant; }
            set
            {
                if (isBezugsQuelleLieferant != value)
                {
                    isBezugsQuelleLieferant = value;
                    RaisePropertyChanged("IsBezugsQuelleLieferant");
                    if (value)
                    {
                        delBezugsquelle();
                    }
                }
            }
        }
        #endregion IsBezugsQuelleLieferant

        #region IsBezugsQuelleImporteur

        bool isBezugsQuelleImporteur;

        public bool IsBezugsQuelleImporteur
        {
            get { return isBezugsQuelleImporteur; }
            set
            {
                if (isBezugsQuelleImporteur != value)
                {
                    isBezugsQuelleImporteur = value;
                    RaisePropertyChanged("IsBezugsQuelleImporteur");
                    if (value)
                    {
                        delBezugsquelle();
                    }
                }
            }
        }

        #endregion IsBezugsQuelleImporteur

        #region IsBezugsQuelleSelbstHergestellt

        bool isBezugsQuelleSelbstHergestellt;

        /// <summary>
        /// When set, BindToModel adds a source built from the record's Betrieb address. The typed
        /// fields are blanked when it is turned on.
        /// </summary>
        public bool IsBezugsQuelleSelbstHergestellt
        {
            get { return isBezugsQuelleSelbstHergestellt; }
            set
            {
                if (isBezugsQuelleSelbstHergestellt != value)
                {
                    isBezugsQuelleSelbstHergestellt = value;
                    RaisePropertyChanged("IsBezugsQuelleSelbstHergestellt");
                    if (value)
                    {
                        delBezugsquelle();
                    }
                }
            }
        }

        #endregion IsBezugsQuelleSelbstHergestellt

        #region IsBezugsQuelleSieheEAN

        bool isBezugsQuelleSieheEAN;

        public bool IsBezugsQuelleSieheEAN
        {
            get { return isBezugsQuelleSieheEAN; }
            set
            {
                if (isBezugsQuelleSieheEAN != value)
                {
                    isBezugsQuelleSieheEAN = value;
                    RaisePropertyChanged("IsBezugsQuelleSieheEAN");
                    if (value)
                    {
                        delBezugsquelle();
                    }
                }
            }
        }

        #endregion IsBezugsQuelleSieheEAN
        #region IsBezugsQuelleInverkehrbringer

        bool isBezugsQuelleInverkehrbringer;

        /// <summary>
        /// Not part of BezugsQuellenArt. It is saved as IsInverkehrbringer on each source, and
        /// turning it on also blanks the typed address.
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
                    if (value)
                    {
                        delBezugsquelle();
                    }
                }
            }
        }

        #endregion IsBezugsQuelleInverkehrbringer

        #region BezugsQuellenArt

        /// <summary>
        /// The getter checks Hersteller, Lieferant, Importeur, sieheEANcode and selbst in that
        /// order and returns the first set flag's entry, or null when none is set.
        /// </summary>
        public BezugsquellenArtenCatalogEntry BezugsQuellenArt
        {
            get
            {
                if (IsBezugsQuelleHersteller)
                {
                    return catalogEntryRepository.FindByCode<BezugsquellenArtenCatalogEntry>("Hersteller");
                }
                if (IsBezugsQuelleLieferant)
                {
                    return catalogEntryRepository.FindByCode<BezugsquellenArtenCatalogEntry>("Lieferant");
                }
                if (IsBezugsQuelleImporteur)
                {
                    return catalogEntryRepository.FindByCode<BezugsquellenArtenCatalogEntry>("Importeur");
                }
                if (IsBezugsQuelleSieheEAN)
                {
                    return catalogEntryRepository.FindByCode<BezugsquellenArtenCatalogEntry>("sieheEANcode");
                }
                if (IsBezugsQuelleSelbstHergestellt)
                {
                    return catalogEntryRepository.FindByCode<BezugsquellenArtenCatalogEntry>("selbst");
                }

                return null;
            }
            set
            {
                // Each flag is set from the code. The one that becomes true runs delBezugsquelle,
                // and Hersteller becoming false clears its selection. Null, or an unknown code,
                // clears all five flags.
                if (value != null)
                {
                    IsBezugsQuelleHersteller = (value.Code == "Hersteller");
                    IsBezugsQuelleLieferant = (value.Code == "Lieferant");
                    IsBezugsQuelleImporteur = (value.Code == "Importeur");
                    IsBezugsQuelleSieheEAN = (value.Code == "sieheEANcode");
                    IsBezugsQuelleSelbstHergestellt = (value.Code == "selbst");
                }
                else
                {
                    IsBezugsQuelleHersteller = false;
                    IsBezugsQuelleLieferant = false;
                    IsBezugsQuelleImporteur = false;
                    IsBezugsQuelleSieheEAN = false;
                    IsBezugsQuelleSelbstHergestellt = false;
                }
            }
        }

        #endregion BezugsQuellenArt

        #region BezugsquelleBezeichnung

        string bezugsquelleBezeichnung;

        /// <summary>
        /// Not exported. The Hersteller callback, BindToViewModel and delBezugsquelle write it, and
        /// BindToModel reads it.
        /// </summary>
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

        #endregion BezugsquelleBezeichnung

        #region BezugsquelleZusatzbezeichnung

        string bezugsquelleZusatzbezeichnung;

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

        #endregion BezugsquelleZusatzbezeichnung

        #region BezugsquelleStrasse

        string bezugsquelleStrasse;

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

        #endregion BezugsquelleStrasse

        #region BezugsquelleHausnummer

        string bezugsquelleHausnummer;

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

        #endregion BezugsquelleHausnummer

        #region BezugsQuellePLZ

        string bezugsQuellePLZ;

        /// <summary>
        /// Filled by typing, by PlzCatMapper's callback or by the Hersteller callback when no PLZ
        /// entry matches.
        /// </summary>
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

        #endregion BezugsQuellePLZ

        #region BezugsQuelleOrt

        string bezugsQuelleOrt;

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

        #endregion BezugsQuelleOrt


        /// <summary>
        /// Blanks the typed source address. The PLZ selection is cleared before the PLZ and Ort
        /// texts, so a callback from that mapper cannot leave values behind. The Hersteller
        /// selection is cleared only while IsBezugsQuelleHersteller is set.
        /// </summary>
        private void delBezugsquelle()
        {
            BezugsquelleBezeichnung = "";
            BezugsquelleZusatzbezeichnung = "";
            BezugsquelleStrasse = "";
            BezugsquelleHausnummer = "";
            PlzCatMapper.SelectedEntry = null;
            BezugsQuellePLZ = "";
            BezugsQuelleOrt = "";

            if (IsBezugsQuelleHersteller)
            {
                HerstellerCatMapper.SelectedEntry = null;
            }

        }


        /// <summary>
        /// Shows the catalog picker only when the Datenlogger catalog has entries. A null or empty
        /// catalog hides it.
        /// </summary>
        public Visibility DatenLoggerCatalogInputVisiblity
        {
            get
            {
                if (DatenloggerCatMapper.Catalog == null || DatenloggerCatMapper.Catalog.Count <= 0)
                {
                    return Visibility.Hidden;
                }

                return Visibility.Visible;
            }

        }

        /// <summary>
        /// The complement of DatenLoggerCatalogInputVisiblity, so exactly one of the two inputs is
        /// visible. Neither property raises change notifications of its own.
        /// </summary>
        public Visibility DatenLoggerTextInputVisiblity
        {
            get
            {
                if (DatenloggerCatMapper.Catalog != null && DatenloggerCatMapper.Catalog.Count > 0)
                {
                    return Visibility.Hidden;
                }

                return Visibility.Visible;
            }
        }
    }
}
