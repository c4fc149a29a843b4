/*
 * Reads and writes hygiene sampling records on top of the shared sampling base repository and
 * handles the hygiene-specific link tables itself. Store writes the base row, then the
 * examination-goal links, an optional sample-plan-position link and the sub-samples. Delete clears
 * the examination-goal links and the linked sub-samples before the base delete. FindById loads the
 * base record and then fills catalog entries and sub-samples as the member load options allow. The
 * injected sub-sample repository is shared by all three paths.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using MobileClientXT.Domain;
using MobileClientXT.Domain.Catalogs;
using MobileClientXT.Persistence.DBProfile;
using MobileClientXT.Persistence.Services;

namespace MobileClientXT.Persistence.Repositories.Ibatis.Probenahme
{
    /// <summary>
    /// The class is registered with MEF under two contracts, so consumers of either interface
    /// receive this implementation.
    /// </summary>
    [Export(typeof(IHygProbenahmeRepository))]
    [Export(typeof(INonGenericBasicRepository))]
    public class HygProbenahmeRepositoryIBatis : ProbenahmeBaseRepositoryIBatis<Domain.HygProbenahme>, IHygProbenahmeRepository, INonGenericBasicRepository
    {
        /// <summary>
        /// Handles the sub-samples that Store, Delete and FindById reach through the
        /// PROBENAHMEN_HYG_TEILPROBENAHMEN link table.
        /// </summary>
        private readonly IHygTeilProbenahmeRepository hygieneTeilprobenRepository;

        /// <summary>
        /// All dependencies except the sub-sample repository go to the base class, together with
        /// the table name HYG_PROBENAHMEN and the five mapped statement names it uses for listing,
        /// existence checks, insert, update and delete.
        /// </summary>
        [ImportingConstructor]
        public HygProbenahmeRepositoryIBatis(DBMappingServiceIBatis batisMappingService, IGuidService guidService, ICatalogEntryRepository catalogEntryRepository, IBetriebRepository betriebRepository, IAttachedDocumentRepository attachedDocumentRepository, IAccountRepository accountRepository, DomainTypeHelper domainTypeHelper, IBezugsquellenRepository bezugsquellenRepository, IBetriebsartRepository betriebsartRepository, IHygTeilProbenahmeRepository hygTeilProbenahmeRepository, IBetriebsPersonalRepository betriebsPersonalRepository, IDataBaseProfileManager dataBaseProfileManager, ITaetigkeitHistorieRepository taetigkeitHistorieRepository, IAttachedFileRepository attachedFileRepository)
            : base(batisMappingService, dataBaseProfileManager, domainTypeHelper, accountRepository, attachedDocumentRepository, bezugsquellenRepository, betriebsartRepository, betriebRepository, betriebsPersonalRepository, catalogEntryRepository, attachedFileRepository, taetigkeitHistorieRepository, "HYG_PROBENAHMEN", "listAllHygProbenahmen", "existsHygProbenahme", "insertHygProbenahme", "updateHygProbenahme", "deleteHygProbenahme")
        {
            hygieneTeilprobenRepository = hygTeilProbenahmeRepository;
        }

        /// <summary>
        /// Filters by the Betrieb and the valid detail states, sorts newest StartTime first, and
        /// then reloads each result through FindById. Betrieb is skipped on reload because the
        /// caller already holds it. Three matches lead to three more FindById calls, each with its
        /// own catalog and sub-sample lookups.
        /// </summary>
        public IList<Domain.HygProbenahme> ListValidByBetriebWithDetails(Betrieb betrieb)
        {
            return
                ListByBetriebAndState(betrieb, Transferable.GetValidStatesForBetriebsDetails()).
                    OrderByDescending(p => p.StartTime).
                    Select(
                        p =>
                        FindById(p.Id,
                                 new MemberLoadOptions<HygProbenahme>().AddIgnoreMember(i => i.Betrieb))).ToList();
        }

        /// <summary>
        /// Delegates to the base overload with the fixed activity type ltLmProbenahme.
        /// </summary>
        public void CreateTaetigkeitHistory(Domain.HygProbenahme taetigkeit)
        {
            CreateTaetigkeitHistory(taetigkeit, TaetigkeitType.ltLmProbenahme);
        }

        public override void Store(Domain.HygProbenahme hygProbenahme)
        {
            // The base row is written before any link row, because each link row refers to this
            // record through PROBENAHMEN_ID.
            base.Store(hygProbenahme);
            
            // The examination goals are copied into a List<DomainType> because the helper takes
            // the base type.
            DomainTypeHelper.CreateMultipleDomainObjectAssociations(hygProbenahme,
                                                                    new List<DomainType>(hygProbenahme.UntersuchungsZiele),
                                                                    "PROBENAHMEN_CAT_UZIELE",
                                                                    "PROBENAHMEN_ID",
                                                                    "CAT_UZIELE_ID",
                                                                    true);
            // A sample-plan link is written only when both the position and its Id are set.
            // Otherwise this call adds no PPLAN_POS_PROBENAHMEN row.
            if ((hygProbenahme.ProbenplanPosition != null) && (hygProbenahme.ProbenplanPosition.Id != null))
            {
                DomainTypeHelper.CreateMultipleDomainObjectAssociations(hygProbenahme,
                                                                        new List<DomainType>
                                                                            {
                                                                                new DomainType
                                                                                    {
                                                                                        // The helper needs only the Id, so an Id-only
                                                                                        // DomainType stands in for the position.
                                                                                        Id = hygProbenahme.ProbenplanPosition.Id
                                                                                    }
                                                                            },
                                                                        "PPLAN_POS_PROBENAHMEN",
                                                                        "PROBENAHMEN_ID",
                                                                        "PROBENPLAN_POSITIONEN_ID",
                                                                        true);
            }
            
            // Stores each sub-sample and links it to this record through the join table, keyed by
            // PROBENAHMEN_ID.
            hygieneTeilprobenRepository.StoreAndAssociateWithDomainObject(hygProbenahme.Teilprobenahmen, hygProbenahme, "PROBENAHMEN_HYG_TEILPROBENAHMEN", "PROBENAHMEN_ID");
        }

        public override void Delete(Domain.HygProbenahme hygProbenahme)
        {
            // Link cleanup runs only for a non-null record with a non-empty Id. base.Delete is
            // still called in every case.
            if ((hygProbenahme != null) && (!string.IsNullOrEmpty(hygProbenahme.Id)))
            {
                DomainTypeHelper.DeleteAllAssociationsForDomainObject(hygProbenahme, "PROBENAHMEN_CAT_UZIELE", "PROBENAHMEN_ID");
                // Each linked sub-sample id is passed to the sub-sample repository's Delete as an
                // object that carries only that Id.
                DomainTypeHelper.DeleteAllAssociatedObjectsByDomainObject(hygProbenahme, "PROBENAHMEN_HYG_TEILPROBENAHMEN", "PROBENAHMEN_ID", "HYG_TEIL_PROBENAHME_ID", i => hygieneTeilprobenRepository.Delete(new HygTeilProbenahme{Id = i}));
            }
            base.Delete(hygProbenahme);
        }

        public override Domain.HygProbenahme FindById(string id, MemberLoadOptions<Domain.HygProbenahme> memberLoadOptions = null)
        {
            // When the base finds no record, the null result is returned without any member
            // loading.
            var hygProbenahme = base.FindById(id, memberLoadOptions);
            if (hygProbenahme != null)
            {
                if (memberLoadOptions == null)
                {
                    // If the caller gave no options, an options object built with true is used, so
                    // each LoadAndAssignMember call below has options to check.
                    memberLoadOptions = new MemberLoadOptions<HygProbenahme>(true);
                }
                // Focus entries are read through PROBENAHMEN_CAT_P_SCHWERPUNKTE. Each id is
                // resolved as a HygPSchwerpunkteCatalogEntry but assigned to a
                // PSchwerpunkteCatalogEntry list.
                LoadAndAssignMember(hygProbenahme, p => p.Schwerpunkte, memberLoadOptions,
                                    () => DomainTypeHelper.FindAllAssociationsForBaseDomainObject
                                              <PSchwerpunkteCatalogEntry>(
                                                  hygProbenahme,
                                                  "PROBENAHMEN_CAT_P_SCHWERPUNKTE",
                                                  "PROBENAHMEN_ID",
                                                  "CAT_P_SCHWERPUNKTE_ID",
                                                  idc => catalogEntryRepository
                                                             .FindById<HygPSchwerpunkteCatalogEntry>(idc)));
                // The Probenart reference on the freshly loaded object supplies the id, which is
                // resolved to the full catalog entry. A null reference passes a null id.
                LoadAndAssignMember(hygProbenahme, p => p.Probenart, memberLoadOptions,
                                    () => catalogEntryRepository
                                              .FindById<HygProbenartenCatalogEntry>(
                                                  hygProbenahme.Probenart != null
                                                      ? hygProbenahme.Probenart.Id
                                                      : null));
                // This reads the same PROBENAHMEN_CAT_UZIELE table that Store writes and Delete
                // clears.
                LoadAndAssignMember(hygProbenahme, p => p.UntersuchungsZiele, memberLoadOptions,
                                    () => DomainTypeHelper.FindAllAssociationsForBaseDomainObject
                                              <UntersuchungsZieleCatalogEntry>(
                                                  hygProbenahme,
                                                  "PROBENAHMEN_CAT_UZIELE",
                                                  "PROBENAHMEN_ID",
                                                  "CAT_UZIELE_ID",
                                                  idc =>
                                                  catalogEntryRepository
                                                      .FindById<UntersuchungsZieleCatalogEntry>(idc)));
                // Same id-to-entry resolution as Probenart, applied to the delivery location.
                LoadAndAssignMember(hygProbenahme, p => p.AnlieferOrt, memberLoadOptions,
                                    () => catalogEntryRepository.FindById<AnlieferOrteCatalogEntry>(hygProbenahme.AnlieferOrt != null ? hygProbenahme.AnlieferOrt.Id : null));
                // Sub-samples are loaded through the sub-sample repository's FindById, so their
                // own members load according to that repository.
                LoadAndAssignMember(hygProbenahme, p => p.Teilprobenahmen, memberLoadOptions,
                                    () =>
                                    DomainTypeHelper.FindAllAssociationsForBaseDomainObject<HygTeilProbenahme>(
                                        hygProbenahme, "PROBENAHMEN_HYG_TEILPROBENAHMEN",
                                        "PROBENAHMEN_ID",
                                        "HYG_TEIL_PROBENAHME_ID",
                                        idc =>
                                        hygieneTeilprobenRepository.FindById(idc)));
            }
            return hygProbenahme;
        }
    }
}
