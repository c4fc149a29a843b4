/*
 * Persists risk assessment results and their positions through iBatis mapped statements, and is
 * exported to MEF as the IRiskAssessmentRepository. Store saves the account first, then inserts or
 * updates the result row, then replaces all its position rows and stores its attached documents.
 * Result reads go through InternalFind, which runs "getRiskAssessmentResults" with a parameter
 * dictionary and then fills related members from other repositories as MemberLoadOptions allow.
 * Deletion removes attached documents and files before the position rows and the result row.
 * Counts and state changes go to DomainTypeHelper with the table name set in the constructor.
 */
namespace MobileClientXT.Persistence.Repositories.Ibatis
{
    using MobileClientXT.Persistence.DBProfile;
    using MobileClientXT.Persistence.Services;
    using MobileClientXT.Domain;
    using MobileClientXT.Domain.Catalogs;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.Composition;
    using System.Linq;

    /// <summary>
    /// MEF supplies this class wherever an IRiskAssessmentRepository is imported.
    /// </summary>
    [Export(typeof(IRiskAssessmentRepository))]
    public class RiskAssessmentRepositoryIBatis : RepositoryBase, IRiskAssessmentRepository
    {
        /// <summary>
        /// Every SQL call in this class goes through this service's Mapper by mapped statement id.
        /// </summary>
        private readonly DBMappingServiceIBatis iBatisMappingService;
        private readonly IAccountRepository accountRepository;
        private readonly IGuidService guidService;
        private readonly ICatalogEntryRepository catalogEntryRepository;
        private readonly IAttachedDocumentRepository attachedDocumentRepository;
        private readonly DomainTypeHelper domainTypeHelper;
        private readonly IAttachedFileRepository attachedFileRepository;
        private readonly ITaetigkeitHistorieRepository taetigkeitHistorieRepository;
        private readonly IBetriebsartRepository betriebsartRepository;
        private IBetriebRepository betriebRepository;

        /// <summary>
        /// MEF resolves every parameter from the container, and dataBaseProfileManager is handed on
        /// to RepositoryBase.
        /// </summary>
        [ImportingConstructor]
        public RiskAssessmentRepositoryIBatis(DBMappingServiceIBatis iBatisMappingService, IGuidService guidService, 
            ICatalogEntryRepository catalogEntryRepository, IAttachedDocumentRepository attachedDocumentRepository,
            IAccountRepository accountRepository, DomainTypeHelper domainTypeHelper, 
            IBetriebRepository betriebRepository, IBetriebsartRepository betriebsartRepository, IDataBaseProfileManager dataBaseProfileManager,
            ITaetigkeitHistorieRepository taetigkeitHistorieRepository, IAttachedFileRepository attachedFileRepository)
            : base(dataBaseProfileManager)
        {
            this.iBatisMappingService = iBatisMappingService;
            this.guidService = guidService;
            this.catalogEntryRepository = catalogEntryRepository;
            this.attachedDocumentRepository = attachedDocumentRepository;
            this.accountRepository = accountRepository;
            this.domainTypeHelper = domainTypeHelper;
            this.betriebRepository = betriebRepository;
            this.betriebsartRepository = betriebsartRepository;
            this.attachedFileRepository = attachedFileRepository;
            this.taetigkeitHistorieRepository = taetigkeitHistorieRepository;
            // CountOpen, CountTransmitted, CountUnfinished and SetState pass this table name to
            // DomainTypeHelper.
            this.BaseTableName = "RISIKO_BEWERTUNGEN";
        }

        public void Store(RiskAssessmentResult riskAssessmentResult)
        {
            // The account is stored first, and the returned instance replaces the reference, so
            // the result points at the persisted account before its own row is written.
            riskAssessmentResult.Account = this.accountRepository.Store(riskAssessmentResult.Account);
            // A null or empty Id marks a new result: it gets a generated id and both timestamps
            // before the insert.
            if (String.IsNullOrEmpty(riskAssessmentResult.Id))
            {
                riskAssessmentResult.Id = guidService.GenerateNormalizedGuid();
                riskAssessmentResult.UpdatedOn = DateTime.Now;
                riskAssessmentResult.CreatedOn = DateTime.Now;
                this.iBatisMappingService.Mapper.Insert("insertRiskAssessmentResult", riskAssessmentResult);
            }
            else
            {
                riskAssessmentResult.UpdatedOn = DateTime.Now;
                this.iBatisMappingService.Mapper.Update("updateRiskAssessmentResult", riskAssessmentResult);
                // Old positions are removed so the loop below can insert the current list again.
                // Without this the positions would double, because StoreRiskAssessmentPosition
                // always inserts with a new id.
                this.DeletePositionsByRiskAsessment(riskAssessmentResult); //Bemerkung: delete and reinsert is ok here because the sequence Id are never differs
            }

            // On both paths every position is inserted fresh, in list order, and linked to this
            // result.
            foreach (var riskAssessmentPosiion in riskAssessmentResult.RiskAssessmentPositions)
            {
                this.StoreRiskAssessmentPosition(riskAssessmentPosiion, riskAssessmentResult);
            }
            // Documents are stored under the result Id, which is set by now even for a new result.
            attachedDocumentRepository.StoreMany(riskAssessmentResult.AttachedDocuments, riskAssessmentResult.Id);
        }

        public void Delete(RiskAssessmentResult riskAssessmentResult)
        {
            // Attached documents are keyed by the internal Id, whatever the ExternalId is.
            this.attachedDocumentRepository.DeleteByOwner(riskAssessmentResult.Id);            

            // Attached files are owned by the ExternalId when one is set. Without it, files under
            // the internal Id are deleted only when ExistsExternalId finds no external id for that
            // Id.
            if (riskAssessmentResult.ExternalId != null)
            {
                this.attachedFileRepository.DeleteByOwner(riskAssessmentResult.ExternalId);
            }
            else if (!ExistsExternalId(riskAssessmentResult.Id))
            {
                attachedFileRepository.DeleteByOwner(riskAssessmentResult.Id);
            }
            
            // Position rows go before the result row. This is the same statement
            // DeletePositionsByRiskAsessment uses.
            this.iBatisMappingService.Mapper.Delete("deleteRiskAssessmentResultPositionsByRiskAssessment", riskAssessmentResult);
            this.iBatisMappingService.Mapper.Delete("deleteRiskAssessmentResult", riskAssessmentResult);
        }

        /// <summary>
        /// Deletes TRANSMITTED results matched by the "b4Date" parameter. How the date is compared
        /// is left to the mapped statement.
        /// </summary>
        public void DeleteB4Date(DateTime date, Action<TaetigkeitBase> removeAssociations = null)
        {
            IDictionary<string, object> queryParams = new Dictionary<string, object>();
            queryParams.Add("b4Date", date);
            queryParams.Add("state", MutableState.TRANSMITTED);

            IList<RiskAssessmentResult> list = this.InternalFind(queryParams, new MemberLoadOptions<RiskAssessmentResult>(false));
            foreach (var riskAssmntRes in list)
            {
                this.Delete(riskAssmntRes);
                // The optional callback gets each result after its rows are deleted, so the caller
                // can remove its own associations.
                if (removeAssociations != null)
                {
                    removeAssociations(riskAssmntRes);
                }
            }
        }

        /// <summary>
        /// Deletes every result of the Betrieb. The state filter is added only when a state is
        /// given, so a null state deletes them all.
        /// </summary>
        public void DeleteByBetrieb(Betrieb betrieb, MutableState? state = null)
        {
            IDictionary<string, object> queryParams = new Dictionary<string, object>();
            queryParams.Add("betriebId", betrieb.Id);
            if (state.HasValue)
            {
                queryParams.Add("state", state);
            }

            IList<RiskAssessmentResult> list = this.InternalFind(queryParams, new MemberLoadOptions<RiskAssessmentResult>(false));
            foreach (var riskAssmntRes in list)
            {
                this.Delete(riskAssmntRes);
            }
        }

        /// <summary>
        /// A null id returns null without a query.
        /// </summary>
        public RiskAssessmentResult FindById(string id, MemberLoadOptions<RiskAssessmentResult> memberLoadOptions = null)
        {

            if (id != null)
            {
                IList<RiskAssessmentResult> resultList = this.InternalFind(new Dictionary<string, object>(){
                            {"RiskAssessmentId", id}
                }, memberLoadOptions);
                // Exactly one row is required. A null list, zero rows or several rows all throw,
                // for example two rows with the same id.
                if (resultList != null && resultList.Count == 1)
                {
                    return resultList[0];
                }
                throw new Exception("internal error in RiskAssessmentResult.FindByID: RiskAssessmentResult not found or not unique :" + id);
            }
            return null;
        }

        /// <summary>
        /// Returns null, not an empty list, when the Kontrolle or its Id is null.
        /// </summary>
        public IList<RiskAssessmentResult> ListByKontrolle(KontrolleBase kontrolle)
        {
            if (kontrolle != null && kontrolle.Id != null)
            {
                return this.InternalFind(new Dictionary<string, object>(){
                            {"kontrolleId", kontrolle.Id}
                }, new MemberLoadOptions<RiskAssessmentResult>(true));
            }
            return null;
        }

        /// <summary>
        /// Same null rule as ListByKontrolle, but with MemberLoadOptions(false) instead of true.
        /// </summary>
        public IList<RiskAssessmentResult> ListByBetrieb(Betrieb betrieb)
        {
            if (betrieb != null && betrieb.Id != null)
            {
                return this.InternalFind(new Dictionary<string, object>(){
                            {"betriebId", betrieb.Id}
                }, new MemberLoadOptions<RiskAssessmentResult>(false));
            }
            return null;
        }

        /// <summary>
        /// Unlike ListByBetrieb there is no null check: betrieb.Id is read directly, so betrieb
        /// must not be null.
        /// </summary>
        public IList<RiskAssessmentResult> ListByBetriebAndState(Betrieb betrieb, MutableState[] states)
        {
            return this.InternalListByState(states, new[] { new Tuple<string, object>("betriebId", betrieb.Id)});
        }

        public void CreateTaetigkeitHistory(RiskAssessmentResult taetigkeit)
        {
            // Records the result in the activity history under the ltLmRisikobeurteilung type.
            // SetState calls this on transmission.
            taetigkeitHistorieRepository.CreateByTaetigkeitAndStore(taetigkeit, TaetigkeitType.ltLmRisikobeurteilung);
        }

        /// <summary>
        /// Filters by the states Transferable gives for Betrieb details. AddIgnoreMember keeps
        /// RisikoBetriebsart from being loaded, and the other members load as usual.
        /// </summary>
        public IList<RiskAssessmentResult> ListValidByBetriebWithDetails(Betrieb betrieb)
        {
            var states = Transferable.GetValidStatesForBetriebsDetails();
            var queryParameters = new[] { new Tuple<string, object>("betriebId", betrieb.Id) };

            return this.InternalListByState(states, queryParameters,
                new MemberLoadOptions<RiskAssessmentResult>().AddIgnoreMember(r => r.RisikoBetriebsart));
        }

        /// <inheritdoc />
        public List<Tuple<RiskAssessmentResult, List<Tuple<string, List<RiskAssessmentPositon>>>>> ListValidByBetriebWithViewOptimizedDetails(Betrieb betrieb)
        {
            var riskAssesmentList = new List<Tuple<RiskAssessmentResult, List<Tuple<string, List<RiskAssessmentPositon>>>>>();

            // Results are sorted newest Datum first before grouping.
            var riskAssessmentResults = this.ListValidByBetriebWithDetails(betrieb)
                .OrderByDescending(o => o.Datum)
                .ToList();
            IEnumerable<Tuple<string, List<RiskAssessmentPositon>>> groupedRiskAssessmentPositions;

            foreach (var riskAssessment in riskAssessmentResults)
            {
                // GroupBy keeps groups in the order their first position appears. Positions with
                // group names A, B, A give [(A, [p1, p3]), (B, [p2])]. This needs
                // RiskAssessmentPositions loaded, and the options above do not ignore it.
                groupedRiskAssessmentPositions = riskAssessment.RiskAssessmentPositions.GroupBy(
                    pos => { return pos.GroupName; }
                    ).Select(g => new Tuple<string, List<RiskAssessmentPositon>>(g.Key, g.ToList()));

                riskAssesmentList.Add(new Tuple<RiskAssessmentResult, List<Tuple<string, List<RiskAssessmentPositon>>>>
                      (riskAssessment, groupedRiskAssessmentPositions.ToList())
                    );
            }

            return riskAssesmentList;
        }

        /// <summary>
        /// Returns null for a null Betrieb or Id, and also when the query returns no rows.
        /// </summary>
        public RiskAssessmentResult FindLastByBetrieb(Betrieb betrieb, MutableState[] states = null)
        {
            if (betrieb != null && betrieb.Id != null)
            {
                RiskAssessmentResult riskAssmntRes = null;
                var queryParams = new Dictionary<String, object>
                {
                    { "betriebId", betrieb.Id },
                    { "orderByDatumDesc", true },
                };
                // An empty states array is treated like null, so no state filter is added.
                if (states != null && states.Count() > 0)
                {
                    queryParams.Add("states", this.domainTypeHelper.ConvertStatesToSqlInValues(states));
                }
                // "orderByDatumDesc" asks the mapped statement to sort, and FirstOrDefault then
                // takes the top row as the last result.
                var result = this.InternalFind(queryParams, new MemberLoadOptions<RiskAssessmentResult>(true));
                if (result != null)
                {
                    riskAssmntRes = result.FirstOrDefault();
                }
                return riskAssmntRes;
            }
            return null;
        }

        public IList<RiskAssessmentResult> ListByState(MutableState state)
        {
            return this.InternalListByState(new[] { state });
        }

        public IList<RiskAssessmentResult> ListByState(MutableState[] states)
        {
            return this.InternalListByState(states);
        }


        /// <summary>
        /// The states become one SQL IN value string under "states". Any extra name and value
        /// tuples are merged into the same dictionary by AddTuplesToDict.
        /// </summary>
        private IList<RiskAssessmentResult> InternalListByState(MutableState[] states, Tuple<string, object>[] queryParameter = null, MemberLoadOptions<RiskAssessmentResult> memberLoadOptions = null)
        {
            IDictionary<string, object> queryParams = new Dictionary<string, object>();
            string sqlValues = this.domainTypeHelper.ConvertStatesToSqlInValues(states);
            queryParams.Add("states", sqlValues);
            this.AddTuplesToDict(queryParameter, queryParams);
            return this.InternalFind(queryParams, memberLoadOptions);
        }

        /// <summary>
        /// Null options fall back to MemberLoadOptions(true).
        /// </summary>
        private IList<RiskAssessmentResult> InternalFind(IDictionary<string, object> queryParams, MemberLoadOptions<RiskAssessmentResult> memberLoadOptions = null)
        {
            var result = this.iBatisMappingService.Mapper.QueryForList<RiskAssessmentResult>("getRiskAssessmentResults", queryParams);
            if (result != null)
            {
                if (memberLoadOptions == null)
                {
                    memberLoadOptions = new MemberLoadOptions<RiskAssessmentResult>(true);
                }
                // Each member loader is passed as a delegate, so its repository lookup runs only
                // when LoadAndAssignMember invokes it.
                foreach (var riskAssmntRes in result)
                {
                    // The loaders read the Id of the member the query already mapped, so that
                    // member must exist with its Id set when its loader runs.
                    this.LoadAndAssignMember(riskAssmntRes, r => r.Betrieb, memberLoadOptions, () =>
                        this.betriebRepository.FindById(riskAssmntRes.Betrieb.Id));
                    this.LoadAndAssignMember(riskAssmntRes, r => r.RisikoBeurteilungsartenCatalogEntry, memberLoadOptions, () =>
                            this.catalogEntryRepository.FindById<RisikoBeurteilungsartenCatalogEntry>(riskAssmntRes.RisikoBeurteilungsartenCatalogEntry.Id));
                    this.LoadAndAssignMember(riskAssmntRes, r => r.RisikoKlassenCatalogEntry, memberLoadOptions, () => 
                            this.catalogEntryRepository.FindById<RisikoKlassenCatalogEntry>(riskAssmntRes.RisikoKlassenCatalogEntry.Id));
                    this.LoadAndAssignMember(riskAssmntRes, r => r.RisikoBetriebsart, memberLoadOptions, () =>
                            this.betriebsartRepository.FindById(riskAssmntRes.RisikoBetriebsart.Id));
                    // The queried positions are copied into a new List before they are assigned.
                    this.LoadAndAssignMember(riskAssmntRes, r => r.RiskAssessmentPositions, memberLoadOptions, () => 
                        new List<RiskAssessmentPositon>(this.FindRiskPositionByRiskAssessmentID(riskAssmntRes.Id)));
                    this.LoadAndAssignMember(riskAssmntRes, r => r.AttachedDocuments, memberLoadOptions, 
                        () => this.attachedDocumentRepository.FindByOwner(riskAssmntRes.Id));
                    // CalcMethod2CatalogEntry is looked up with the RisikoKlassenCatalogEntry
                    // type.
                    this.LoadAndAssignMember(riskAssmntRes, r => r.CalcMethod2CatalogEntry, memberLoadOptions, () =>
                            this.catalogEntryRepository.FindById<RisikoKlassenCatalogEntry>(riskAssmntRes.CalcMethod2CatalogEntry.Id));
                }
            }
            return result;
        }

        public int CountOpen()
        {
            // "Open" here means results in the UNFINISHED state.
            return this.domainTypeHelper.CountByState(this.BaseTableName, true, new[] { MutableState.UNFINISHED });
        }

        public int CountTransmitted()
        {
            return this.domainTypeHelper.CountByState(this.BaseTableName, true, new[] { MutableState.TRANSMITTED });
        }

        public int CountUnfinished()
        {
            // Unlike CountOpen, this counts every state Transferable counts as unfinished, not
            // only UNFINISHED.
            return this.domainTypeHelper.CountByState(this.BaseTableName, true, Transferable.GetUnfinishedStates());
        }

        #region helper methods for iBatis SQL statements

        /// <summary>
        /// Always assigns a new id and both timestamps, overwriting any existing values, then
        /// inserts. The parent result goes into the same argument so the mapped statement can link
        /// the position to it.
        /// </summary>
        public void StoreRiskAssessmentPosition(RiskAssessmentPositon riskAssessmentPosition, RiskAssessmentResult riskAssessmentResult)
        {            
            riskAssessmentPosition.Id = guidService.GenerateNormalizedGuid();
            riskAssessmentPosition.UpdatedOn = DateTime.Now;
            riskAssessmentPosition.CreatedOn = DateTime.Now;

            IDictionary<string, object> argument = new Dictionary<string, object>();
            argument.Add("riskAssessmentPosition", riskAssessmentPosition);
            argument.Add("riskAssessmentResult", riskAssessmentResult);

            this.iBatisMappingService.Mapper.Insert("insertRiskAssessmentResultPosition", argument);
        }

        /// <summary>
        /// Uses the same "RiskAssessmentId" key as FindById, but against the positions statement.
        /// </summary>
        private IList<RiskAssessmentPositon> FindRiskPositionByRiskAssessmentID(string riskAssessmentID)
        {
            var argument = new Dictionary<string, object>();
            argument.Add("RiskAssessmentId", riskAssessmentID);
            return this.iBatisMappingService.Mapper.QueryForList<RiskAssessmentPositon>("getRiskAssessmentPositions", argument);
        }

        /// <summary>
        /// Store calls this before it inserts the positions again.
        /// </summary>
        public void DeletePositionsByRiskAsessment(RiskAssessmentResult riskAssessmentResult)
        {
            this.iBatisMappingService.Mapper.Delete("deleteRiskAssessmentResultPositionsByRiskAssessment", riskAssessmentResult);
        }

        public void SetState(RiskAssessmentResult riskAssessment, MutableState state, string stateText = null)
        {
            // The state is written first. The history entry is added only for TRANSMITTED, so
            // other states leave the history untouched.
            this.domainTypeHelper.SetTransferableState(this.BaseTableName, riskAssessment, state, stateText);

            if (state == MutableState.TRANSMITTED)
            {
                this.CreateTaetigkeitHistory(riskAssessment);
            }
        }

        public IList<RiskAssessmentResult> ListAll()
        {
            throw new NotImplementedException();
        }
        #endregion

        #region unused methods
        public void DeleteAll()
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
