/*
 * Persists hygiene sample-plan positions through the shared base repository and adds two link
 * tables: catalog examination goals (PPLAN_POS_CAT_UZIELE) and hygiene materials
 * (PPLAN_POS_HYG_MATERIAL). Store writes the position first, then rebuilds its goal links and
 * stores and links its materials. Delete removes the goal links before the base deletes the
 * position. Loading runs the base query, then fills the sample type, goals and materials for each
 * position. When the license enables open partial-sample counting, it also reloads each sampling
 * with its partial samples.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using MobileClientXT.Domain;
using MobileClientXT.Domain.Catalogs;
using MobileClientXT.Persistence.DBProfile;
using MobileClientXT.Persistence.Repositories;
using MobileClientXT.Persistence.Search;
using MobileClientXT.Persistence.Services;
using NLog;

namespace MobileClientXT.Persistence.Repositories.Ibatis.Probenplan
{
    /// <summary>
    /// Registered for MEF composition under the repository interface, so consumers import it by
    /// that contract.
    /// </summary>
    [Export(typeof(IHygProbenplanPositionRepository))]
    public class HygProbenplanPositionRepositoryIBatis : ProbenplanBaseRepositoryIBatis<HygProbenplanPosition>,
        IHygProbenplanPositionRepository
    {
        private static Logger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Collaborators used by the overrides below; several are also handed to the base
        /// constructor.
        /// </summary>
        private readonly DomainTypeHelper domainTypeHelper;
        private readonly ICatalogEntryRepository catalogEntryRepository;
        private readonly IHygMaterialRepository materialRepository;
        private readonly IHygProbenahmeRepository probenahmeRepository;
        private readonly IConfigurationService configurationService;

        /// <summary>
        /// Creates a new instance of <see cref="HygProbenplanPositionRepositoryIBatis"/>.
        /// </summary>
        [ImportingConstructor]
        public HygProbenplanPositionRepositoryIBatis(DBMappingServiceIBatis iBatisMappingService,
                                                    DomainTypeHelper domainTypeHelper,
                                                    ICatalogEntryRepository catalogEntryRepository,
                                                    IBetriebRepository betriebRepository,
                                                    IORMappingService orMappingService,
                                                    IGuidService guidService,
                                                    ISearchItemEvaluator searchItemEvaluator,
                                                    IHygMaterialRepository hygMaterialRepository,
                                                    IHygProbenahmeRepository hygProbenahmeRepository,
                                                    IConfigurationService configurationService,
                                                    IDataBaseProfileManager dataBaseProfileManager)
            : base(iBatisMappingService, domainTypeHelper, catalogEntryRepository, betriebRepository, guidService,
                searchItemEvaluator, dataBaseProfileManager)
        {
            this.domainTypeHelper = domainTypeHelper;
            this.catalogEntryRepository = catalogEntryRepository;
            this.materialRepository = hygMaterialRepository;
            this.configurationService = configurationService;
            this.probenahmeRepository = hygProbenahmeRepository;

            // Table and mapped-statement ids that the inherited members use; they are assigned
            // after the base constructor has finished.
            ProbenPlanTableId = "HYG_PROBENPLAN_POSITIONEN";
            GetAllProbenplanPositions = "getAllHygProbenplanPositions";
            GetAllProbenplanPositionIds = "getAllHygProbenplanPositionIds";
            DeleteProbenplanPositionQueryId = "deleteHygProbenplanPosition";
            InsertProbenPlanPosition = "insertHygProbenplanPosition";
            UpdateProbenPlanPosition = "updateHygProbenplanPosition";
        }


        public override void Store(HygProbenplanPosition probenplanPosition)
        {
            // Runs before the association calls so the position row exists when link rows
            // referencing PROBENPLAN_POSITIONEN_ID are written.
            base.Store(probenplanPosition);

            // The final true clears existing goal links first, so the link table mirrors the
            // current list; a goal removed from the list disappears on the next Store. The copy
            // widens the goals to the DomainType element type the helper takes.
            domainTypeHelper.CreateMultipleDomainObjectAssociations(probenplanPosition,
                new List<DomainType>(probenplanPosition.UntersuchungsZiele),
                "PPLAN_POS_CAT_UZIELE", // tablename.
                "PROBENPLAN_POSITIONEN_ID", // fkOfLocationDomainObjectKey
                "CAT_UZIELE_ID", // fkOfForeignDomainObjectKey.
                true); // delete associations before creation


            // Materials are stored as objects of their own and then linked to this position
            // through the material link table.
            materialRepository.StoreAndAssociateWithDomainObject(probenplanPosition.Materialien, probenplanPosition,
                "PPLAN_POS_HYG_MATERIAL", "PROBENPLAN_POSITIONEN_ID");
        }

        public override void Delete(HygProbenplanPosition probenplanPosition)
        {
            // Goal links are removed before the base delete, so no link row is left pointing at
            // the deleted position.
            domainTypeHelper.DeleteAllAssociationsForDomainObject(probenplanPosition,
                "PPLAN_POS_CAT_UZIELE", // associationLinkerTableName
                "PROBENPLAN_POSITIONEN_ID"); // fkOfLocationDomainObjectKey

            base.Delete(probenplanPosition);
        }

        protected override IList<HygProbenplanPosition> InternalLoad(Dictionary<string, object> parameters, MemberLoadOptions<HygProbenplanPosition> memberLoadOptions = null)
        {
            IList<HygProbenplanPosition> results = base.InternalLoad(parameters, memberLoadOptions);

            // A null argument is replaced with options built with true; the base load above still
            // received the original null.
            if (memberLoadOptions == null) memberLoadOptions = new MemberLoadOptions<HygProbenplanPosition>(true);

            foreach (HygProbenplanPosition ppp in results)
            {
                //Laden der Probenart
                LoadAndAssignMember(ppp, p => p.Probenart, memberLoadOptions, () => catalogEntryRepository.FindById<HygProbenartenCatalogEntry>(ppp.Probenart != null ? ppp.Probenart.Id : null));
                
                //Laden der Untersuchungsziele
                LoadAndAssignMember(ppp, p => p.UntersuchungsZiele, memberLoadOptions, () => new List<UntersuchungsZieleCatalogEntry>(domainTypeHelper.FindAllAssociationsForBaseDomainObject<UntersuchungsZieleCatalogEntry>(ppp, "PPLAN_POS_CAT_UZIELE", "PROBENPLAN_POSITIONEN_ID", "CAT_UZIELE_ID", i => catalogEntryRepository.FindById<UntersuchungsZieleCatalogEntry>(i))));

                //Laden der Materialien               
                ppp.Materialien = new List<HygMaterial>(domainTypeHelper.FindAllAssociationsForBaseDomainObject<HygMaterial>(
                    ppp, "PPLAN_POS_HYG_MATERIAL", "PROBENPLAN_POSITIONEN_ID", "HYG_MATERIAL_ID", i => materialRepository.FindById(i, null)));

                //IsCountTeilproben Prüfung
                ppp.IsCountTeilproben = configurationService.GetLicenseInfo().GetFachbereichSettings().IsOpenTeilprobenCount;
                // The flag comes from the license's department settings, so every position in this
                // load gets the same value.
                if (ppp.IsCountTeilproben)
                {
                    // Each sampling is replaced in place by a fresh load that includes its partial
                    // samples, keeping list order. An index loop is used because elements are
                    // assigned.
                    for (int j = 0; j < ppp.Probenahmen.Count; j++)
                    {
                        ppp.Probenahmen[j] = probenahmeRepository.FindById(ppp.Probenahmen[j].Id, new MemberLoadOptions<HygProbenahme>().AddExclusiveMember(pnt => pnt.Teilprobenahmen));
                    }
                }
            }
            return results;
        }
    }
}
