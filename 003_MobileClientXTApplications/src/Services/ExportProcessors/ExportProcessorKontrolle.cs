/*
 * Converts a stored inspection into the generated export types and returns the metadata together
 * with the filled payload as a tuple. The inspection belongs to the active department, LM, FM or
 * TAM, which is read from FbGlobal.Current. The constructor resolves repositories from the MEF
 * container, registers the AutoMapper maps used later for checklist cells and labelling positions,
 * and builds an area post-processor that all departments share. BuildRequestValuesForTransferable
 * picks the overload for the current department. Each overload reloads the entity by Id and fills
 * the payload one section at a time through the private Create helpers. Only the current
 * department's repository is resolved, so an overload may only be called while that department is
 * active.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Data;
using System.Linq;
using MobileClientXT.Domain;
using MobileClientXT.Domain.Catalogs;
using MobileClientXT.Domain.Checklists;
using MobileClientXT.Domain.Checklists.CellTypes;
using MobileClientXT.Domain.External.Generated;
using MobileClientXT.Domain.Settings;
using MobileClientXT.Foundation;
using MobileClientXT.Persistence.Repositories;
using MobileClientXT.Persistence.Services;
using AutoMapper;

namespace MobileClientXT.Applications.Services.ExportProcessors
{
    /// <summary>
    /// Inherits the helpers it uses from AbstractExportProcessor: BuildMetaType, BuildDocuments,
    /// BuildZeitraum, ExtractPersonalNames, ConvertSerializedPropertyContainerToExtendedProperties
    /// and the logger.
    /// </summary>
    public class ExportProcessorKontrolle : AbstractExportProcessor
    {
        /// <summary>
        /// Written as the exported id of an area that counts as a checklist area. The shared
        /// post-processor overwrites whatever id the area would otherwise get.
        /// </summary>
        private const string CHECKLISTEN_KONTROLLBEREICH_ID = "-2";

        /// <summary>
        /// Written as the exported id of an FM area that wraps the labelling inspection. The
        /// FM-only post-processor in the FM overload sets it.
        /// </summary>
        private const string KENNZEICHNUNGSKONTROLLE_KONTROLLBEREICH_ID = "-3";

        private readonly ILmKontrolleRepository lmKontrolleRepository;

        private readonly IFmKontrolleRepository fmKontrolleRepository;

        private readonly ITamKontrolleRepository tamKontrolleRepository;

        private readonly ITerminRepository terminRepository;

        private readonly IBetriebsBesuchRepository betriebsBesuchRepository;

        private readonly IConfigurationService configurationService;

        /// <summary>
        /// Shared by all three overloads. Built once in the constructor because its behaviour does
        /// not depend on the department.
        /// </summary>
        private readonly KontrollBereichPostProcessor postProcessChecklistenKb;

        public ExportProcessorKontrolle(CompositionContainer container)
            : base(container)
        {
            // Die IKontrolleRepositories jeweils in eine spezifische Variable schreiben,
            // falls irgendwann mal ein Service in der MCXT gebraucht wird, der speziell für die
            // IKontrolleRepositories gedacht ist, also das ILmKontrolleRepository.Einsatzgrund-Property
            // oder die ITamKontrolleRepository.TaetigkeitRepository-Property benötigt.
            this.lmKontrolleRepository = FbGlobal.Current == FbGlobal.MobilFachbereich.LM ? container.GetExportedValue<ILmKontrolleRepository>() : null;
            // Each department repository is resolved only when its department is active, and the
            // others stay null. The matching BuildRequestValues overload calls FindById on its
            // repository, so calling it under another department fails.
            this.fmKontrolleRepository = FbGlobal.Current == FbGlobal.MobilFachbereich.FM ? container.GetExportedValue<IFmKontrolleRepository>() : null;
            this.tamKontrolleRepository = FbGlobal.Current == FbGlobal.MobilFachbereich.TAM ? container.GetExportedValue<ITamKontrolleRepository>() : null;

            // These repositories and the configuration service are resolved for every department,
            // because the shared helpers use them.
            this.terminRepository = container.GetExportedValue<ITerminRepository>();
            this.betriebsBesuchRepository = container.GetExportedValue<IBetriebsBesuchRepository>();
            this.configurationService = container.GetExportedValue<IConfigurationService>();

            // The base map lists the concrete cell pairs with Include.
            // ConvertChecklistCellToTargetType maps with the cell's runtime type against
            // cellResultBaseType, and the Include lines let it get the matching derived export
            // type back.
            Mapper.CreateMap<ChecklistResultCell, cellResultBaseType>()
                .Include<StringValueCellResult, stringCellResultType>()                
                .Include<NumericValueCellResult, numericCellResultType>()
                .Include<CheckCellResult, boolCellResultType>()
                .Include<DateValueCellResult, dateTimeCellResultType>()
                .Include<CatalogValueCellResult, catalogCellResultType>();

            Mapper.CreateMap<StringValueCellResult, stringCellResultType>().AfterMap((result, type) =>
            {
                // A string cell with a null or empty value gets columnIndex -1.
                // CreateChecklistResult drops cells with that marker, so empty text cells are not
                // exported.
                type.columnIndex = string.IsNullOrEmpty(result.StringValue) ? -1 : type.columnIndex;
            });
            // Numeric, check and date cells have no after-map, so they keep their mapped
            // columnIndex and are exported even when empty.
            Mapper.CreateMap<NumericValueCellResult, numericCellResultType>();            
            Mapper.CreateMap<CheckCellResult, boolCellResultType>();
            Mapper.CreateMap<DateValueCellResult, dateTimeCellResultType>();            
            Mapper.CreateMap<CatalogValueCellResult, catalogCellResultType>().AfterMap((result, type) =>
            {
                // A catalog cell is marked -1, and so filtered out, only when both the selected
                // entry id and the selected value are null or empty. Either one being set is
                // enough to keep it.
                type.columnIndex = string.IsNullOrEmpty(result.SelectedEntryId) && string.IsNullOrEmpty(result.SelectedEntryValue) ? -1 : type.columnIndex;
            });

            // Only these four members need explicit sources: the manufacturer code, the two custom
            // texts and the flag. The other members of the labelling position are matched by name.
            // inverkehrbringerId is adjusted after mapping in CreateKennzeichnungsKontrolle.
            Mapper.CreateMap<FmKennzeichnungsKontrollPosition, kennzeichnungsKontrollPositionType>()
                .ForMember(dest => dest.herstellerId, opt => opt.MapFrom(src => src.Hersteller.Code))
                .ForMember(dest => dest.herstellerBez, opt => opt.MapFrom(src => src.HerstellerCustomText))
                .ForMember(dest => dest.inverkehrbringerBez, opt => opt.MapFrom(src => src.InverkehrbringerCustomText))
                .ForMember(dest => dest.nichtProduktbegleitend, opt => opt.MapFrom(src => src.IsNichtProduktbegleitend));

            // Sends the catalog entry's ExternalId as sid. The other members map by name.
            Mapper.CreateMap<CommonCatalogEntry, katalogXTType>().ForMember(dest => dest.sid, opt => opt.MapFrom(src => src.ExternalId));            

            // The predicate lets a checklist area survive the skip rule in CreateKontrollBereiche
            // even when it has no name and no catalog area. The action then replaces its id and
            // name.
            this.postProcessChecklistenKb = new KontrollBereichPostProcessor(
                kb => kb.IsChecklistenKontrollBereich,
                (kb, target) =>
                {
                    // This check is needed because CreateKontrollBereiche calls Process for every
                    // exported area, not only for the areas the predicate allowed. Without it,
                    // every area would get the checklist id.
                    if (kb.IsChecklistenKontrollBereich)
                    {
                        target.id = CHECKLISTEN_KONTROLLBEREICH_ID;
                        target.name = "ChecklistenKontrollbereich";
                    }
                });
        }

        /// <summary>
        /// The as casts give null when transferable is not the current department's type. The
        /// overload then dereferences its Id, so the caller has to pass a matching transferable.
        /// Any other department value returns null.
        /// </summary>
        public override Tuple<metaType, object> BuildRequestValuesForTransferable(Transferable transferable, UserSettings settings)
        {
            switch (FbGlobal.Current)
            {
                case FbGlobal.MobilFachbereich.LM:
                    var lmValues = this.BuildRequestValues(transferable as LmKontrolle, settings);
                    // Tuple is not covariant, so a Tuple<metaType, kontrolleType> cannot be
                    // returned as Tuple<metaType, object> and has to be rebuilt from its items.
                    return new Tuple<metaType, object>(lmValues.Item1, lmValues.Item2);

                case FbGlobal.MobilFachbereich.FM:
                    var fmValues = this.BuildRequestValues(transferable as FmKontrolle, settings);
                    return new Tuple<metaType, object>(fmValues.Item1, fmValues.Item2);

                case FbGlobal.MobilFachbereich.TAM:
                    var tamValues = this.BuildRequestValues(transferable as TamKontrolle, settings);
                    return new Tuple<metaType, object>(tamValues.Item1, tamValues.Item2);

                default:
                    return null;
            }
        }

        /// <summary>
        /// TAM export. It uses the base kontrolleType and only the checklist area post-processor.
        /// The passed instance is used for its Id only.
        /// </summary>
        public Tuple<metaType, kontrolleType> BuildRequestValues(TamKontrolle tamKontrolle, UserSettings settings)
        {
            // The entity is reloaded from the repository, so the export reflects the stored state
            // rather than the instance that was passed in.
            TamKontrolle localKontrolle = tamKontrolleRepository.FindById(tamKontrolle.Id);
            logger.Info("TamKontrolle: {0}, (Id: {1})", localKontrolle.Bezeichnung, localKontrolle.Id);

            var metaType = this.BuildMetaType(typeof(TamKontrolle).FullName);
            kontrolleType kontrolleType = CreateKontrolleBaseType(localKontrolle);
            kontrolleType.data = this.CreateKontrolleTaetigkeit<kontrolleTaetigkeitType>(localKontrolle);
            kontrolleType.data.betriebspersonal = this.CreateBetriebsPersonal(localKontrolle);
            kontrolleType.data.behoerdenpersonal = this.CreateBehoerdenPersonal(localKontrolle);
            kontrolleType.data.betriebsarten = this.CreateBetriebsarten(localKontrolle);
            kontrolleType.data.merkblaetter = this.CreateMerkbleatter(localKontrolle);
            kontrolleType.data.nachkontrolle = this.CreateNachKontrolle(localKontrolle);
            kontrolleType.data.wiedervorlage = this.CreateWiedervorlage(localKontrolle);

            // Areas and points come back as one tuple because each point refers to its area's
            // final exported id.
            var bereicheUndPunkte = this.CreateKontrollBereiche(localKontrolle, new List<KontrollBereichPostProcessor> { this.postProcessChecklistenKb });
            // A null tuple means the inspection has no areas at all. Both sections are then left
            // null rather than empty.
            kontrolleType.data.kontrollbereiche = bereicheUndPunkte != null ? bereicheUndPunkte.Item1 : null;
            kontrolleType.data.kontrollpunkte = bereicheUndPunkte != null ? bereicheUndPunkte.Item2 : null;
            
            kontrolleType.data.massnahmen = this.CreateMassnahmen(localKontrolle);
            kontrolleType.data.schwerpunkte = this.CreateSchwerpunkte(localKontrolle);
            kontrolleType.data.weitereKontrollmerkmale = this.CreateWeitereKontrolleMerkmale(localKontrolle);
            kontrolleType.data.termineErledigt = this.CreateTermine(localKontrolle);
            kontrolleType.data.checklistResult = this.CreateChecklistResult(localKontrolle);

            return new Tuple<metaType, kontrolleType>(metaType, kontrolleType);
        }

        /// <summary>
        /// FM export. It differs from the other two in its kontrolleFMType payload, its extra
        /// labelling area post-processor, and its added labelling positions and order sections.
        /// </summary>
        public Tuple<metaType, kontrolleFMType> BuildRequestValues(FmKontrolle fmKontrolle, UserSettings settings)
        {
            FmKontrolle localKontrolle = fmKontrolleRepository.FindById(fmKontrolle.Id);
            logger.Info("FmKontrolle: {0}, (Id: {1})", localKontrolle.Bezeichnung, localKontrolle.Id);

            var metaType = this.BuildMetaType(typeof(FmKontrolle).FullName);
            kontrolleFMType kontrolleType = CreateKontrolleFmType(localKontrolle);
            kontrolleType.data = CreateKontrolleTaetigkeit<kontrolleTaetigkeitFMType>(localKontrolle);
            kontrolleType.data.betriebspersonal = CreateBetriebsPersonal(localKontrolle);
            kontrolleType.data.behoerdenpersonal = CreateBehoerdenPersonal(localKontrolle);
            kontrolleType.data.betriebsarten = CreateBetriebsarten(localKontrolle);
            kontrolleType.data.merkblaetter = this.CreateMerkbleatter(localKontrolle);
            kontrolleType.data.nachkontrolle = CreateNachKontrolle(localKontrolle);
            kontrolleType.data.wiedervorlage = CreateWiedervorlage(localKontrolle);

            // Built for each call and used only for FM. The predicate rescues the unnamed wrapper
            // area from being skipped, and the action gives it the labelling id and name.
            var kennzeichnungskontrolleProcessing = new KontrollBereichPostProcessor(
                kb => (kb as FmKontrollBereich).IsKennzeichnungsKontrollWrapper,
                (kb, target) =>
                {
                    // This repeats the predicate because Process runs for every exported area, and
                    // only the wrapper area may be renamed.
                    if ((kb as FmKontrollBereich).IsKennzeichnungsKontrollWrapper)
                    {
                        target.id = KENNZEICHNUNGSKONTROLLE_KONTROLLBEREICH_ID;
                        target.name = "Kennzeichnungskontrolle";
                    }
                });

            // The processors run in list order, so if an area matched both, the labelling
            // processor would write last and its id and name would remain.
            var bereicheUndPunkte = this.CreateKontrollBereiche(localKontrolle, new List<KontrollBereichPostProcessor> { this.postProcessChecklistenKb, kennzeichnungskontrolleProcessing });
            kontrolleType.data.kontrollbereiche = bereicheUndPunkte != null ? bereicheUndPunkte.Item1 : null;
            kontrolleType.data.kontrollpunkte = bereicheUndPunkte != null ? bereicheUndPunkte.Item2 : null;

            kontrolleType.data.massnahmen = CreateMassnahmen(localKontrolle);
            kontrolleType.data.schwerpunkte = this.CreateSchwerpunkte(localKontrolle);
            kontrolleType.data.weitereKontrollmerkmale = this.CreateWeitereKontrolleMerkmale(localKontrolle);
            kontrolleType.data.termineErledigt = CreateTermine(localKontrolle);

            // These two sections exist only on the FM payload. CreateAuftrag always returns an
            // object, so auftragFm is never null.
            kontrolleType.data.kennzeichnungsKontrolle = this.CreateKennzeichnungsKontrolle(localKontrolle);
            kontrolleType.data.auftragFm = this.CreateAuftrag(localKontrolle);
            kontrolleType.data.checklistResult = CreateChecklistResult(localKontrolle);

            return new Tuple<metaType, kontrolleFMType>(metaType, kontrolleType);            
        }

        /// <summary>
        /// LM export. It is the same as TAM except for the optional product class for market
        /// inspections.
        /// </summary>
        public Tuple<metaType, kontrolleType> BuildRequestValues(LmKontrolle lmKontrolle, UserSettings settings)
        {
            LmKontrolle localKontrolle = lmKontrolleRepository.FindById(lmKontrolle.Id);
            logger.Info("LmKontrolle: {0}, (Id: {1})", localKontrolle.Bezeichnung, localKontrolle.Id);
                        
            var metaType = this.BuildMetaType(typeof(LmKontrolle).FullName);
            kontrolleType kontrolleType = CreateKontrolleBaseType(localKontrolle);
            kontrolleType.data = this.CreateKontrolleTaetigkeit<kontrolleTaetigkeitType>(localKontrolle);
            // The product class is sent only when one is set, and only its ExternalId is passed as
            // sid.
            if (localKontrolle.Produktklasse != null)
            {
                kontrolleType.data.produktklasseMarktkontrolle = new katalogXTType { sid = localKontrolle.Produktklasse.ExternalId };
            }

            kontrolleType.data.betriebspersonal = this.CreateBetriebsPersonal(localKontrolle);
            kontrolleType.data.behoerdenpersonal = this.CreateBehoerdenPersonal(localKontrolle);
            kontrolleType.data.betriebsarten = this.CreateBetriebsarten(localKontrolle);
            kontrolleType.data.merkblaetter = this.CreateMerkbleatter(localKontrolle);
            kontrolleType.data.nachkontrolle = this.CreateNachKontrolle(localKontrolle);
            kontrolleType.data.wiedervorlage = this.CreateWiedervorlage(localKontrolle);

            var bereicheUndPunkte = this.CreateKontrollBereiche(localKontrolle, new List<KontrollBereichPostProcessor> { this.postProcessChecklistenKb });
            kontrolleType.data.kontrollbereiche = bereicheUndPunkte != null ? bereicheUndPunkte.Item1 : null;
            kontrolleType.data.kontrollpunkte = bereicheUndPunkte != null ? bereicheUndPunkte.Item2 : null;

            kontrolleType.data.massnahmen = this.CreateMassnahmen(localKontrolle);
            kontrolleType.data.schwerpunkte = this.CreateSchwerpunkte(localKontrolle);
            kontrolleType.data.weitereKontrollmerkmale = this.CreateWeitereKontrolleMerkmale(localKontrolle);
            kontrolleType.data.termineErledigt = this.CreateTermine(localKontrolle);
            kontrolleType.data.checklistResult = CreateChecklistResult(localKontrolle);

            return new Tuple<metaType, kontrolleType>(metaType, kontrolleType);
        }

        /// <summary>
        /// Builds the outer LM and TAM payload with its meta block. CreateKontrolleFmType repeats
        /// these steps for the FM type.
        /// </summary>
        private kontrolleType CreateKontrolleBaseType(KontrolleBase kontrolleBase)
        {
            var kontrolleType = new kontrolleType();
            kontrolleType.meta = this.CreateTaetigkeitMeta(kontrolleBase);
            if (kontrolleBase.Account != null && kontrolleBase.Account.Personal != null)
            {
                // The surveillant is filled only when both the account and its personal record
                // exist, and galsaniaSID is set to a fixed string. Otherwise meta.surveillant
                // stays unset.
                kontrolleType.meta.surveillant = new surveillantType
                {
                    galsaniaSID = "-1",
                    firstName = kontrolleBase.Account.Personal.Vorname,
                    lastName = kontrolleBase.Account.Personal.Nachname,
                    officialPosition = kontrolleBase.Account.Personal.Dienststellung
                };
            }

            // AttachedDocuments is read without a null check, so it must not be null. When it is
            // empty, no document element is set.
            if (kontrolleBase.AttachedDocuments.Count > 0)
            {
                kontrolleType.meta.document = this.BuildDocuments(kontrolleBase.AttachedDocuments);
            }
            
            return kontrolleType;
        }

        /// <summary>
        /// Looks up the visit linked to this inspection, and betriebsbesuchId stays null when there
        /// is none. Betrieb is dereferenced without a check, so every exported inspection needs
        /// one.
        /// </summary>
        private taetigkeitMetaType CreateTaetigkeitMeta(KontrolleBase kontrolleBase)
        {
            BetriebsBesuch betriebsBesuch = betriebsBesuchRepository.FindByTaetigkeitBase(kontrolleBase);
            return new taetigkeitMetaType
            {
                instanceID = kontrolleBase.Id,
                caption = kontrolleBase.Caption,
                establishmentID = kontrolleBase.Betrieb.ExternalId,
                betriebsbesuchId = betriebsBesuch != null ? betriebsBesuch.Id : null
            };
        }

        /// <summary>
        /// Generic so that LM and TAM get kontrolleTaetigkeitType and FM gets its subtype from one
        /// body. The new() constraint lets it create either one.
        /// </summary>
        private TKontrolleTaetigkeitType CreateKontrolleTaetigkeit<TKontrolleTaetigkeitType>(KontrolleBase kontrolleBase) where TKontrolleTaetigkeitType : kontrolleTaetigkeitType, new()
        {
            // Date and e-mail consent are always marked as specified. The optional values below
            // get their Specified flag only when the source holds a value.
            var kontrolleTaetigkeitType = new TKontrolleTaetigkeitType
            {
                aktenzeichen = kontrolleBase.Aktenzeichen,
                datum = kontrolleBase.StartTime,
                datumSpecified = true,
                emailErlaubenSpecified = true,
                emailErlauben = kontrolleBase.IsEmailVersand
            };
                        
            if (kontrolleBase.Vorgang != null)
            {
                kontrolleTaetigkeitType.vorgangsid = kontrolleBase.Vorgang.Code;
            }

            // datum2 is sent only when an end time exists. Otherwise both the value and its flag
            // stay unset.
            if (kontrolleBase.EndTime != null)
            {
                kontrolleTaetigkeitType.datum2 = (DateTime)kontrolleBase.EndTime;
                kontrolleTaetigkeitType.datum2Specified = true;
            }
            
            kontrolleTaetigkeitType.bemerkung = kontrolleBase.Bemerkung;
            // The report remark is appended only when it is non-empty and the license's department
            // settings allow it. For example, "A" and "B" give "A\n\n------\n\nB". A null
            // Bemerkung concatenates as empty, so the text then starts with the separator.
            if (!string.IsNullOrEmpty(kontrolleBase.AnmerkungBericht) && configurationService.GetLicenseInfo().GetFachbereichSettings().IsKontrolleSyncAnmerkungKontrollbericht)
                kontrolleTaetigkeitType.bemerkung += "\n\n------\n\n" + kontrolleBase.AnmerkungBericht;

            kontrolleTaetigkeitType.lichtbildJN = kontrolleBase.IsLichtbilderAngefertigt;
            kontrolleTaetigkeitType.lichtbildJNSpecified = true;

            kontrolleTaetigkeitType.niederschriftJN = kontrolleBase.IsNiederschriftFolgt;
            kontrolleTaetigkeitType.niederschriftJNSpecified = true;

            kontrolleTaetigkeitType.fristrelevantSpecified = true;
            kontrolleTaetigkeitType.fristrelevant = kontrolleBase.IsFristRelevant;
            // Fee fields are sent only for fee-relevant inspections. When IsGebuehrenRelevant is
            // false, gebuehrenrelevant itself stays unspecified instead of being sent as false.
            if (kontrolleBase.IsGebuehrenRelevant)
            {
                kontrolleTaetigkeitType.gebuehrenrelevantSpecified = true;
                kontrolleTaetigkeitType.gebuehrenrelevant = kontrolleBase.IsGebuehrenRelevant;

                kontrolleTaetigkeitType.gebuehrBezahltSpecified = true;
                kontrolleTaetigkeitType.gebuehrBezahlt = kontrolleBase.IsGebuehrBezahlt;

                kontrolleTaetigkeitType.belegnummer = kontrolleBase.BelegNummer;
                // A fee-relevant inspection without an amount still sends the paid flag and
                // receipt number, but no gebuehr.
                if (kontrolleBase.Gebuehr != null)
                {
                    kontrolleTaetigkeitType.gebuehrSpecified = true;
                    kontrolleTaetigkeitType.gebuehr = (double)kontrolleBase.Gebuehr;
                }
            }
            // The sample count goes out as a string, for example 3 becomes "3". With zero samples,
            // neither the count nor probenentJN is set.
            if (kontrolleBase.AnzahlEntnommeneProben > 0)
            {
                kontrolleTaetigkeitType.probenanzahl = Convert.ToString(kontrolleBase.AnzahlEntnommeneProben);
                kontrolleTaetigkeitType.probenentJN = true;
                kontrolleTaetigkeitType.probenentJNSpecified = true;
            }

            kontrolleTaetigkeitType.nichtKontrolliertSpecified = true;
            kontrolleTaetigkeitType.nichtKontrolliert = kontrolleBase.IsNichtKontrolliert;

            // An inspection marked as not carried out sends sid 0 as its activity type and does
            // not read KontrollArt. Otherwise KontrollArt must be set.
            var kontrollArt = new katalogXTType { sid = kontrolleBase.IsNichtKontrolliert ? 0L : kontrolleBase.KontrollArt.ExternalId };
            kontrolleTaetigkeitType.taetigkeitsArt = kontrollArt;

            if (kontrolleBase.WegstreckeKM != null)
            {
                kontrolleTaetigkeitType.wegstrecke = (double)kontrolleBase.WegstreckeKM;
                kontrolleTaetigkeitType.wegstreckeSpecified = true;
            }
            // The travel time and the time spent are sent as doubles only when they are present,
            // each with its own Specified flag.
            if (kontrolleBase.ZeitaufwandWegstreckeMinuten != null)
            {
                kontrolleTaetigkeitType.wegstreckeDauer = Convert.ToDouble(kontrolleBase.ZeitaufwandWegstreckeMinuten);
                kontrolleTaetigkeitType.wegstreckeDauerSpecified = true; 
            }
            
            if (kontrolleBase.ZeitaufwandMinuten != null)
            {
                kontrolleTaetigkeitType.zeitaufwand = Convert.ToDouble(kontrolleBase.ZeitaufwandMinuten);
                kontrolleTaetigkeitType.zeitaufwandSpecified = true;
            }

            // The risk assessment id is read only when HasRiskAssessment is true, so
            // RiskAssessmentResult may be null otherwise.
            if (kontrolleBase.HasRiskAssessment)
            {
                kontrolleTaetigkeitType.erzeugterisikobeurteilungid = kontrolleBase.RiskAssessmentResult.Id;
            }

            return kontrolleTaetigkeitType;
        }

        /// <summary>
        /// The output order is the responsible person, then the person present, then the structured
        /// personnel list, then names parsed from the free-text field. Unlike the authority list,
        /// this returns an empty list rather than null when nothing applies.
        /// </summary>
        private List<betriebspersonType> CreateBetriebsPersonal(KontrolleBase kontrolleBase)
        {
            var betriebspersonal = new List<betriebspersonType>();

            // The responsible person is exported only when it has a non-empty Id. The exported id
            // prefers a non-empty ExternalId and otherwise falls back to the local Id.
            if (kontrolleBase.Verantwortlicher != null && !string.IsNullOrEmpty(kontrolleBase.Verantwortlicher.Id))
            {
                betriebspersonal.Add(new betriebspersonType
                {
                    verantwortlich = true,
                    verantwortlichSpecified = true,
                    hauptverantwortlich = false,
                    hauptverantwortlichSpecified = false,
                    vorname = kontrolleBase.VerantwortlicherVorname,
                    nachname = kontrolleBase.VerantwortlicherNachname,
                    id = string.IsNullOrEmpty(kontrolleBase.Verantwortlicher.ExternalId) ? kontrolleBase.Verantwortlicher.Id : kontrolleBase.Verantwortlicher.ExternalId
                });
            }

            if (kontrolleBase.Anwesender != null && !string.IsNullOrEmpty(kontrolleBase.Anwesender.Id))
            {
                // A salutation, when present, is put before the first name with a space, so "Herr"
                // and "Max" give "Herr Max". The last name is sent unchanged.
                betriebspersonal.Add(new betriebspersonType
                {
                    vorname = (!string.IsNullOrEmpty(kontrolleBase.AnwesenderAnrede) ? kontrolleBase.AnwesenderAnrede + " " : "") + kontrolleBase.AnwesenderVorname,
                    nachname = kontrolleBase.AnwesenderNachname,
                    id = string.IsNullOrEmpty(kontrolleBase.Anwesender.ExternalId) ? kontrolleBase.Anwesender.Id : kontrolleBase.Anwesender.ExternalId,
                    isAnwesender = true,
                    isAnwesenderSpecified = true
                });
            }

            if (kontrolleBase.BetriebsPersonalList != null)
            {
                betriebspersonal.AddRange(kontrolleBase.BetriebsPersonalList.Select(personal => new betriebspersonType
                {
                    id = string.IsNullOrEmpty(personal.ExternalId) ? personal.Id : personal.ExternalId,
                    vorname = personal.Vorname,
                    nachname = personal.Nachname
                }));
            }

            // Free-text personnel is split by the base class helper. Each extracted first and last
            // name pair becomes an entry without an id.
            if (!string.IsNullOrEmpty(kontrolleBase.BetriebsPersonal))
                this.ExtractPersonalNames(kontrolleBase.BetriebsPersonal, (vname, nname) =>
                {
                    betriebspersonal.Add(new betriebspersonType
                    {
                        nachname = nname,
                        vorname = vname
                    });

                    return true;
                });

            return betriebspersonal;
        }

        /// <summary>
        /// Authority staff come first from the coded list, sending only each Code as id, then from
        /// names parsed from the free-text companion field. An empty result returns null.
        /// </summary>
        private List<begleitpersonType> CreateBehoerdenPersonal(KontrolleBase kontrolleBase)
        {
            var behoerdenpersonal = new List<begleitpersonType>();

            if (kontrolleBase.BehoerdenPersonal != null && kontrolleBase.BehoerdenPersonal.Count > 0)
            {
                kontrolleBase.BehoerdenPersonal.ForEach(bp =>
                {
                    behoerdenpersonal.Add(new begleitpersonType
                    {
                        id = bp.Code
                    });
                });
            }

            if (!string.IsNullOrEmpty(kontrolleBase.BegleitPersonal))
            {
                behoerdenpersonal = behoerdenpersonal ?? new List<begleitpersonType>();
                this.ExtractPersonalNames(kontrolleBase.BegleitPersonal, (vname, nname) =>
                {
                    behoerdenpersonal.Add(new begleitpersonType
                    {
                        nachname = nname,
                        vorname = vname
                    });

                    return true;
                });
            }
            
            return behoerdenpersonal.Count > 0 ? behoerdenpersonal : null;
        }

        /// <summary>
        /// Betriebsarten is read without a null check and must be non-null. When it is empty, null
        /// is returned so the section is left out.
        /// </summary>
        private List<betriebsartBetriebstammXTType> CreateBetriebsarten(KontrolleBase kontrolleBase)
        {
            if (kontrolleBase.Betriebsarten.Count > 0)
            {
                var betriebsarten = new List<betriebsartBetriebstammXTType>();

                kontrolleBase.Betriebsarten.ForEach(ba => betriebsarten.Add(new betriebsartBetriebstammXTType
                {
                    id = ba.ExternalId,
                    name = ba.Name
                }));

                return betriebsarten;
            }

            return null;
        }

        /// <summary>
        /// Unlike the business types, a null list of leaflets is tolerated, and both null and empty
        /// give null.
        /// </summary>
        private List<katalogXTType> CreateMerkbleatter(KontrolleBase kontrolleBase)
        {
            if (kontrolleBase.Merkblaetter != null && kontrolleBase.Merkblaetter.Count > 0)
            {
                var merkblaetter = new List<katalogXTType>();

                kontrolleBase.Merkblaetter.ForEach(mkb => merkblaetter.Add(new katalogXTType
                {
                    bez = mkb.Name,
                    sid = mkb.ExternalId
                }));

                return merkblaetter;
            }

            return null;
        }

        /// <summary>
        /// A follow-up inspection is exported only when its period converts to more than zero days.
        /// The stored date is passed along, so BuildTermin sends that date instead of the period
        /// whenever it is set.
        /// </summary>
        private terminSimpleXTType CreateNachKontrolle(KontrolleBase kontrolleBase)
        {
            if (kontrolleBase.NachkontrolleZeitraum.ConvertToDays > 0)
            {
                return this.BuildTermin(kontrolleBase.NachkontrolleZeitraum, kontrolleBase.BemerkungNachkontrolle, kontrolleBase.NachkontrolleDatum);                
            }

            return null;
        }
        
        /// <summary>
        /// No date is passed here, so the resubmission is always sent as a period.
        /// </summary>
        private terminSimpleXTType CreateWiedervorlage(KontrolleBase localKontrolle)
        {
            if (localKontrolle.WiedervorlageZeitraum.ConvertToDays > 0)
            {
                return this.BuildTermin(localKontrolle.WiedervorlageZeitraum, localKontrolle.BemerkungWiedervorlage);
            }

            return null;
        }

        /// <summary>
        /// Builds the exported areas and their points in one pass, because each point needs its
        /// area's final id after the post-processors have run. It returns null only when the
        /// inspection has no areas. If every area is skipped, two empty lists come back.
        /// </summary>
        private Tuple<List<kontrollbereichBetriebType>, List<kontrollpunktType>> CreateKontrollBereiche(KontrolleBase kontrolleBase, List<KontrollBereichPostProcessor> kbPostProcessors = null)
        {
            if (kontrolleBase.KontrollBereiche.Count > 0)
            {
                var bereiche = new List<kontrollbereichBetriebType>();
                var punkte = new List<kontrollpunktType>();
                // lfdNr numbers only business-site areas, and lfdNrPunkt numbers the exported
                // points continuously across all areas. For example, areas A (site), B (department
                // with ExternalId) and C (site) get lfdnr 1, 0 and 2.
                var lfdNr = 1;
                var lfdNrPunkt = 1;
                foreach (var kb in kontrolleBase.KontrollBereiche)
                {
                    // An area counts as a business site when it has no department external id and
                    // has a catalog area that is not the whole site. Only these areas get a
                    // running lfdnr and advance the counter.
                    var isBetrieb = (kb.BetriebsAbteilung == null || kb.BetriebsAbteilung.ExternalId == null) && kb.EntnahmeplatzCatalogEntry != null && !kb.EntnahmeplatzCatalogEntry.IsGesamteBetriebsStaette;

                    // An area is dropped when it has no name and no catalog area, or its catalog
                    // area has ExternalId 0, unless a post-processor's AllowProcessing accepts it.
                    // A dropped area exports no points and does not advance lfdNr.
                    if (string.IsNullOrEmpty(kb.Name))
                    {
                        if (kb.EntnahmeplatzCatalogEntry == null || kb.EntnahmeplatzCatalogEntry.ExternalId == 0)
                        {
                            // Wenn kein Name und kein Bereich bekannt sind, die Claims in den kbPostProcessors prüfen, bevor wir verwerfen
                            if (kbPostProcessors == null || !kbPostProcessors.Any(p => p.AllowProcessing(kb)))
                                continue;
                        }
                    }

                    var expKb = new kontrollbereichBetriebType();
                    // The id source, in order: the fixed whole-site id, then the department's
                    // ExternalId or else its Id, then the area's own Id. A post-processor may
                    // replace the result afterwards.
                    if (kb.EntnahmeplatzCatalogEntry != null && kb.EntnahmeplatzCatalogEntry.IsGesamteBetriebsStaette)
                    {
                        expKb.id = "-1";
                    }
                    else if (kb.BetriebsAbteilung != null)
                    {
                        expKb.id = kb.BetriebsAbteilung.ExternalId ?? kb.BetriebsAbteilung.Id;
                    } else
                    {
                        expKb.id = kb.Id;
                    }
                    expKb.bereichsart = kb.EntnahmeplatzCatalogEntry != null ? new katalogXTType { sid = kb.EntnahmeplatzCatalogEntry.ExternalId } : null;
                    expKb.name = kb.Name;
                    expKb.lfdnrSpecified = true;
                    expKb.lfdnr = isBetrieb ? lfdNr : 0;
                    expKb.info = kb.IsKontrolliert ? "kontrolliert" : null;

                    // Every processor is applied to every exported area. The actions themselves
                    // decide whether to change anything.
                    if (kbPostProcessors != null)
                        kbPostProcessors.ForEach(p => p.Process(kb, expKb));

                    bereiche.Add(expKb);
                    // KontrollPunkte is read without a null check, so every area needs a non-null
                    // collection.
                    if (kb.KontrollPunkte.Count > 0)
                    {
                        foreach (var kp in kb.KontrollPunkte)
                        {
                            // Only points that were checked or that record a violation are
                            // exported, and only when their catalog entry has an Id. Skipped
                            // points do not advance lfdNrPunkt.
                            if (kp.IsKontrolliert || kp.IsVerstoss)
                            {
                                if (kp.KontrollPunkteCatalogEntry != null && kp.KontrollPunkteCatalogEntry.Id != null)
                                {
                                    var expKpBase = new kontrollpunktType
                                    {
                                        /* Der qSync-Client verwendet "lfdnr" und "id", um die Verstösse re-usen zu können. Daher wird bei
                                           MCXT-SyncXT-Requests die lfdnr mitgeschickt */
                                        lfdnr = lfdNrPunkt,
                                        id = kp.Id,
                                        lfdnrSpecified = true,
                                        kontrollpunktArt = new katalogXTType { sid = kp.KontrollPunkteCatalogEntry.ExternalId },
                                        verstossBehebungsText = kp.Text != null ? kp.Text.TrimStart(new char[] { ' ', '\r', '\n' }) : kp.Text,
                                        behebungsText = kp.Behebungstext != null ? kp.Behebungstext.TrimStart(new char[] { ' ', '\r', '\n' }) : kp.Behebungstext,
                                        zuKontrollbereichid = expKb.id
                                    };

                                    // For an immediate fix, fristBis stays null and no datumBis is
                                    // sent. Otherwise the period is sent, plus the date when one
                                    // is present.
                                    if (kp.IsVerstoss)
                                    {
                                        expKpBase.verstoss = new kontrolleVerstossType
                                        {
                                            verstossJN = true,
                                            unverzueglichJNSpecified = true,
                                            unverzueglichJN = kp.IsBehebungUnverz,
                                            fristBis = !kp.IsBehebungUnverz ? this.BuildZeitraum(kp.BehebungsZeitraum) : null
                                        };

                                        if (kp.BehebungsDatum != null && !kp.IsBehebungUnverz)
                                        {
                                            expKpBase.verstoss.datumBisSpecified = true;
                                            expKpBase.verstoss.datumBis = (DateTime)kp.BehebungsDatum;
                                        }
                                    }
                                    // The point counter advances only after a point is added, so
                                    // point numbers have no gaps even when points are skipped.
                                    punkte.Add(expKpBase);
                                    lfdNrPunkt++;
                                }
                            }
                        }
                    }
                    
                    if (isBetrieb)
                    {
                        lfdNr++;
                    }
                }

                return new Tuple<List<kontrollbereichBetriebType>, List<kontrollpunktType>>(bereiche, punkte);
            }

            return null;
        }

        /// <summary>
        /// Entries without a catalog entry Id are skipped, so the result can be an empty list. null
        /// is returned only when there are no measures at all.
        /// </summary>
        private List<massnahmeType> CreateMassnahmen(KontrolleBase kontrolleBase)
        {
            if (kontrolleBase.Massnahmen.Count > 0)
            {
                var massnahmen = new List<massnahmeType>();

                foreach (var massnahme in kontrolleBase.Massnahmen)
                {
                    if (massnahme.MassnahmenCatalogEntry != null && massnahme.MassnahmenCatalogEntry.Id != null)
                    {
                        var c = new massnahmeType();
                        c.datum = massnahme.Datum;
                        c.datumSpecified = true;
                        c.id = massnahme.Id;
                        c.bemerkung = massnahme.Bemerkung;

                        // A warning fine is sent only when its amount is above zero, together with
                        // its paid flag and receipt number.
                        if (massnahme.VerwarnGeld != null && massnahme.VerwarnGeld.Value > 0.0)
                        {
                            c.verwarngeld = new verwarngeldType
                            {
                                betragSpecified = true,
                                betrag = (double)massnahme.VerwarnGeld,
                                bezahltSpecified = true,
                                bezahlt = massnahme.IsVerwarnGeldBezahlt,
                                belegnummer = massnahme.BelegNummer
                            };
                        }

                        c.owiZeichen = massnahme.OwiKennzeichen;
                        // Here ExternalId ?? Id falls back only on null, so an empty ExternalId is
                        // sent as it is. The personnel helper above also falls back on an empty
                        // one.
                        if (massnahme.Personal != null)
                        {
                            c.verantwortlichesPersonal = new betriebspersonType
                            {
                                id = massnahme.Personal.ExternalId ?? massnahme.Personal.Id
                            };
                        }

                        c.massnahmeart = new katalogXTType
                        {
                            sid = massnahme.MassnahmenCatalogEntry.ExternalId
                        };

                        // These are the Id values of the linked points, the same property that
                        // CreateKontrollBereiche writes as each point's id.
                        if (massnahme.KontrollPunkte.Count > 0)
                        {
                            c.zuVerstossids = massnahme.KontrollPunkte.Select(x => x.Id).ToList();
                        }

                        // formell is sent only when the catalog entry is formal, and otherwise it
                        // is left unspecified.
                        if (massnahme.MassnahmenCatalogEntry.IsFormell)
                        {
                            c.formellSpecified = true;
                            c.formell = true;
                        }

                        if (massnahme.StatusMassnahme != null)
                        {
                            c.massnahmeStatus = new katalogXTType
                            {
                                sid = massnahme.StatusMassnahme.ExternalId
                            };
                        }

                        massnahmen.Add(c);
                    }
                }

                return massnahmen;
            }
            return null;
        }

        /// <summary>
        /// Sends each focus topic's name and ExternalId. A null or empty list gives null.
        /// </summary>
        private List<katalogXTType> CreateSchwerpunkte(KontrolleBase kontrolleBase)
        {
            if (kontrolleBase.Schwerpunkte != null && kontrolleBase.Schwerpunkte.Count > 0)
            {
                var schwerpunkte = new List<katalogXTType>();

                kontrolleBase.Schwerpunkte.ForEach(sw => schwerpunkte.Add(new katalogXTType
                {
                    bez = sw.Name,
                    sid = sw.ExternalId
                }));

                return (schwerpunkte);
            }

            return null;
        }

        /// <summary>
        /// ExtendedPropertiesContainer is read without a null check. An empty container gives null,
        /// and otherwise the base class converts it.
        /// </summary>
        private List<extendedPropertySetType> CreateWeitereKontrolleMerkmale(KontrolleBase kontrolleBase)
        {
            if (kontrolleBase.ExtendedPropertiesContainer.Count > 0)
            {
                return this.ConvertSerializedPropertyContainerToExtendedProperties(kontrolleBase.ExtendedPropertiesContainer);
            }

            return null;
        }

        private List<string> CreateTermine(KontrolleBase kontrolleBase)
        {
            // Only completed appointments are sent, leaving out those of type KEK, and only as
            // their ExternalIds. When none qualify, the result is null.
            List<Termin> erledigteTermine = terminRepository.ListByTaetigkeit(kontrolleBase).Where(x => x.IsErledigt && x.Terminart != Termin.TerminArtType.KEK).ToList();
            if (erledigteTermine.Count > 0)
            {
                return erledigteTermine.Select(x => x.ExternalId).ToList();
            }

            return null;
        }

        /// <summary>
        /// A checklist result is exported only when its definition has columns, because the cell
        /// conversion needs them to resolve column ids. Results without columns are left out, so
        /// the returned list can be empty, and null means no results at all.
        /// </summary>
        private List<checklistResultsType> CreateChecklistResult(KontrolleBase localKontrolle)
        {
            List<checklistResultsType> checklistResultsTypes = null;
            if (localKontrolle.ChecklistResults != null && localKontrolle.ChecklistResults.Any())
            {                
                checklistResultsTypes = new List<checklistResultsType>();
                foreach (var checklistResult in localKontrolle.ChecklistResults)
                {
                    // Get the columns from the checklist definition where the result entries exist
                    if (checklistResult.ChecklistDefinition.Columns != null)
                    {
                        var checklistR = new checklistResultsType
                        {
                            externalId = checklistResult.ChecklistDefinition.ExternalId,                            
                            result = new List<checklistResultType>(),
                        };

                        // Cells are ordered by ColumnIndex before conversion. Cells that the
                        // after-maps marked with -1 are then removed, so empty text and catalog
                        // cells do not appear.
                        checklistResult.ResultEntries.ForEach(e =>
                        {
                            var res = new checklistResultType
                            {
                                id = e.Id,
                                externalId = e.ChecklistEntryDefintion.ExternalId,
                                cellResults = new List<cellResultBaseType>(e.ResultCells.OrderBy(c => c.ColumnIndex).Select(s => this.ConvertChecklistCellToTargetType(s, checklistResult.ChecklistDefinition.Columns))).Where(t => t.columnIndex != -1).ToList()
                            };

                            checklistR.result.Add(res);
                        });

                        checklistResultsTypes.Add(checklistR);
                    }
                }                
            }

            return checklistResultsTypes;
        }

        private cellResultBaseType ConvertChecklistCellToTargetType(ChecklistResultCell cell, IEnumerable<ChecklistColumnDefinition> cols)
        {
            // The map is chosen by the cell's runtime type, which is why the base map lists each
            // derived pair with Include.
            cellResultBaseType targetType = Mapper.Map(cell, cell.GetType(), typeof(cellResultBaseType)) as cellResultBaseType;
            if (targetType != null)
            {
                // columnId is found by matching the column Pos to the cell's ColumnIndex. For
                // example, a cell at index 2 takes the ColumnId of the column at Pos 2, and it
                // stays null when no column matches.
                targetType.columnId = cols.Where(col => col.Pos == cell.ColumnIndex).Select(s => s.ColumnId).FirstOrDefault();
            }

            return targetType;            
        }

        /// <summary>
        /// Same meta, surveillant and document handling as CreateKontrolleBaseType, but for the FM
        /// payload type.
        /// </summary>
        private kontrolleFMType CreateKontrolleFmType(KontrolleBase kontrolleBase)
        {            
            var fmKontrolleType = new kontrolleFMType();
            fmKontrolleType.meta = this.CreateTaetigkeitMeta(kontrolleBase);
            if (kontrolleBase.Account != null && kontrolleBase.Account.Personal != null)
            {
                fmKontrolleType.meta.surveillant = new surveillantType
                {
                    galsaniaSID = "-1",
                    firstName = kontrolleBase.Account.Personal.Vorname,
                    lastName = kontrolleBase.Account.Personal.Nachname,
                    officialPosition = kontrolleBase.Account.Personal.Dienststellung
                };
            }

            if (kontrolleBase.AttachedDocuments.Count > 0)
            {
                fmKontrolleType.meta.document = this.BuildDocuments(kontrolleBase.AttachedDocuments);
            }

            return fmKontrolleType;
        }

        private auftragFmType CreateAuftrag(FmKontrolle localKontrolle)
        {            
            // Always returns an order carrying the internal-service measure flag and the
            // AuftragId, even when AuftragId is null.
            var c = new auftragFmType
            {
                massnahmeInnenDSpecified = true,
                massnahmeInnenD = localKontrolle.IsMassnahmeInnendienst,
                id = localKontrolle.AuftragId
            };

            return c;
        }

        private List<kennzeichnungsKontrollPositionType> CreateKennzeichnungsKontrolle(FmKontrolle localKontrolle)
        {
            List<kennzeichnungsKontrollPositionType> kkTypes = null;
            // Each position is mapped with the AutoMapper map registered in the constructor. A
            // null or empty list gives null.
            if (localKontrolle.KennzeichnungsKontrollPositionList != null && localKontrolle.KennzeichnungsKontrollPositionList.Count > 0)
            {
                kkTypes = new List<kennzeichnungsKontrollPositionType>(localKontrolle.KennzeichnungsKontrollPositionList.Select(kkp =>
                {
                    var type = Mapper.Map<kennzeichnungsKontrollPositionType>(kkp);

                    // Inverkehrbringen durch Inhaber kann nicht im generischen AutoMapping abgefangen werden wegen der ID:
                    // Statt den CatalogEntries wird das Feld inverkehrbringerId mit den jeweiligen properties des Inverkehrbringers belegt
                    if (kkp.InverkehrbringerArt != null && kkp.InverkehrbringerArt.ExternalId == 99)
                    {
                        // For art ExternalId 99, the id is taken from the inspection's Betrieb,
                        // overriding the mapped value.
                        type.inverkehrbringerId = localKontrolle.Betrieb.ExternalId;
                    }

                    // For art ExternalId 98, the id is the manufacturer's Code, but only when a
                    // manufacturer is set. Otherwise the mapped value is kept.
                    if (kkp.InverkehrbringerArt != null && kkp.InverkehrbringerArt.ExternalId == 98 && kkp.Hersteller != null)
                    {
                        type.inverkehrbringerId = kkp.Hersteller.Code;
                    }

                    return type;
                }));
            }

            return kkTypes;
        }

        /// <summary>
        /// Builds a termin type according to currently available set of data members.
        /// </summary>
        private terminSimpleXTType BuildTermin(DeadLine dl, string bemerkung, DateTime? datum = null)
        {
            // An explicit date takes precedence over the period. Item receives either the DateTime
            // or the period built by BuildZeitraum.
            var terminSimpleXTType = new terminSimpleXTType();
            terminSimpleXTType.bemerkung = bemerkung;
            if (datum.HasValue)
            {
                terminSimpleXTType.Item = datum.Value;
            }
            else
            {
                terminSimpleXTType.Item = this.BuildZeitraum(dl);
            }

            return terminSimpleXTType;
        }

        /// <summary>
        /// Pairs a filter with an action for exported areas. The constructor rejects a null for
        /// either one, so both can be called without checks.
        /// </summary>
        private class KontrollBereichPostProcessor
        {
            public KontrollBereichPostProcessor(Func<KontrollBereichBase, bool> allowProcessing, Action<KontrollBereichBase, kontrollbereichBetriebType> processAction)
            {
                if (allowProcessing == null)
                    throw new ArgumentNullException("allowProcessing");
                if (processAction == null)
                    throw new ArgumentNullException("processAction");

                this.AllowProcessing = allowProcessing;
                this.Process = processAction;
            }

            /// <summary>
            /// Consulted only for areas that would otherwise be skipped for lacking a name and a
            /// catalog area. It does not restrict when Process runs.
            /// </summary>
            public Func<KontrollBereichBase, bool> AllowProcessing { get; private set; }

            /// <summary>
            /// Called for every exported area after its id, name and lfdnr are set and before its
            /// points read expKb.id.
            /// </summary>
            public Action<KontrollBereichBase, kontrollbereichBetriebType> Process { get; private set; }
        }
    }
}
