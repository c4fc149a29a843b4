/*
 * Drives the editing form for an FmProbenahme record. Catalog mappers supply the selectable
 * entries and their validation, plain properties hold the form state, and two mapping methods move
 * data between form and model: BindToViewModel loads a record, and BindToModel writes it back.
 * InitialValues and PrepareCopyValues prepare a new or copied record, and each of them requests a
 * four-part sample number whose last segment comes from the number provider. Choosing an
 * Inverkehrbringer type loads a matching address catalog. Picking an address or a manufacturer
 * copies its fields into editable text, unless a keep…Manuell flag says that stored values must
 * survive that one selection.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Linq.Expressions;
using System.Waf.Applications;
using MobileClientXT.Domain;
using MobileClientXT.Domain.Catalogs;
using MobileClientXT.ExtensionInterface.Shared;
using MobileClientXT.Foundation;
using MobileClientXT.Persistence.Repositories;
using MobileClientXT.Persistence.Services;
using System.Windows;
using System.Collections;
using MobileClientXT.Foundation.PropterySerialization;
using NLog;

namespace MobileClientXT.Extensions.zalnoRia
{
    /// <summary>
    /// Builds on DocumentFormBase&lt;FmProbenahme&gt; and uses its inherited DomainModel,
    /// catalogEntryRepository, CurrentAccount, DataErrorSupport, SetField and mapper registration.
    /// Every mapper must exist before any property setter that touches one can run, because setters
    /// such as IsEinzelFutterMittel and SelectedInverkehrbringerArtenCatalogEntry dereference the
    /// mappers directly.
    /// </summary>
    public class DocumentFmProbenahmeBBViewModel : DocumentFormBase<FmProbenahme>
    {
        /// <summary>
        /// Joins segments 1 to 4 with slashes, both for ProbeNummer and for the prefix in
        /// NeueNummer. For segments "A", "B", "C" and "007" it yields "A/B/C/007".
        /// </summary>
        private const string BB_PROBENUMMER_FORMAT = "{0}/{1}/{2}/{3}";
        /// <summary>
        /// numberProvider proposes and records the running last segment. numberValidationService is
        /// asked about duplicates in ValidateProbeNummer; when it is null, the duplicate check is
        /// skipped and the length checks still run.
        /// </summary>
        private IFmNumberProvider numberProvider;
        private IFmNumberValidationService numberValidationService;
        private readonly IConfigurationService confService;
        /// <summary>
        /// When true, the next non-null manufacturer selection is accepted without overwriting the
        /// Hersteller text fields. The selection lambda resets it to false only when it receives a
        /// non-null entry. BindToViewModel sets it just before restoring a saved manufacturer so
        /// that the stored address is kept.
        /// </summary>
        private bool keepHerstellerDataManuell;
        /// <summary>
        /// Same role for the Inverkehrbringer address. The SelectedCatalogEntryWithAddress setter
        /// honours it and clears it after any non-null assignment. BindToViewModel sets it for
        /// every saved source type except Betrieb.
        /// </summary>
        private bool keepInverkehrbringerDataManuell;

        public DocumentFmProbenahmeBBViewModel(IDocumentFormBaseView view, ICatalogEntryRepository catalogEntryRepository, IFmNumberValidationService numberValidationService, IFmNumberProvider numberProvider, IConfigurationService confService)
            : base(view, catalogEntryRepository)
        {
            this.confService = confService;

            // Each rule is attached to the property name given. ValidateProbeNummer is registered
            // under ProbeNummerSegment4 but also checks segments 1 and 3, so problems with those
            // segments are reported under segment 4's name.
            DataErrorSupport.AddValidationRule("ProbeNummerSegment4", this.ValidateProbeNummer)
                            .AddValidationRule("Bezeichnung", this.ValidateBezeichnung)
                            .AddValidationRule("PartieId", this.ValidatePartieId)
                            .AddValidationRule("SelectedInverkehrbringerArtenCatalogEntry", this.ValidateInverkehrbringerArten)
                            .AddValidationRule("BetriebsArt", this.ValidateBetriebsArt)
                            .AddValidationRule("BezugsquelleBezeichnung", this.ValidateBezugsquelleBezeichnung);

            // All three start true, matching a form with no Inverkehrbringer type, manufacturer or
            // Betriebsart chosen yet.
            isInverkehrbringerArtenCatalogEntryEmpty = true;
            isHerstellerCatalogEntryEmpty = true;
            isBetriebsArtAcEmpty = true;

            this.numberValidationService = numberValidationService;
            this.numberProvider = numberProvider;

            // Clears the Inverkehrbringer address. Setting SelectedCatalogEntryWithAddress to null
            // copies nothing, because that setter only copies non-null entries. Every Bezugsquelle
            // text field and the postcode selection are therefore reset here by hand, and
            // IsHerstellerCatalogEntryEmpty goes back to true.
            this.InverkehrbringerDelete = new DelegateCommand(() =>
                                                              {
                                                                  this.SelectedCatalogEntryWithAddress = null;
                                                                  this.IsHerstellerCatalogEntryEmpty = true;
                                                                  this.BezugsquelleBezeichnung = "";
                                                                  this.BezugsquelleZusatzbezeichnung = "";
                                                                  this.BezugsquelleStrasse = "";
                                                                  this.BezugsquelleHausnummer = "";
                                                                  // The PlzCatMapper1 lambda ignores a null entry, so
                                                                  // clearing the selection alone would leave
                                                                  // BezugsQuellePLZ and BezugsQuelleOrt filled. The
                                                                  // next two lines empty them explicitly.
                                                                  this.PlzCatMapper1.SelectedEntry = null;
                                                                  this.BezugsQuellePLZ = "";
                                                                  this.BezugsQuelleOrt = "";
                                                              });
            // Same pattern for the manufacturer block. The selection and its autocomplete-text
            // flag are reset, and each Hersteller field and PlzCatMapper2 are cleared by hand,
            // since neither selection lambda reacts to null.
            this.HerstellerDelete = new DelegateCommand(() =>
                                                        {
                                                            this.HerstellerCatMapper.SelectedEntry = null;
                                                            this.HerstellerCatMapper.IsAcTextEmpty = true;
                                                            this.HerstellerBezeichnung = "";
                                                            this.HerstellerZusatzbezeichnung = "";
                                                            this.HerstellerStrasse = "";
                                                            this.HerstellerHausnummer = "";
                                                            this.PlzCatMapper2.SelectedEntry = null;
                                                            this.HerstellerPLZ = "";
                                                            this.HerstellerOrt = "";
                                                        });

            // The type list offered for the Inverkehrbringer leaves out the entry whose ExternalId
            // equals InverkehrbringerArten.SelbstAnlieferung. The list is read once here and is
            // not refreshed later.
            this.InverkehrbringerArtenCatalog = catalogEntryRepository.ListAll<InverkehrbringerArtenCatalogEntry>().Where(ent => ent.ExternalId != (long)InverkehrbringerArten.SelbstAnlieferung).ToList();

            // In the calls below, the arguments after the repository are, in order: a property
            // expression, an entry filter, a lambda taking the chosen entry, and a lambda
            // returning a message in which "" means no error. LandCatMapper passes only the
            // property and relies on its default message text.
            this.LandCatMapper = new VmCatalogMapper<LaenderCatalogEntry, FmProbenahme>(catalogEntryRepository,
                                                                                 probenahme => probenahme.HerkunftsStaat)
                {
                    SelectFromList = true,
                    DefaultValidationMessageText = "Ein Land muss ausgewählt werden."
                };

            this.StrukturCatMapper = new VmCatalogMapper<FuttermittelFormenCatalogEntry, FmProbenahme>(catalogEntryRepository,
                                                                                                       probenahme => probenahme.FuttermittelForm)
            {
                ForceSelectionInListMode = true,
                DefaultValidationMessageText = "Eine Struktur muss ausgewählt werden"
            };

            // This mapper has no filter and no entry lambda. Its message lambda returns text only
            // when no entry is chosen, so an empty Probenart is an error and any chosen one is
            // valid.
            this.ProbenArtCatMapper = new VmCatalogMapper<ProbenartenCatalogEntry, FmProbenahme>(catalogEntryRepository,
                                                                                                      probenahme => probenahme.Probenart,
                                                                                                      null,
                                                                                                      null,
				ent => ent == null ? "Eine Probenart muss ausgewählt werden." : "")
                {
                    SelectFromList = true
                };

            // Lists only entries marked Auswahl. When a non-null entry arrives, the lambda forces
            // the Tierart mapper to re-validate, because the Tierart rule depends on the current
            // Futtermittelart code. TierArtCatMapper is created later in this constructor, but the
            // lambda only reads it when it runs.
            this.FuttermittelArtCatMapper = new VmCatalogMapper<FuttermittelartCatalogEntry, FmProbenahme>(catalogEntryRepository,
                                                                                                           probenahme =>
                                                                                                           probenahme.FuttermittelArt,
                                                                                                           catEntry => catEntry.Auswahl,
                                                                                                           entry => { if (entry != null)
                                                                                                                      {
                                                                                                                          this.TierArtCatMapper.ForceValidation();
                                                                                                                      } }
				)
                {
                    ForceSelectionInListMode = true,
                    DefaultValidationMessageText = "Eine Futtermittelart muss ausgewählt werden."
                };

            // Shares the FuttermittelArt property with the mapper above but lists only Auswahl
            // entries whose Code starts with "01". IsEinzelFutterMittel registers exactly one of
            // these two mappers at a time, and this constructor registers neither.
            this.EinzelfutterCatMapper = new VmCatalogMapper<FuttermittelartCatalogEntry, FmProbenahme>(catalogEntryRepository,
                                                                                                        probenahme =>
                                                                                                            probenahme.FuttermittelArt,
                                                                                                        catEntry => catEntry.Code != null && catEntry.Code.StartsWith("01") && catEntry.Auswahl)
                {
                    ForceSelectionInListMode = true,
                    DefaultValidationMessageText = "Eine Futtermittelart muss ausgewählt werden."
                };

            // EPCatMapper and VerschlussCatMapper force a selection from the list and carry only a
            // default message, with no filter or lambdas.
            this.EPCatMapper = new VmCatalogMapper<EntnahmeplatzCatalogEntry, FmProbenahme>(catalogEntryRepository,
                                                                                probenahme => probenahme.Entnahmeplatz)
                {
                    ForceSelectionInListMode = true,
                    DefaultValidationMessageText = "Ein Entnahmeplatz muss ausgewählt werden."
                };

            this.VerschlussCatMapper = new VmCatalogMapper<VerschlussArtenCatalogEntry, FmProbenahme>(catalogEntryRepository,
                                                                                                      probenahme =>
                                                                                                      probenahme.VerschlussArt)
                {
                    ForceSelectionInListMode = true,
                    DefaultValidationMessageText = "Eine Verschlussart muss ausgewählt werden."
                };

            // KennzCatMapper and LieferArtCatMapper bind their model property with no filter,
            // lambda or default message.
            this.KennzCatMapper = new VmCatalogMapper<KennzeichnungCatalogEntry, FmProbenahme>(catalogEntryRepository,
                                                                                               probenahme =>
                                                                                               probenahme.Kennzeichnung);

            this.LieferArtCatMapper = new VmCatalogMapper<LiefernachweisArtCatalogEntry, FmProbenahme>(catalogEntryRepository,
                                                                                                       probenahme =>
                                                                                                       probenahme.LiefernachweisArt);

            // Has no property expression, so the selected Tierart travels through
            // TierArtEinmischQuoten in BindToViewModel and BindToModel. The message applies only
            // while no Tierart is selected. It then fires in two cases: when there is autocomplete
            // text and either Einzelfuttermittel is on or a Futtermittelart is chosen, or when
            // Einzelfuttermittel is off and the chosen Futtermittelart code equals or starts with
            // 0201, 020201, 02020601, 03 or 04.
            this.TierArtCatMapper = new VmCatalogMapper<TierartenCatalogEntry, FmProbenahme>(catalogEntryRepository,
                                                                                null,
                                                                                catEntry => catEntry.Auswahl,
                                                                                null,
						ent => (ent == null) &&
                               ((IsEinzelFutterMittel ||
                                 FuttermittelArtCatMapper.SelectedEntry != null) &&
                                !TierArtCatMapper.IsAcTextEmpty ||
                                (!IsEinzelFutterMittel &&
                                 (FuttermittelArtCatMapper.SelectedEntry != null) &&
                                 (string.Equals(FuttermittelArtCatMapper.SelectedEntry.Code, "0201") ||
                                  string.Equals(FuttermittelArtCatMapper.SelectedEntry.Code, "020201") ||
                                  string.Equals(FuttermittelArtCatMapper.SelectedEntry.Code, "02020601") ||
                                  string.Equals(FuttermittelArtCatMapper.SelectedEntry.Code, "03") ||
                                  string.Equals(FuttermittelArtCatMapper.SelectedEntry.Code, "04") ||
                                  FuttermittelArtCatMapper.SelectedEntry.Code.StartsWith("0201") ||
                                  FuttermittelArtCatMapper.SelectedEntry.Code.StartsWith("020201") ||
                                  FuttermittelArtCatMapper.SelectedEntry.Code.StartsWith("02020601") ||
                                  FuttermittelArtCatMapper.SelectedEntry.Code.StartsWith("03") ||
                                  FuttermittelArtCatMapper.SelectedEntry.Code.StartsWith("04"))))
                               ? "Eine Tierart muss ausgewählt werden."
                               : "")
                {
                    // Worked case: Einzelfuttermittel off, Futtermittelart code "0412", no Tierart
                    // and empty text gives the message through the "04" prefix. Code "0501" under
                    // the same conditions returns "", because neither branch matches.
                    SelectFromList = true
                };

            // The Gebinde choice is required, through its default message, and can only be taken
            // from the list.
            this.GebindeCatMapper = new VmCatalogMapper<GebindeCatalogEntry, FmProbenahme>(catalogEntryRepository,
                                                                                           probenahme =>
                                                                                           probenahme.ProbenMengeGebinde)
                {
                    SelectFromList = true,
                    DefaultValidationMessageText = "Ein Gebinde muss ausgewählt werden."
                };

            // Unlike the model-bound mappers, EinheitCatMapper1 and EinheitCatMapper2 bind to this
            // view model's Einheit1 and Einheit2, and their lambdas write the chosen entry back
            // there. BindToModel stores Einheit1 for closed packages and Einheit2 for loose
            // samples as ProbenMengeEinheit. All three Einheit mappers offer only the five
            // ExternalId values listed.
            this.EinheitCatMapper1 = new VmCatalogMapper<EinheitenCatalogEntry, DocumentFmProbenahmeBBViewModel>(catalogEntryRepository,
                                                                                                                 vm => vm.Einheit1,
                                                                                                                 ent =>
                                                                                                                 ent.ExternalId == 540001 ||
                                                                                                                 ent.ExternalId == 541001 ||
                                                                                                                 ent.ExternalId == 1072001 ||
                                                                                                                 ent.ExternalId == 548001 ||
                                                                                                                 ent.ExternalId == 546001,
                                                                                                                 entry =>
                                                                                                                 { Einheit1 = entry; })
                {
                    SelectFromList = true,
                    DefaultValidationMessageText = "Eine Maßeinheit muss ausgewählt werden."
                };

            this.EinheitCatMapper2 = new VmCatalogMapper<EinheitenCatalogEntry, DocumentFmProbenahmeBBViewModel>(catalogEntryRepository,
                                                                                                                 vm => vm.Einheit2,
                                                                                                                 
                                                                                                                 ent =>
                                                                                                                 ent.ExternalId == 540001 ||
                                                                                                                 ent.ExternalId == 541001 ||
                                                                                                                 ent.ExternalId == 1072001 ||
                                                                                                                 ent.ExternalId == 548001 ||
                                                                                                                 ent.ExternalId == 546001,
                                                                                                                 entry =>
                                                                                                                 { Einheit2 = entry; })
                {
                    SelectFromList = true,
                    DefaultValidationMessageText = "Eine Maßeinheit muss ausgewählt werden."
                };

            // Manufacturer pick. With a non-null entry and keepHerstellerDataManuell false, the
            // lambda copies name, extra name, street and house number. It then sets the postcode
            // mapper through SafeSetValue to the catalog postcode whose Code equals entry.Plz and
            // whose Name starts with entry.Ort, ignoring case.
            this.HerstellerCatMapper = new VmCatalogMapper<HerstellerCatalogEntry, DocumentFmProbenahmeBBViewModel>(catalogEntryRepository,
                                                                                                                    null,
                                                                                                                    null,
                                                                                                                    entry =>
                                                                                                                    {
                                                                                                                        if (entry != null)
                                                                                                                        {
                                                                                                                            if (!keepHerstellerDataManuell)
                                                                                                                            {
                                                                                                                                this.HerstellerBezeichnung = entry.Name;
                                                                                                                                this.HerstellerZusatzbezeichnung = entry.Zusatzbezeichnung;
                                                                                                                                this.HerstellerStrasse = entry.Strasse;
                                                                                                                                this.HerstellerHausnummer = entry.Hausnummer;

                                                                                                                                PlzCatMapper2.SafeSetValue(cat =>
                                                                                                                                    {
                                                                                                                                        var plz = cat.FirstOrDefault(p =>
                                                                                                                                                                     string.Equals(p.Code, entry.Plz) &&
                                                                                                                                                                     p.Name != null &&
                                                                                                                                                                     entry.Ort != null &&
                                                                                                                                                                     p.Name.StartsWith(entry.Ort, StringComparison.CurrentCultureIgnoreCase));
                                                                                                                                        // Fallback when no catalog postcode matches,
                                                                                                                                        // including when Ort is null. The manufacturer's raw
                                                                                                                                        // Plz and Ort go straight into the text fields.
                                                                                                                                        // Example: for Plz "12345" and Ort "Neu", a catalog
                                                                                                                                        // entry with Code "12345" and Name "Neustadt"
                                                                                                                                        // matches, but one named "Altstadt" does not.
                                                                                                                                        if (plz == null)
                                                                                                                                        {
                                                                                                                                            this.HerstellerPLZ = entry.Plz;
                                                                                                                                            this.HerstellerOrt = entry.Ort;
                                                                                                                                        }
                                                                                                                                        return plz;
                                                                                                                                    });
                                                                                                                            }
                                                                                                                            // Cleared after every non-null entry, whether or not
                                                                                                                            // its data was copied. Only the first such selection
                                                                                                                            // after the flag is set keeps the stored
                                                                                                                            // manufacturer address.
                                                                                                                            keepHerstellerDataManuell = false;
                                                                                                                        }
                                                                                                                    })
                {
                    SelectFromList = true,
                    DefaultValidationMessageText = "Ein Hersteller muss ausgewählt werden."
                };

            // A chosen postcode copies its Code and Name into the Bezugsquelle PLZ and Ort fields;
            // a null selection leaves them as they are. The message lambda always returns "", so
            // this mapper never reports an error.
            this.PlzCatMapper1 = new VmCatalogMapper<PostleitzahlenCatalogEntry, DocumentFmProbenahmeBBViewModel>(catalogEntryRepository,
                                                                                                                  null,
                                                                                                                  null,
                                                                                                                  entry =>
                                                                                                                  {
                                                                                                                      if (entry != null)
                                                                                                                      {
                                                                                                                          this.BezugsQuellePLZ = entry.Code;
                                                                                                                          this.BezugsQuelleOrt = entry.Name;
                                                                                                                      }
                                                                                                                  },
				entry => "")
                {
                    SelectFromList = true
                };

            // Same behaviour as PlzCatMapper1, feeding HerstellerPLZ and HerstellerOrt instead.
            this.PlzCatMapper2 = new VmCatalogMapper<PostleitzahlenCatalogEntry, DocumentFmProbenahmeBBViewModel>(catalogEntryRepository,
                                                                                                                  null,
                                                                                                                  null,
                                                                                                                  entry =>
                                                                                                                  {
                                                                                                                      if (entry != null)
                                                                                                                      {
                                                                                                                          this.HerstellerPLZ = entry.Code;
                                                                                                                          this.HerstellerOrt = entry.Name;
                                                                                                                      }
                                                                                                                  },
				entry => "")
                {
                    SelectFromList = true
                };

            // Bound to GelieferteMengeEinheit on the model and limited to the same five units as
            // the other Einheit mappers.
            this.EinheitCatMapper3 = new VmCatalogMapper<EinheitenCatalogEntry, FmProbenahme>(catalogEntryRepository,
                                                                                                                 probenahme =>
                                                                                                                     probenahme.GelieferteMengeEinheit, ent =>
                                                                                                                 ent.ExternalId == 540001 ||
                                                                                                                 ent.ExternalId == 541001 ||
                                                                                                                 ent.ExternalId == 1072001 ||
                                                                                                                 ent.ExternalId == 548001 ||
                                                                                                                 ent.ExternalId == 546001)
            {
                SelectFromList = true,
                DefaultValidationMessageText = "Eine Maßeinheit muss ausgewählt werden."
            };

            // FuttermittelArtCatMapper and EinzelfutterCatMapper are not in this list because
            // IsEinzelFutterMittel registers whichever one is active. InitialValues and
            // BindToViewModel both set that flag, so one of them is registered once either has
            // run.
            this.RegisterCatalogMapper(LandCatMapper);
            this.RegisterCatalogMapper(TierArtCatMapper);
            this.RegisterCatalogMapper(GebindeCatMapper);
            this.RegisterCatalogMapper(EinheitCatMapper1);
            this.RegisterCatalogMapper(EinheitCatMapper2);
            this.RegisterCatalogMapper(StrukturCatMapper);
            this.RegisterCatalogMapper(ProbenArtCatMapper);
            this.RegisterCatalogMapper(EPCatMapper);
            this.RegisterCatalogMapper(VerschlussCatMapper);
            this.RegisterCatalogMapper(KennzCatMapper);
            this.RegisterCatalogMapper(LieferArtCatMapper);
            this.RegisterCatalogMapper(HerstellerCatMapper);
            this.RegisterCatalogMapper(PlzCatMapper1);
            this.RegisterCatalogMapper(PlzCatMapper2);
            this.RegisterCatalogMapper(EinheitCatMapper3);
        }

        public VmCatalogMapper<LaenderCatalogEntry, FmProbenahme> LandCatMapper { get; private set; }
        public VmCatalogMapper<TierartenCatalogEntry, FmProbenahme> TierArtCatMapper { get; private set; }
        public VmCatalogMapper<GebindeCatalogEntry, FmProbenahme> GebindeCatMapper { get; private set; }
        public VmCatalogMapper<EinheitenCatalogEntry, DocumentFmProbenahmeBBViewModel> EinheitCatMapper1 { get; private set; }
        public VmCatalogMapper<EinheitenCatalogEntry, DocumentFmProbenahmeBBViewModel> EinheitCatMapper2 { get; private set; }
        public VmCatalogMapper<FuttermittelFormenCatalogEntry, FmProbenahme> StrukturCatMapper { get; private set; }
        public VmCatalogMapper<ProbenartenCatalogEntry, FmProbenahme> ProbenArtCatMapper { get; private set; }
        public VmCatalogMapper<FuttermittelartCatalogEntry, FmProbenahme> FuttermittelArtCatMapper { get; private set; }
        public VmCatalogMapper<FuttermittelartCatalogEntry, FmProbenahme> EinzelfutterCatMapper { get; private set; }
        public VmCatalogMapper<EntnahmeplatzCatalogEntry, FmProbenahme> EPCatMapper { get; private set; }
        public VmCatalogMapper<VerschlussArtenCatalogEntry, FmProbenahme> VerschlussCatMapper { get; private set; }
        public VmCatalogMapper<KennzeichnungCatalogEntry, FmProbenahme> KennzCatMapper { get; private set; }
        public VmCatalogMapper<LiefernachweisArtCatalogEntry, FmProbenahme> LieferArtCatMapper { get; private set; }
        public VmCatalogMapper<HerstellerCatalogEntry, DocumentFmProbenahmeBBViewModel> HerstellerCatMapper { get; private set; }
        public VmCatalogMapper<PostleitzahlenCatalogEntry, DocumentFmProbenahmeBBViewModel> PlzCatMapper1 { get; private set; }
        public VmCatalogMapper<PostleitzahlenCatalogEntry, DocumentFmProbenahmeBBViewModel> PlzCatMapper2 { get; private set; }
        public VmCatalogMapper<EinheitenCatalogEntry, FmProbenahme> EinheitCatMapper3 { get; private set; }
        public DelegateCommand InverkehrbringerDelete { get; set; }
        public DelegateCommand HerstellerDelete { get; set; }

        #region Properties

        //Probenbezeichnung
        public string ProbeNummer
        {
            // Recomputed on each read from the current segments, so it has no backing field. Among
            // the segment setters, only ProbeNummerSegment4 raises "ProbeNummer"; changes to
            // segments 1 to 3 alone send no notification for it.
            get
            {
                return string.Format(BB_PROBENUMMER_FORMAT,
                    ProbeNummerSegment1,
                    ProbeNummerSegment2,
                    ProbeNummerSegment3,
                    probeNummerSegment4);
            }
        }

        private string probeNummerSegment4;
        [SerializeModelProperty(IsExportProperty = false)]
        public string ProbeNummerSegment4
        {
            get { return probeNummerSegment4; }
            set
            {
                // The change test compares the stored value with the raw input, and only then
                // normalizes. Null becomes "", the value passes through RemoveWhitespaces, and a
                // non-empty result is left-padded with zeros to three characters. "7" becomes
                // "007" and "42" becomes "042", but "1234" stays "1234" because PadLeft never
                // shortens; ValidateProbeNummer then rejects it.
                if (probeNummerSegment4 != value)
                {
                    string probeNummer = value != null ? value.RemoveWhitespaces() : "";
                    probeNummerSegment4 = probeNummer == "" ? probeNummer : probeNummer.PadLeft(3, '0');
                    RaisePropertyChanged("ProbeNummerSegment4");
                    RaisePropertyChanged("ProbeNummer");
                }
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public string ProbeNummerSegment2 { get; set; }
        /// <summary>
        /// Filled from the account's Behoerde.KreisKennung by AssignAccountDataToProbenummer.
        /// ValidateProbeNummer requires it to be present and at most three characters after
        /// trimming.
        /// </summary>
        private string probeNummerSegment1;
        [SerializeModelProperty(IsExportProperty = false)]
        public string ProbeNummerSegment1
        {
            get { return probeNummerSegment1; }
            set
            {
                SetField(ref probeNummerSegment1, value, () => ProbeNummerSegment1);
            }
        }

        /// <summary>
        /// Filled from the account's Personal.Nummer. ValidateProbeNummer allows at most two
        /// characters after trimming.
        /// </summary>
        private string probeNummerSegment3;
        [SerializeModelProperty(IsExportProperty = false)]
        public string ProbeNummerSegment3
        {
            get { return probeNummerSegment3; }
            set
            {
                SetField(ref probeNummerSegment3, value, () => ProbeNummerSegment3);
            }
        }

        private IEnumerable<BetriebsPersonal> vorhBetriebspersonal;
        /// <summary>
        /// Taken from the Betrieb's BetriebsPersonalList in BindToViewModel and
        /// HandleBetriebModified. The selected staff member is looked up in this list, either by Id
        /// or by the IsVerantwortlicher flag.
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

        private BetriebsPersonal selectedBetriebspersonalEntry;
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

        /// <summary>
        /// Name used when no staff entry is selected. BindToModel stores it as
        /// VerantwortlicherNachname only when Verantwortlicher ends up null. When an entry is
        /// selected during loading, this field mirrors that entry's KompletterName, or "" if the
        /// lookup fails.
        /// </summary>
        private string manuellerVerantwortlicher;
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

        public List<InverkehrbringerArtenCatalogEntry> InverkehrbringerArtenCatalog { get; set; }

        /// <summary>
        /// Set to true by the constructor and by InverkehrbringerDelete. On change, the setter
        /// raises "SelectedHerstellerCatalogEntry" as well as its own name.
        /// </summary>
        bool isHerstellerCatalogEntryEmpty;
        public bool IsHerstellerCatalogEntryEmpty
        {
            get { return isHerstellerCatalogEntryEmpty; }
            set
            {
                if (isHerstellerCatalogEntryEmpty != value)
                {
                    isHerstellerCatalogEntryEmpty = value;
                    RaisePropertyChanged("SelectedHerstellerCatalogEntry");
                    RaisePropertyChanged("IsHerstellerCatalogEntryEmpty");
                }
            }
        }

        /// <summary>
        /// Only the constructor assigns this flag. The SelectedInverkehrbringerArtenCatalogEntry
        /// setter raises its name on every change without altering the value.
        /// </summary>
        private bool isInverkehrbringerArtenCatalogEntryEmpty;
        public bool IsInverkehrbringerArtenCatalogEntryEmpty
        {
            get { return isInverkehrbringerArtenCatalogEntryEmpty; }
            set
            {
                if (isInverkehrbringerArtenCatalogEntryEmpty != value)
                {
                    isInverkehrbringerArtenCatalogEntryEmpty = value;
                    RaisePropertyChanged("IsInverkehrbringerArtenCatalogEntryEmpty");
                }
            }
        }

        private InverkehrbringerArtenCatalogEntry selectedInverkehrbringerArtenCatalogEntry;
        /// <summary>
        /// Order matters here. The field is stored first; then the address catalog for the new type
        /// is loaded and the address selection reset; then notifications go out; and last the
        /// manufacturer area is adjusted. A null value leaves the catalog and the manufacturer data
        /// unchanged, because both helpers skip null. BindToViewModel relies on this setter having
        /// filled CombinedAddressCatalog before it searches that catalog for the saved address.
        /// </summary>
        public InverkehrbringerArtenCatalogEntry SelectedInverkehrbringerArtenCatalogEntry
        {
            get { return selectedInverkehrbringerArtenCatalogEntry; }
            set
            {
                if (selectedInverkehrbringerArtenCatalogEntry != value)
                {
                    selectedInverkehrbringerArtenCatalogEntry = value;
                    SetMatchingAddressCatalogByInverkehrbringer(value);
                    RaisePropertyChanged("SelectedInverkehrbringerArtenCatalogEntry");
                    RaisePropertyChanged("IsInverkehrbringerArtenCatalogEntryEmpty");
                    SetHerstellerBereichEnabledFalse(value);
                }
            }
        }

        /// <summary>
        /// Codes "Haendler", "Betrieb" and "Transporteur" turn IsInverkehrbringerNichtHersteller
        /// on. Code "Hersteller" turns it off and wipes the whole manufacturer block, including
        /// both address checkboxes and the postcode selection. Any other code, or null, leaves
        /// every value as it is.
        /// </summary>
        public void SetHerstellerBereichEnabledFalse(InverkehrbringerArtenCatalogEntry catalogEntry)
        {
            if (catalogEntry != null)
            {
                if (catalogEntry.Code == "Haendler" ||
                    catalogEntry.Code == "Betrieb" ||
                    catalogEntry.Code == "Transporteur")
                {
                    IsInverkehrbringerNichtHersteller = true;
                }
            }

            if (catalogEntry != null)
            {
                if (catalogEntry.Code == "Hersteller")
                {
                    IsInverkehrbringerNichtHersteller = false;
                    IsAnschriftHerstellerWieOben = false;
                    IsAnschriftHerstellerWieInverkehr = false;
                    HerstellerCatMapper.SelectedEntry = null;
                    HerstellerBezeichnung = "";
                    HerstellerZusatzbezeichnung = "";
                    HerstellerStrasse = "";
                    HerstellerHausnummer = "";
                    HerstellerPLZ = "";
                    HerstellerOrt = "";
                    PlzCatMapper2.SelectedEntry = null;
                }
        }
        }

        private bool isInverkehrbringerNichtHersteller;
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsInverkehrbringerNichtHersteller
        {
            get { return isInverkehrbringerNichtHersteller; }
            set
            {
                SetField(ref isInverkehrbringerNichtHersteller, value, () => IsInverkehrbringerNichtHersteller);
            }
        }

        IList<CatalogEntryWithAddress> combinedAddressCatalog;
        /// <summary>
        /// Switches on the type's ExternalId to load the Hersteller, Haendler or Transporteur
        /// catalog into CombinedAddressCatalog. It first clears SelectedCatalogEntryWithAddress so
        /// that no entry from the previous list stays selected. For an unlisted ExternalId the
        /// selection is still cleared but the previous catalog stays.
        /// </summary>
        private void SetMatchingAddressCatalogByInverkehrbringer(InverkehrbringerArtenCatalogEntry cat)
        {
            if (cat != null)
            {
                SelectedCatalogEntryWithAddress = null;

                switch (cat.ExternalId)
                {
                    case (long)InverkehrbringerArten.Hersteller:
                        CombinedAddressCatalog = new List<CatalogEntryWithAddress>(
                            catalogEntryRepository.ListAll<HerstellerCatalogEntry>().Select(e => e as CatalogEntryWithAddress));
                        break;
                    case (long)InverkehrbringerArten.Haendler:
                        CombinedAddressCatalog = new List<CatalogEntryWithAddress>(
                            catalogEntryRepository.ListAll<HaendlerCatalogEntry>().Select(e => e as CatalogEntryWithAddress));
                        break;
                    case (long)InverkehrbringerArten.Transporteur:
                        CombinedAddressCatalog = new List<CatalogEntryWithAddress>(
                            catalogEntryRepository.ListAll<TransporteurCatalogEntry>().Select(e => e as CatalogEntryWithAddress));
                        break;
                    case (long)InverkehrbringerArten.Betrieb:
                        // For Betrieb there is nothing to pick, so the list is emptied and an
                        // address entry is built from DomainModel.Betrieb. Assigning that entry
                        // runs the SelectedCatalogEntryWithAddress setter, which copies these
                        // fields into the Bezugsquelle fields unless
                        // keepInverkehrbringerDataManuell is set. The entry carries no Code or
                        // Email; for this type, CreateInverkehrBringerBezugsQuelle uses
                        // Betrieb.ExternalId in place of a code.
                        this.CombinedAddressCatalog = new List<CatalogEntryWithAddress>();
                        this.SelectedCatalogEntryWithAddress = new CatalogEntryWithAddress
                            {
                                Name = DomainModel.Betrieb.Bezeichnung,
                                Zusatzbezeichnung = DomainModel.Betrieb.Zusatzbezeichnung,
                                Strasse = DomainModel.Betrieb.Strasse,
                                Hausnummer = DomainModel.Betrieb.Hausnummer,
                                Plz = DomainModel.Betrieb.Plz,
                                Ort = DomainModel.Betrieb.Ort
                            };
                        break;
                    default: break;
                }
            }

        }

        public IList<CatalogEntryWithAddress> CombinedAddressCatalog
        {
            get { return combinedAddressCatalog; }
            set
            {
                if (combinedAddressCatalog != value)
                {
                    combinedAddressCatalog = value;
                    RaisePropertyChanged("CombinedAddressCatalog");
                }
            }
        }

        CatalogEntryWithAddress selectedCatalogEntryWithAddress;
        /// <summary>
        /// For a non-null value, unless keepInverkehrbringerDataManuell is set, the setter copies
        /// name, extra name, street and house number. It resolves the postcode the same way the
        /// manufacturer lambda does, writing raw Plz and Ort when no catalog postcode matches, and
        /// then clears the flag. A null value copies nothing and leaves the flag as it is.
        /// </summary>
        public CatalogEntryWithAddress SelectedCatalogEntryWithAddress
        {
            get { return selectedCatalogEntryWithAddress; }
            set
            {
                if (selectedCatalogEntryWithAddress != value)
                {
                    selectedCatalogEntryWithAddress = value;

                    if (selectedCatalogEntryWithAddress != null)
                    {
                        if (!keepInverkehrbringerDataManuell)
                        {
                            BezugsquelleBezeichnung = selectedCatalogEntryWithAddress.Name;
                            BezugsquelleZusatzbezeichnung = selectedCatalogEntryWithAddress.Zusatzbezeichnung;
                            BezugsquelleStrasse = selectedCatalogEntryWithAddress.Strasse;
                            BezugsquelleHausnummer = selectedCatalogEntryWithAddress.Hausnummer;

                            PlzCatMapper1.SafeSetValue(cat =>
                                {
                                    // The lambda reads the field, not the value passed to the
                                    // setter, so it returns no postcode if the field is null when
                                    // it runs.
                                    if (selectedCatalogEntryWithAddress == null)
                                    {
                                        return null;
                                    }

                                    var plz = cat.FirstOrDefault(p =>
                                                                 string.Equals(p.Code, selectedCatalogEntryWithAddress.Plz) &&
                                                                 p.Name != null &&
                                                                 selectedCatalogEntryWithAddress.Ort != null &&
                                                                 p.Name.StartsWith(selectedCatalogEntryWithAddress.Ort, StringComparison.CurrentCultureIgnoreCase));
                                    if (plz == null)
                                    {
                                        this.BezugsQuellePLZ = selectedCatalogEntryWithAddress.Plz;
                                        this.BezugsQuelleOrt = selectedCatalogEntryWithAddress.Ort;
                                    }
                                    return plz;
                                });
                        }

                        keepInverkehrbringerDataManuell = false;
                    }
                    RaisePropertyChanged("SelectedCatalogEntryWithAddress");
                }
            }
        }

        /// <summary>
        /// The two checkboxes decide where BindToModel takes the manufacturer address from. WieOben
        /// uses the Betrieb, WieInverkehr copies the Inverkehrbringer address, and with neither set
        /// the Hersteller text fields are used. Both setters raise IsHerstellerEditFieldVisible.
        /// </summary>
        bool isAnschriftHerstellerWieOben;
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsAnschriftHerstellerWieOben
        {
            get { return isAnschriftHerstellerWieOben; }
            set
            {
                if (isAnschriftHerstellerWieOben != value)
                {
                    isAnschriftHerstellerWieOben = value;
                    RaisePropertyChanged("IsAnschriftHerstellerWieOben");
                    RaisePropertyChanged("IsHerstellerEditFieldVisible");
                }
            }
        }

        bool isAnschriftHerstellerWieInverkehr;
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsAnschriftHerstellerWieInverkehr
        {
            get { return isAnschriftHerstellerWieInverkehr; }
            set
            {
                if (isAnschriftHerstellerWieInverkehr != value)
                {
                    isAnschriftHerstellerWieInverkehr = value;
                    RaisePropertyChanged("IsAnschriftHerstellerWieInverkehr");
                    RaisePropertyChanged("IsHerstellerEditFieldVisible");
                    // The BezugsquelleBezeichnung rule requires a name only while this flag is
                    // set, so that name is raised here as well.
                    RaisePropertyChanged("BezugsquelleBezeichnung");
                }
            }
        }

        /// <summary>
        /// True only while both checkboxes are clear. That is exactly the case in which BindToModel
        /// builds the manufacturer from the Hersteller text fields.
        /// </summary>
        public bool IsHerstellerEditFieldVisible
        {
            get { return !isAnschriftHerstellerWieOben && !isAnschriftHerstellerWieInverkehr; }
        }

        /// <summary>
        /// Unit for closed packages. It is held on the view model, set through EinheitCatMapper1
        /// and stored by BindToModel only when IsProbeVerschlossen.
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public EinheitenCatalogEntry Einheit1 { get; set; }
        /// <summary>
        /// Unit for loose samples, set through EinheitCatMapper2 and stored by BindToModel only
        /// when IsProbeLose.
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public EinheitenCatalogEntry Einheit2 { get; set; }

        //Bereich Probenmenge

        [SerializeModelProperty]
        public double ExtPropQuote { get; set; }

        /// <summary>
        /// BindToModel formats this as two-digit day and month plus a four-digit year, separated by
        /// dots, into Haltbarkeit. A null date formats to "", which also makes BindToModel drop the
        /// HaltbarkeitsArt.
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public DateTime? Haltbarkeitsdatum { get; set; }

        bool isBetriebsArtAcEmpty;
        /// <summary>
        /// Raises "BetriebsArt" on every set, even when the value is unchanged, because the
        /// BetriebsArt rule is registered under that name. The rule itself decides from
        /// DomainModel.BetriebsArt.
        /// </summary>
        public bool IsBetriebsArtAcEmpty
        {
            get { return isBetriebsArtAcEmpty; }
            set
            {
                SetField(ref isBetriebsArtAcEmpty, value, () => IsBetriebsArtAcEmpty);
                RaisePropertyChanged("BetriebsArt");
            }
        }

        bool isKategorieSonstiger;
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsKategorieSonstiger
        {
            get { return isKategorieSonstiger; }
            set
            {
                SetField(ref isKategorieSonstiger, value, () => IsKategorieSonstiger);
            }
        }

        bool isFuttermittelSonstiges;
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsFuttermittelSonstiges
        {
            get { return isFuttermittelSonstiges; }
            set
            {
                SetField(ref isFuttermittelSonstiges, value, () => IsFuttermittelSonstiges);
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public string StrukturText { get; set; }

        /// <summary>
        /// Setting this to true defaults a missing Einzelgewicht to 25, and that property's own
        /// setter already recomputes the total. The total is recomputed again here for both true
        /// and false. Because BerechneGesamtgewicht only writes while closed, switching to false
        /// keeps the last total.
        /// </summary>
        bool isProbeVerschlossen;
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsProbeVerschlossen
        {
            get { return isProbeVerschlossen; }
            set
            {
                SetField(ref isProbeVerschlossen, value, () => IsProbeVerschlossen);
                if (isProbeVerschlossen)
                {
                    if (!Einzelgewicht.HasValue)
                    {
                        Einzelgewicht = 25;
                    }
                }
                BerechneGesamtgewicht();
                RaisePropertyChanged("IsVerschlossenOderLose");
            }
        }

        /// <summary>
        /// Count for loose samples. Unlike AnzahlPackungen, it does not feed the computed total.
        /// BindToModel stores it as ProbenMengeAnzahl only when IsProbeLose, and PrepareCopyValues
        /// restores it for Gebinde "97".
        /// </summary>
        double? anzahlSchuettung;
        [SerializeModelProperty(IsExportProperty = false)]
        public double? AnzahlSchuettung
        {
            get { return anzahlSchuettung; }
            set
            {
                SetField(ref anzahlSchuettung, value, () => AnzahlSchuettung);
            }
        }

        /// <summary>
        /// Each set recomputes Gesamtgewicht; Einzelgewicht does the same. A null in either value
        /// leaves the product null.
        /// </summary>
        double? anzahlPackungen;
        [SerializeModelProperty(IsExportProperty = false)]
        public double? AnzahlPackungen
        {
            get { return anzahlPackungen; }
            set
            {
                SetField(ref anzahlPackungen, value, () => AnzahlPackungen);
                BerechneGesamtgewicht();
            }
        }

        double? einzelgewicht;
        [SerializeModelProperty(IsExportProperty = false)]
        public double? Einzelgewicht
        {
            get { return einzelgewicht; }
            set
            {
                SetField(ref einzelgewicht, value, () => Einzelgewicht);
                BerechneGesamtgewicht();
            }
        }

        /// <summary>
        /// Text rather than a number, so that loose samples can hold a typed total. While closed it
        /// is overwritten by BerechneGesamtgewicht. BindToModel stores it as ProbenMengeGesamt in
        /// either mode.
        /// </summary>
        string gesamtgewicht;
        [SerializeModelProperty(IsExportProperty = false)]
        public string Gesamtgewicht
        {
            get { return gesamtgewicht; }
            set
            {
                SetField(ref gesamtgewicht, value, () => Gesamtgewicht);
            }
        }

        /// <summary>
        /// Multiplies count by single weight, but only while closed. A null factor makes the
        /// product null, which formats to "". "{0:0.##}" keeps at most two decimals: 4 × 2.5 gives
        /// "10", and 3 × 0.333 gives "1" because 0.999 rounds to 1.00 and trailing zeros are
        /// dropped. The decimal separator follows the current culture.
        /// </summary>
        private void BerechneGesamtgewicht()
        {
            if (isProbeVerschlossen)
            {
                Gesamtgewicht = String.Format("{0:0.##}", AnzahlPackungen * Einzelgewicht);
            }
        }

        bool isProbeLose;
        /// <summary>
        /// True when either mode is set, and both setters raise its name. The two flags are
        /// independent, so nothing here stops both from being true at once.
        /// </summary>
        public bool IsVerschlossenOderLose
        {
            get
            {
                return isProbeLose || isProbeVerschlossen;
            }
        }
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsProbeLose
        {
            get { return isProbeLose; }
            set
            {
                SetField(ref isProbeLose, value, () => IsProbeLose);
                RaisePropertyChanged("IsVerschlossenOderLose");
            }
        }

        [SerializeModelProperty(IsExportProperty = false)]
        public string AnzahlEinzelproben { get; set; }

        [SerializeModelProperty(IsExportProperty = false)]
        public string SonstAngaben { get; set; }

        //Probenbenutzung

        [SerializeModelProperty(IsExportProperty = false)]
        public string UParameter { get; set; }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsProbeUeberlassen { get; set; }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsJa { get; set; }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsNein { get; set; }

        /// <summary>
        /// Of the three labelling flags, BindToModel reads only IsKennzVorschrift and
        /// IsKennzNichtVorschrift; IsKennzNichtGeprueft does not take part in that mapping.
        /// </summary>
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsKennzNichtGeprueft { get; set; }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsKennzVorschrift { get; set; }

        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsKennzNichtVorschrift { get; set; }

        /// <summary>
        /// The Bezugsquelle fields are filled from an address selection, from the saved sources in
        /// BindToViewModel, or by typing. CreateInverkehrBringerBezugsQuelle reads them exactly as
        /// they stand. On change, this setter also raises
        /// SelectedInverkehrbringerArtenCatalogEntry.
        /// </summary>
        public string BezugsquelleBezeichnung
        {
            get { return bezugsquelleBezeichnung; }
            set
            {
                if (bezugsquelleBezeichnung != value)
                {
                    bezugsquelleBezeichnung = value;
                    RaisePropertyChanged("BezugsquelleBezeichnung");
                    RaisePropertyChanged("SelectedInverkehrbringerArtenCatalogEntry");
                }
            }
        }
        string bezugsquelleBezeichnung;

        public string BezugsquelleZusatzbezeichnung
        {
            get { return bezugsquelleZusatzbezeichnung; }
            set
            {
                SetField(ref bezugsquelleZusatzbezeichnung, value, () => BezugsquelleZusatzbezeichnung);
            }
        }
        string bezugsquelleZusatzbezeichnung;

        public string BezugsquelleStrasse
        {
            get { return bezugsquelleStrasse; }
            set
            {
                SetField(ref bezugsquelleStrasse, value, () => BezugsquelleStrasse);
            }
        }
        string bezugsquelleStrasse;

        public string BezugsquelleHausnummer
        {
            get { return bezugsquelleHausnummer; }
            set
            {
                SetField(ref bezugsquelleHausnummer, value, () => BezugsquelleHausnummer);
            }
        }
        string bezugsquelleHausnummer;

        public string BezugsQuellePLZ
        {
            get { return bezugsQuellePLZ; }
            set
            {
                SetField(ref bezugsQuellePLZ, value, () => BezugsQuellePLZ);
            }
        }
        string bezugsQuellePLZ;

        public string BezugsQuelleOrt
        {
            get { return bezugsQuelleOrt; }
            set
            {
                SetField(ref bezugsQuelleOrt, value, () => BezugsQuelleOrt);
            }
        }
        string bezugsQuelleOrt;

        /// <summary>
        /// The Hersteller fields are filled by the HerstellerCatMapper lambda, by BindToViewModel
        /// from the saved manufacturer source, or by typing. BindToModel reads them only when
        /// neither address checkbox is set, and choosing type Hersteller or running
        /// HerstellerDelete empties them.
        /// </summary>
        public string HerstellerBezeichnung
        {
            get { return herstellerBezeichnung; }
            set
            {
                SetField(ref herstellerBezeichnung, value, () => HerstellerBezeichnung);
            }
        }
        string herstellerBezeichnung;

        public string HerstellerZusatzbezeichnung
        {
            get { return herstellerZusatzbezeichnung; }
            set
            {
                SetField(ref herstellerZusatzbezeichnung, value, () => HerstellerZusatzbezeichnung);
            }
        }
        string herstellerZusatzbezeichnung;

        public string HerstellerStrasse
        {
            get { return herstellerStrasse; }
            set
            {
                SetField(ref herstellerStrasse, value, () => HerstellerStrasse);
            }
        }
        string herstellerStrasse;

        public string HerstellerHausnummer
        {
            get { return herstellerHausnummer; }
            set
            {
                SetField(ref herstellerHausnummer, value, () => HerstellerHausnummer);
            }
        }
        string herstellerHausnummer;

        public string HerstellerPLZ
        {
            get { return herstellerPLZ; }
            set
            {
                SetField(ref herstellerPLZ, value, () => HerstellerPLZ);
            }
        }
        string herstellerPLZ;

        public string HerstellerOrt
        {
            get { return herstellerOrt; }
            set
            {
                SetField(ref herstellerOrt, value, () => HerstellerOrt);
            }
        }
        string herstellerOrt;

        /// <summary>
        /// Switches which of the two FuttermittelArt mappers is active. True unregisters
        /// FuttermittelArtCatMapper and registers EinzelfutterCatMapper, and false does the
        /// reverse, while the Einzelfutter mapper's SelectFromList follows the flag. The Tierart
        /// rule reads this flag, so it is re-validated. All of this runs on every set, including
        /// repeated values.
        /// </summary>
        bool isEinzelFutterMittel;
        public bool IsEinzelFutterMittel
        {
            get { return isEinzelFutterMittel; }
            set
            {
                SetField(ref isEinzelFutterMittel, value, () => IsEinzelFutterMittel);
                EinzelfutterCatMapper.SelectFromList = value;
                TierArtCatMapper.ForceValidation();
                UnregisterCatalogMapper(value ? (IPropertyBinder)FuttermittelArtCatMapper : EinzelfutterCatMapper);
                RegisterCatalogMapper(value ? (IPropertyBinder)EinzelfutterCatMapper : FuttermittelArtCatMapper);
            }
        }

        /// <summary>
        /// BindToModel turns this flag into the Schwerpunkte list. True replaces the list with the
        /// single entry whose code is "1000", if that entry exists; false clears the list.
        /// </summary>
        bool isZoonosemonitoring;
        [SerializeModelProperty(IsExportProperty = false)]
        public bool IsZoonosemonitoring
        {
            get { return this.isZoonosemonitoring; }
            set
            {
                if (this.isZoonosemonitoring != value)
                {
                    this.isZoonosemonitoring = value;
                    this.RaisePropertyChanged("IsZoonosemonitoring");
                }
            }
        }
      #endregion

        #region Validation

        /// <summary>
        /// Collects one message per problem. If the composed number differs, ignoring case, from
        /// DomainModel.Nummer and the service reports it as existing, only the duplicate message is
        /// returned and everything else is dropped. Comparing with DomainModel.Nummer stops a saved
        /// record from clashing with its own number. Example: an empty segment 4 and a
        /// four-character segment 1 yield two messages on separate lines.
        /// </summary>
        private string ValidateProbeNummer(object objectInstance, string memberName)
        {
            var messageList = new List<string>();
            if (string.IsNullOrEmpty(probeNummerSegment4))
            {
                messageList.Add("Eine Probenummer wird benötigt.");
            }
            else
            {
                // Lengths are counted after Trim. Segment 4 already has whitespace stripped by its
                // setter, so for it only padding and real characters count.
                if (probeNummerSegment4.Trim().Length > 3)
                {
                    messageList.Add("Die Probenummer darf maximal 3 Zeichen lang sein.");
                }
            }
            if (numberValidationService != null)
            {
                if (!ProbeNummer.Equals(DomainModel.Nummer, StringComparison.CurrentCultureIgnoreCase) &&
                    numberValidationService.ProbenummerExists(ProbeNummer))
                {
                    return "Die Probenummer wurde bereits vergeben.";
                }
            }

            if (string.IsNullOrEmpty(probeNummerSegment1))
            {
                messageList.Add("Ein Kreiskennzeichen wird benötigt. Eingabe unter Einstellungen - Behördenangaben - Stadt/Kreis-Kennung");
            }
            else
            {
                if (probeNummerSegment1.Trim().Length > 3)
                {
                    messageList.Add("Das Kreiskennzeichen darf maximal 3 Zeichen lang sein. Eingabe unter Einstellungen - Behördenangaben - Stadt/Kreis-Kennung");
                }
            }
            if (string.IsNullOrEmpty(probeNummerSegment3))
            {
                messageList.Add("Eine Personalnummer wird benötigt. Eingabe unter Einstellungen - Personalangaben - Nummer/Kürzel");
            }
            else
            {
                if (probeNummerSegment3.Trim().Length > 2)
                {
                    messageList.Add("Die Personalnummer darf maximal 2 Zeichen lang sein. Eingabe unter Einstellungen - Personalangaben - Nummer/Kürzel");
                }
            }

            // Joins the messages with newlines and trims the trailing one. An empty list yields
            // "", which means the number is valid.
            return messageList
                .Aggregate("", (current, msg) => current + msg + "\n").TrimEnd('\n');
        }

        /// <summary>
        /// Reads the DomainModel directly rather than view-model state. Null and empty both fail.
        /// </summary>
        private string ValidateBezeichnung(object objectInstance, string memberName)
        {
            if (string.IsNullOrEmpty(DomainModel.Bezeichnung))
            {
                return "Eine Handelsbezeichnung muss eingegeben werden.";
            }
            return "";
        }

        /// <summary>
        /// Same pattern as the Bezeichnung rule: a null or empty PartieId on the DomainModel
        /// produces the message.
        /// </summary>
        private string ValidatePartieId(object objectInstance, string memberName)
        {
            if (string.IsNullOrEmpty(DomainModel.PartieId))
            {
                return "Eine Partie muss eingegeben werden.";
            }
            return "";
        }

		/// <summary>
		/// Only checks that a type is chosen. It does not check whether an address was picked or
		/// typed.
		/// </summary>
		private string ValidateInverkehrbringerArten(object objectInstance, string memberName)
		{
			if (this.SelectedInverkehrbringerArtenCatalogEntry == null)
			{
				return "Ein Inverkehrbringer wird benötigt.";
			}
			return "";
		}

        /// <summary>
        /// Both halves of the condition require BetriebsArt to be null, so the result depends only
        /// on DomainModel.BetriebsArt: null gives the message whatever IsBetriebsArtAcEmpty holds.
        /// </summary>
        private string ValidateBetriebsArt(object objectInstance, string memberName)
        {
            if (DomainModel.BetriebsArt == null && IsBetriebsArtAcEmpty ||
                DomainModel.BetriebsArt == null && !IsBetriebsArtAcEmpty)
            {
                return "Eine Betriebsart muss ausgewählt werden.";
            }
            return "";
        }

        /// <summary>
        /// A name is required only while the manufacturer copies the Inverkehrbringer address;
        /// otherwise an empty name passes.
        /// </summary>
        private string ValidateBezugsquelleBezeichnung(object objectInstance, string memberName)
        {
            if (string.IsNullOrEmpty(BezugsquelleBezeichnung) && IsAnschriftHerstellerWieInverkehr)
            {
                return "Die Bezeichnung des Inverkehrbringers wird benötigt.";
            }
            return "";
        }

        #endregion

        #region MappingToModel

        /// <summary>
        /// Loads a saved record into the form. The Inverkehrbringer type is set before the saved
        /// sources are read, because that setter fills CombinedAddressCatalog, which the address
        /// lookup below searches.
        /// </summary>
        public override void BindToViewModel(FmProbenahme fmProbenahme)
        {
            base.BindToViewModel(fmProbenahme);

            CurrentAccount = fmProbenahme.Account;

            SelectedInverkehrbringerArtenCatalogEntry = fmProbenahme.Inverkehrbringer;

            VorhBetriebspersonal = fmProbenahme.Betrieb.BetriebsPersonalList;

            // A saved Verantwortlicher is found again by Id in the current staff list. Without
            // one, and without a manual surname, the first staff member flagged IsVerantwortlicher
            // is proposed. With a manual surname neither branch runs.
            if (VorhBetriebspersonal != null)
            {
                if (fmProbenahme.Verantwortlicher != null)
                {
                    SelectedBetriebspersonalEntry = VorhBetriebspersonal.FirstOrDefault(ba => string.Equals(ba.Id,
                                                                                                            fmProbenahme.Verantwortlicher.Id));
                    ManuellerVerantwortlicher = SelectedBetriebspersonalEntry != null ? SelectedBetriebspersonalEntry.KompletterName : "";
                }
                else if (string.IsNullOrEmpty(fmProbenahme.VerantwortlicherNachname))
                {
                        SelectedBetriebspersonalEntry = VorhBetriebspersonal.FirstOrDefault(ba => ba.IsVerantwortlicher);
                        ManuellerVerantwortlicher = SelectedBetriebspersonalEntry != null ? SelectedBetriebspersonalEntry.KompletterName : "";
                    }
            }

            // Only the first entry of TierArtEinmischQuoten reaches the form. BindToModel later
            // replaces the list with at most that one entry.
            if (fmProbenahme.TierArtEinmischQuoten.Count > 0)
            {
                TierArtCatMapper.SelectedEntry = fmProbenahme.TierArtEinmischQuoten[0].Tierart;
                ExtPropQuote = fmProbenahme.TierArtEinmischQuoten[0].Quote;
            }

            if (fmProbenahme.BezugsQuellen != null)
            {
                // The Inverkehrbringer source is the first one flagged IsInverkehrbringer. For
                // every source type except Betrieb, the keep flag is set so that the catalog
                // lookup below does not overwrite the saved address. The saved values are then
                // written field by field in any case, so the form shows what was stored even if
                // the catalog entry differs or is missing.
                var bzInverkehr = fmProbenahme.BezugsQuellen.FirstOrDefault(bz => bz.IsInverkehrbringer);
                if (bzInverkehr != null && bzInverkehr.Quelle != null)
                {
                    if (bzInverkehr.BezugsQuellenArt.Code != "Betrieb")
                    {
                        keepInverkehrbringerDataManuell = true;
                    }

                    if (CombinedAddressCatalog != null)
                    {
                        // Matched by comparing each catalog entry's Code with the stored
                        // BetriebExternalId. If nothing matches, the selection becomes null and
                        // the keep flag stays set.
                        SelectedCatalogEntryWithAddress = CombinedAddressCatalog.FirstOrDefault(cat => string.Equals(cat.Code,
                                                                                                    bzInverkehr.BetriebExternalId));
                    }
                    BezugsquelleBezeichnung = bzInverkehr.Quelle.Bezeichnung;
                    BezugsquelleZusatzbezeichnung = bzInverkehr.Quelle.ZusatzBezeichnung;
                    BezugsquelleStrasse = bzInverkehr.Quelle.Strasse;
                    BezugsquelleHausnummer = bzInverkehr.Quelle.Hausnummer;
                    BezugsQuellePLZ = bzInverkehr.Quelle.Postleitzahl;
                    BezugsQuelleOrt = bzInverkehr.Quelle.Ort;
                }

                // The manufacturer source is the first whose BezugsQuellenArt code is
                // "Hersteller". With the keep flag set, the catalog entry found by Code is
                // selected without its lambda replacing the fields, and the stored values are then
                // written explicitly.
                var bzHersteller = fmProbenahme.BezugsQuellen.FirstOrDefault(bz => bz.BezugsQuellenArt != null && bz.BezugsQuellenArt.Code == "Hersteller");
                if (bzHersteller != null && bzHersteller.Quelle != null)
                {
                    keepHerstellerDataManuell = true;
                    HerstellerCatMapper.SafeSetValue(cat => cat.FirstOrDefault(h => string.Equals(h.Code, bzHersteller.BetriebExternalId)));
                    HerstellerBezeichnung = bzHersteller.Quelle.Bezeichnung;
                    HerstellerZusatzbezeichnung = bzHersteller.Quelle.ZusatzBezeichnung;
                    HerstellerStrasse = bzHersteller.Quelle.Strasse;
                    HerstellerHausnummer = bzHersteller.Quelle.Hausnummer;
                    HerstellerPLZ = bzHersteller.Quelle.Postleitzahl;
                    HerstellerOrt = bzHersteller.Quelle.Ort;
                }
            }

            // Codes starting with "01" go to the Einzelfutter mapper; anything else, including a
            // null Futtermittelart, goes to the general one. IsEinzelFutterMittel is set first so
            // that the right mapper is registered before its SelectedEntry is assigned.
            if (fmProbenahme.FuttermittelArt != null && fmProbenahme.FuttermittelArt.Code != null && fmProbenahme.FuttermittelArt.Code.StartsWith("01"))
            {
                IsEinzelFutterMittel = true;
                if (fmProbenahme.FuttermittelArt != null)
                {
                    EinzelfutterCatMapper.SelectedEntry = fmProbenahme.FuttermittelArt;
                }
            }
            else
            {
                IsEinzelFutterMittel = false;
                if (fmProbenahme.FuttermittelArt != null)
                {
                    FuttermittelArtCatMapper.SelectedEntry = fmProbenahme.FuttermittelArt;
                }
            }
        }

        /// <summary>
        /// Writes the form into the record: number, Haltbarkeit, responsible person, sample
        /// amounts, labelling check, Inverkehrbringer, Tierart quota, both address sources and
        /// Schwerpunkte. All of this happens before base.BindToModel runs. Afterwards the staff
        /// selection is refreshed from the saved record.
        /// </summary>
        public override void BindToModel(FmProbenahme fmProbenahme)
        {
            fmProbenahme.Account = CurrentAccount;
            fmProbenahme.Nummer = ProbeNummer;
            fmProbenahme.Haltbarkeit = String.Format("{0:dd.MM.yyyy}", Haltbarkeitsdatum);
            // The "mhd" type is assigned unconditionally and cleared again a few lines below when
            // the formatted date is empty.
            fmProbenahme.HaltbarkeitsArt = catalogEntryRepository.FindByCode<HaltbarkeitsArtenCatalogEntry>("mhd");
            fmProbenahme.Verantwortlicher = SelectedBetriebspersonalEntry;

            if (fmProbenahme.Verantwortlicher == null)
            {
                fmProbenahme.VerantwortlicherNachname = ManuellerVerantwortlicher;
            }

            if (String.IsNullOrEmpty(fmProbenahme.Haltbarkeit))
            {
                fmProbenahme.HaltbarkeitsArt = null;
            }

            // The amount fields are cleared first so that a mode that is off leaves nothing
            // behind. Loose samples set Gebinde to code "97", which PrepareCopyValues uses to
            // recognise them; closed samples set Gebinde to null. If both flags are set, the
            // closed block runs second and wins. If neither is set, Gebinde and ProbenMengeEinheit
            // keep their previous values.
            fmProbenahme.ProbenMengeAnzahl = null;
            fmProbenahme.ProbenMenge = null;
            fmProbenahme.ProbenMengeGesamt = null;

            if (IsProbeLose)
            {
                fmProbenahme.Gebinde = catalogEntryRepository.FindByCode<GebindeCatalogEntry>("97");
                fmProbenahme.ProbenMengeAnzahl = AnzahlSchuettung;
                fmProbenahme.ProbenMengeGesamt = Gesamtgewicht;
                fmProbenahme.ProbenMengeEinheit = Einheit2;
            }

            if (IsProbeVerschlossen)
            {
                fmProbenahme.Gebinde = null;
                fmProbenahme.ProbenMengeAnzahl = AnzahlPackungen;
                fmProbenahme.ProbenMenge = Einzelgewicht;
                fmProbenahme.ProbenMengeGesamt = Gesamtgewicht;
                fmProbenahme.ProbenMengeEinheit = Einheit1;
            }

            // Vorschrift takes precedence when both flags are set; with neither set, the value is
            // pkpNone.
            fmProbenahme.ProbenKennzeichnungsPruefung = IsKennzVorschrift
                                                            ? ProbenKennzeichnungsPruefung.Vorschrift
                                                            : IsKennzNichtVorschrift
                                                                ? ProbenKennzeichnungsPruefung.KeineVorschrift
                                                                : ProbenKennzeichnungsPruefung.pkpNone;

            fmProbenahme.Inverkehrbringer = SelectedInverkehrbringerArtenCatalogEntry;
            // Replaced with a new list on every save. It holds one FmProbenahmeTierart, which
            // points back at fmProbenahme and carries ExtPropQuote, when a Tierart is selected,
            // and it stays empty otherwise.
            fmProbenahme.TierArtEinmischQuoten = new List<FmProbenahmeTierart>();
            if (TierArtCatMapper.SelectedEntry != null)
            {
                var fmProbenahmeTierart = new FmProbenahmeTierart
                    {
                        FmProbenahme = fmProbenahme,
                        Tierart = TierArtCatMapper.SelectedEntry,
                        Quote = ExtPropQuote
                    };
                fmProbenahmeTierart.InitializeAndAdd();
                fmProbenahme.TierArtEinmischQuoten.Add(fmProbenahmeTierart);
            }

            // Always built, even with no type selected; in that case its BezugsQuellenArt is null
            // and its identifier comes only from an address selection.
            var inverkehrBringerBezugsQuelle = CreateInverkehrBringerBezugsQuelle();

            var herstellerBezugsQuelle = (BezugsQuelle)null;

            var herstellerBezugsquellenArt = catalogEntryRepository.FindByCode<BezugsquellenArtenCatalogEntry>("Hersteller");

			// WieOben is checked before WieInverkehr and wins if both are set. WieOben takes the
			// Betrieb's ExternalId and Bezeichnung, with the email of the selected manufacturer if
			// there is one and the Betrieb's otherwise. WieInverkehr builds a second
			// Inverkehrbringer-style source and retags it as Hersteller and not Inverkehrbringer.
			// With neither set, the Hersteller fields are used together with the selected
			// manufacturer's Code and Email.
			if (IsAnschriftHerstellerWieOben)
			{
				herstellerBezugsQuelle = new BezugsQuelle
				{
                    BetriebExternalId = fmProbenahme.Betrieb.ExternalId,
					BezugsQuellenArt = herstellerBezugsquellenArt,
					Quelle = new CommonAddress()
					{
                        Bezeichnung = fmProbenahme.Betrieb.Bezeichnung,
						Email = this.HerstellerCatMapper.SelectedEntry != null ? this.HerstellerCatMapper.SelectedEntry.Email : fmProbenahme.Betrieb.Email
					}
				};
			}
			else if (IsAnschriftHerstellerWieInverkehr)
			{
				herstellerBezugsQuelle = CreateInverkehrBringerBezugsQuelle();
				herstellerBezugsQuelle.BezugsQuellenArt = herstellerBezugsquellenArt;
				herstellerBezugsQuelle.IsInverkehrbringer = false;
			}
			else
			{
                herstellerBezugsQuelle = BezugsQuelle.CreateBezugsQuelle(HerstellerBezeichnung,
                                                                         HerstellerZusatzbezeichnung,
                                                                         HerstellerStrasse,
                                                                         HerstellerHausnummer,
                                                                         HerstellerPLZ,
                                                                         HerstellerOrt,
                                                                         herstellerBezugsquellenArt,
                                                                         false,
                                                                         this.HerstellerCatMapper.SelectedEntry != null ? this.HerstellerCatMapper.SelectedEntry.Code : null,
                                                                         this.HerstellerCatMapper.SelectedEntry != null ? this.HerstellerCatMapper.SelectedEntry.Email : null);
			}

			// The list is replaced rather than appended to, so sources from earlier saves do not
			// accumulate; null results are not added.
			fmProbenahme.BezugsQuellen = new List<BezugsQuelle>();
			if (inverkehrBringerBezugsQuelle != null)
			{
				fmProbenahme.BezugsQuellen.Add(inverkehrBringerBezugsQuelle);
			}

			if (herstellerBezugsQuelle != null)
			{
				fmProbenahme.BezugsQuellen.Add(herstellerBezugsQuelle);
			}

            if (this.IsZoonosemonitoring)
            {
                var schwerpunkt = this.catalogEntryRepository.FindByCode<PSchwerpunkteCatalogEntry>("1000");
                if (schwerpunkt != null)
                {
                    fmProbenahme.Schwerpunkte = new List<PSchwerpunkteCatalogEntry>();
                    fmProbenahme.Schwerpunkte.Add(schwerpunkt);
                }
            }
            else
            {
                fmProbenahme.Schwerpunkte.Clear();
            }

            // Records segment 4 as used, so "007" converts to 7. An empty or non-numeric segment
            // makes Convert.ToInt32 throw; the exception is logged and the save continues to
            // base.BindToModel.
            try
            {
                numberProvider.DeclareUsedNumber(Convert.ToInt32(ProbeNummerSegment4));
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }

			base.BindToModel(fmProbenahme);

            // Repeats the staff lookup from BindToViewModel so that the selection and
            // ManuellerVerantwortlicher match the record just written.
            if (VorhBetriebspersonal != null)
            {
                if (fmProbenahme.Verantwortlicher != null)
                {
                    SelectedBetriebspersonalEntry = VorhBetriebspersonal.FirstOrDefault(ba => string.Equals(ba.Id,
                                                                                                            fmProbenahme.Verantwortlicher.Id));
                    ManuellerVerantwortlicher = SelectedBetriebspersonalEntry != null ? SelectedBetriebspersonalEntry.KompletterName : "";
                }
                else if (string.IsNullOrEmpty(fmProbenahme.VerantwortlicherNachname))
                {
                    SelectedBetriebspersonalEntry = VorhBetriebspersonal.FirstOrDefault(ba => ba.IsVerantwortlicher);
                    ManuellerVerantwortlicher = SelectedBetriebspersonalEntry != null ? SelectedBetriebspersonalEntry.KompletterName : "";
                }
            }
        }

        /// <summary>
        /// Builds the Inverkehrbringer source from the Bezugsquelle text fields. The local plz
        /// holds an identifier, not a postcode: Betrieb.ExternalId for type Betrieb, otherwise the
        /// selected address entry's Code, or null. The Art is the BezugsquellenArten entry with the
        /// same ExternalId as the selected type. The eighth argument is true here, where the
        /// manufacturer path passes false.
        /// </summary>
        private BezugsQuelle CreateInverkehrBringerBezugsQuelle()
        {
            var plz = SelectedInverkehrbringerArtenCatalogEntry != null && SelectedInverkehrbringerArtenCatalogEntry.ExternalId == (long)InverkehrbringerArten.Betrieb ?
                DomainModel.Betrieb.ExternalId :
                SelectedCatalogEntryWithAddress != null ? SelectedCatalogEntryWithAddress.Code : null;

            return BezugsQuelle.CreateBezugsQuelle(BezugsquelleBezeichnung,
                                                   BezugsquelleZusatzbezeichnung,
                                                   BezugsquelleStrasse,
                                                   BezugsquelleHausnummer,
                                                   BezugsQuellePLZ,
                                                   BezugsQuelleOrt,
                                                   SelectedInverkehrbringerArtenCatalogEntry != null
                                                   ? catalogEntryRepository.FindByExternalId<BezugsquellenArtenCatalogEntry>(SelectedInverkehrbringerArtenCatalogEntry.ExternalId)
                                                   : null,
                                                   true,
                                                   plz,
                                                   SelectedCatalogEntryWithAddress != null ? SelectedCatalogEntryWithAddress.Email : null);
        }

        /// <summary>
        /// Defaults for a new record. The number comes first; then the entry date, catalog defaults
        /// picked by code, the Betriebsart from the Betrieb's HauptBetriebsArt, no Haltbarkeit date
        /// and a quota of 100. IsEinzelFutterMittel is set last, and setting it registers the
        /// Einzelfutter mapper.
        /// </summary>
        public override void InitialValues()
        {
            NeueNummer();
            DomainModel.EntnahmeDatum = DateTime.Now;
            // Each selector receives the mapper's catalog entries. FirstOrDefault yields null when
            // no entry carries the code.
            LandCatMapper.SafeSetValue(cat => cat.FirstOrDefault(la => string.Equals(la.Code, "01202")));
            GebindeCatMapper.SafeSetValue(cat => cat.FirstOrDefault(le => string.Equals(le.Code, "11")));
            EinheitCatMapper1.SafeSetValue(cat => cat.FirstOrDefault(le => string.Equals(le.Code, "01")));
            EinheitCatMapper2.SafeSetValue(cat => cat.FirstOrDefault(le => string.Equals(le.Code, "01")));
            EinheitCatMapper3.SafeSetValue(cat => cat.FirstOrDefault(le => string.Equals(le.Code, "01")));
            ProbenArtCatMapper.SafeSetValue(cat => cat.FirstOrDefault(le => string.Equals(le.Code, "110201")));
            DomainModel.BetriebsArt = DomainModel.Betrieb.HauptBetriebsArt;
            Haltbarkeitsdatum = null;
            ExtPropQuote = 100;
            IsEinzelFutterMittel = true;
        }



        /// <summary>
        /// Gives a copied record a fresh number. Nummer is emptied first because the duplicate
        /// check treats a number equal to DomainModel.Nummer as the record's own. The amount fields
        /// are then rebuilt from Gebinde: code "97" means loose and anything else means closed, as
        /// BindToModel writes them. A null Gebinde restores nothing.
        /// </summary>
        public override void PrepareCopyValues()
        {
            base.PrepareCopyValues();

            DomainModel.Nummer = "";
            NeueNummer();

            if (DomainModel.Gebinde != null)
            {
                if (DomainModel.Gebinde.Code.Equals("97"))
                {
                    IsProbeLose = true;
                    AnzahlSchuettung = DomainModel.ProbenMengeAnzahl;
                }
                else
                {
                    // Turning closed mode on may default Einzelgewicht to 25, but the stored
                    // ProbenMenge is assigned right after and replaces that default.
                    IsProbeVerschlossen = true;
                    Einzelgewicht = DomainModel.ProbenMenge;
                    AnzahlPackungen = DomainModel.ProbenMengeAnzahl;
                    
                }
                // Assigned last so that the stored total replaces the one the closed-mode setters
                // just computed.
                Gesamtgewicht = DomainModel.ProbenMengeGesamt;
            }
        }
        #endregion

        /// <summary>
        /// Copies the staff number into segment 3 and the district key into segment 1. A missing
        /// account, Personal or Behoerde leaves that segment as it was.
        /// </summary>
        private void AssignAccountDataToProbenummer()
        {
            if(CurrentAccount != null)
            {
                if(CurrentAccount.Personal != null)
                    ProbeNummerSegment3 = CurrentAccount.Personal.Nummer;
                if(CurrentAccount.Behoerde != null)
                    ProbeNummerSegment1 = CurrentAccount.Behoerde.KreisKennung;
            }
        }

        /// <summary>
        /// Empties segment 4 first so that the prefix ends in a slash, for example "A/B/C/", and
        /// asks the provider for the next number under that prefix. The result goes through the
        /// segment-4 setter, so 5 becomes "005". If the provider returns false, segment 4 stays ""
        /// and ValidateProbeNummer reports the missing number.
        /// </summary>
        private void NeueNummer()
        {
            ProbeNummerSegment4 = "";
            ProbeNummerSegment2 = string.Format( "{0:yy}", DateTime.Now );
            AssignAccountDataToProbenummer();
            string prefix = string.Format( BB_PROBENUMMER_FORMAT, ProbeNummerSegment1, ProbeNummerSegment2, ProbeNummerSegment3, probeNummerSegment4 );
            int newNumber = 0;
            if( numberProvider.TryGetNextNumber( out newNumber, prefix ) )
            {
                ProbeNummerSegment4 = newNumber.ToString();
            }
        }

        /// <summary>
        /// Refreshes segments 1 and 3 from the new account. Raising ProbeNummerSegment4 triggers
        /// the number rule, which is the one that checks those two segments.
        /// </summary>
        protected override void HandleAccountChanged( Account account )
        {
            AssignAccountDataToProbenummer();
            RaisePropertyChanged( "ProbeNummerSegment4" );
        }

        /// <summary>
        /// Replaces the Betrieb and its staff list. The current staff selection survives only if an
        /// entry with the same Id exists in the new list, and even then the old object is kept
        /// rather than the matching entry from the new list; otherwise the selection is cleared.
        /// </summary>
        public void HandleBetriebModified( Betrieb modifiedBetrieb )
        {
            DomainModel.Betrieb = modifiedBetrieb;

            VorhBetriebspersonal = modifiedBetrieb.BetriebsPersonalList;
            if (SelectedBetriebspersonalEntry != null)
            {
                SelectedBetriebspersonalEntry = VorhBetriebspersonal != null && VorhBetriebspersonal.Any(
                                                    ba => string.Equals(ba.Id, SelectedBetriebspersonalEntry.Id))
                                                    ? SelectedBetriebspersonalEntry
                                                    : null;
            }

            RaisePropertyChanged("EntnahmeBetrieb");
        }

        /// <summary>
        /// Used only to record a failure of DeclareUsedNumber in BindToModel.
        /// </summary>
        private static Logger logger = LogManager.GetCurrentClassLogger();
    }
}
