/*
 * Stores, deletes and loads NrkpProbenplanPosition objects through iBatis by extending
 * ProbenplanBaseRepositoryIBatis, which handles the position row through the table id and
 * statement ids set in the constructor. Store lets the base write the row first, then writes link
 * rows for substance groups and investigation goals, and stores the materials and links them.
 * Delete runs the other way: link rows and owned materials go first, and the row goes last.
 * InternalLoad takes the rows the base loads and fills their catalog references, link-table
 * collections and materials through the injected repositories and DomainTypeHelper.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq.Expressions;
using MobileClientXT.Domain;
using MobileClientXT.Domain.Catalogs;
using MobileClientXT.Persistence.DBProfile;
using MobileClientXT.Persistence.Search;
using MobileClientXT.Persistence.Services;
using NLog;

namespace MobileClientXT.Persistence.Repositories.Ibatis.Probenplan
{
    /// <summary>
    /// MEF exports this class under INrkpProbenplanPositionRepository, so importers get it by that
    /// interface.
    /// </summary>
    [Export(typeof(INrkpProbenplanPositionRepository))]
    public class NrkpProbenplanPositionRepositoryIBatis : ProbenplanBaseRepositoryIBatis<NrkpProbenplanPosition>, INrkpProbenplanPositionRepository
    {
        /// <summary>
        /// Copies of the services also handed to the base class, kept so the overrides below can
        /// call them directly.
        /// </summary>
        private readonly DBMappingServiceIBatis iBatisMappingService;
        private readonly IGuidService guidService;
        private readonly DomainTypeHelper domainTypeHelper;
        private readonly ICatalogEntryRepository catalogEntryRepository;
        private readonly INrkpMaterialRepository nrkpMaterialRepository;
        private readonly IBetriebRepository betriebRepository;
        private readonly IORMappingService orMappingService;
        private readonly ISearchItemEvaluator searchItemEvaluator;

        private static Logger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// MEF builds the repository through this constructor and supplies each parameter from its
        /// container.
        /// </summary>
        [ImportingConstructor]
        public NrkpProbenplanPositionRepositoryIBatis(
            DBMappingServiceIBatis iBatisMappingService,
            DomainTypeHelper domainTypeHelper,
            ICatalogEntryRepository catalogEntryRepository,
            IBetriebRepository betriebRepository,
            IORMappingService orMappingService,
            IGuidService guidService,
            ISearchItemEvaluator searchItemEvaluator,
            INrkpMaterialRepository nrkpMaterialRepository,
            IDataBaseProfileManager dataBaseProfileManager)
            : base(iBatisMappingService, domainTypeHelper, catalogEntryRepository, betriebRepository, guidService, searchItemEvaluator, dataBaseProfileManager)
        {
            this.iBatisMappingService = iBatisMappingService;
            this.domainTypeHelper = domainTypeHelper;
            this.catalogEntryRepository = catalogEntryRepository;
            this.betriebRepository = betriebRepository;
            this.nrkpMaterialRepository = nrkpMaterialRepository;
            this.guidService = guidService;
            this.orMappingService = orMappingService;
            this.searchItemEvaluator = searchItemEvaluator;

            // The base class uses this table name for the position rows.
            ProbenPlanTableId = "NRKP_PROBENPLAN_POSITIONEN";

            // These name mapped iBatis statements that the base class runs for its load, id,
            // delete, insert and update operations.
            GetAllProbenplanPositions = "getAllNrkpProbenplanPositions";
            GetAllProbenplanPositionIds = "getAllNrkpProbenplanPositionIds";
            DeleteProbenplanPositionQueryId = "deleteNrkpProbenplanPosition";
            InsertProbenPlanPosition = "insertNrkpProbenplanPosition";
            UpdateProbenPlanPosition = "updateNrkpProbenplanPosition";
        }

        public override void Store(NrkpProbenplanPosition probenplanPosition)
        {
            // The base writes the position row first, so the association calls below have a stored
            // position to link to.
            base.Store(probenplanPosition);

            // The collection is copied into a List<DomainType> to match the helper's parameter
            // type.
            domainTypeHelper.CreateMultipleDomainObjectAssociations(probenplanPosition, new List<DomainType>(probenplanPosition.Stoffgruppen), "PPLAN_POS_CAT_STOFFGRUPPEN", "PROBENPLAN_POSITIONEN_ID", "CAT_STOFFGRUPPEN_ID", true);
            domainTypeHelper.CreateMultipleDomainObjectAssociations(probenplanPosition, new List<DomainType>(probenplanPosition.UntersuchungsZiele), "PPLAN_POS_CAT_UZIELE", "PROBENPLAN_POSITIONEN_ID", "CAT_UZIELE_ID", true);
            // Each material is stored and linked to this position through its link table.
            nrkpMaterialRepository.StoreAndAssociateWithDomainObject(probenplanPosition.Materialien, probenplanPosition, "PPLAN_POS_NRKP_MATERIAL", "PROBENPLAN_POSITIONEN_ID");
        }

        public override void Delete(NrkpProbenplanPosition probenplanPosition)
        {
            // Only the link rows are removed here; the catalog entries they point to stay.
            domainTypeHelper.DeleteAllAssociationsForDomainObject(probenplanPosition, "PPLAN_POS_CAT_STOFFGRUPPEN", "PROBENPLAN_POSITIONEN_ID");
            domainTypeHelper.DeleteAllAssociationsForDomainObject(probenplanPosition, "PPLAN_POS_CAT_UZIELE", "PROBENPLAN_POSITIONEN_ID");
            // The position's own materials go with it, as a new Store replaces them.
            domainTypeHelper.DeleteAllAssociatedObjectsByDomainObject(probenplanPosition, "PPLAN_POS_NRKP_MATERIAL", "PROBENPLAN_POSITIONEN_ID", "NRKP_MATERIAL_ID", i => nrkpMaterialRepository.Delete(new NrkpMaterial { Id = i }));
            // The material link rows are dropped after the material objects they reference have
            // been deleted.
            domainTypeHelper.DeleteAllAssociationsForDomainObject(probenplanPosition, "PPLAN_POS_NRKP_MATERIAL", "PROBENPLAN_POSITIONEN_ID");
            // The link rows for substance groups, investigation goals and materials are removed
            // before the position row itself, so none of them is left referring to a position
            // that no longer exists.
            base.Delete(probenplanPosition);
        }

        protected override IList<NrkpProbenplanPosition> InternalLoad(Dictionary<string, object> parameters, MemberLoadOptions<NrkpProbenplanPosition> memberLoadOptions = null)
        {
            IList<NrkpProbenplanPosition> resultList = base.InternalLoad(parameters, memberLoadOptions);
            // With no options given, a new options object built with true is used, so
            // LoadAndAssignMember always gets a non-null object.
            if (memberLoadOptions == null)
            {
                memberLoadOptions = new MemberLoadOptions<NrkpProbenplanPosition>(true);
            }

            foreach (NrkpProbenplanPosition ppp in resultList)
            {
                // The lookup uses the id on the Probenart left by the base load and passes null
                // when there is none.
                LoadAndAssignMember(ppp, p => p.Probenart, memberLoadOptions, () => catalogEntryRepository.FindById<NrkpProbenartenCatalogEntry>(ppp.Probenart != null ? ppp.Probenart.Id : null));
                // Schwerpunkte are read from their link table, with each id resolved as
                // NrkpPSchwerpunkteCatalogEntry and the list typed as PSchwerpunkteCatalogEntry.
                LoadAndAssignMember(ppp, p => p.Schwerpunkte, memberLoadOptions, () => new List<PSchwerpunkteCatalogEntry>(domainTypeHelper.FindAllAssociationsForBaseDomainObject<PSchwerpunkteCatalogEntry>(ppp, "PPLAN_POS_CAT_P_SCHWERPUNKTE", "PROBENPLAN_POSITIONEN_ID", "CAT_P_SCHWERPUNKTE_ID", i => catalogEntryRepository.FindById<NrkpPSchwerpunkteCatalogEntry>(i))));
                LoadAndAssignMember(ppp, p => p.Stoffgruppen, memberLoadOptions, () => new List<StoffgruppeCatalogEntry>(domainTypeHelper.FindAllAssociationsForBaseDomainObject<StoffgruppeCatalogEntry>(ppp, "PPLAN_POS_CAT_STOFFGRUPPEN", "PROBENPLAN_POSITIONEN_ID", "CAT_STOFFGRUPPEN_ID", i => catalogEntryRepository.FindById<StoffgruppeCatalogEntry>(i))));
                LoadAndAssignMember(ppp, p => p.UntersuchungsZiele, memberLoadOptions, () => new List<UntersuchungsZieleCatalogEntry>(domainTypeHelper.FindAllAssociationsForBaseDomainObject<UntersuchungsZieleCatalogEntry>(ppp, "PPLAN_POS_CAT_UZIELE", "PROBENPLAN_POSITIONEN_ID", "CAT_UZIELE_ID", i => catalogEntryRepository.FindById<UntersuchungsZieleCatalogEntry>(i))));
                // Materialien are assigned directly rather than through LoadAndAssignMember, so
                // memberLoadOptions has no effect on them.
                ppp.Materialien = new List<NrkpMaterial>(domainTypeHelper.FindAllAssociationsForBaseDomainObject<NrkpMaterial>(ppp, "PPLAN_POS_NRKP_MATERIAL", "PROBENPLAN_POSITIONEN_ID", "NRKP_MATERIAL_ID", i => nrkpMaterialRepository.FindById(i)));
            }

            // The list the base returned is given back with its items filled in place.
            return resultList;
        }
    }
}
