/*
 * Stores, loads and deletes inspection records (Kontrollen) together with their nested
 * Kontrollbereiche and Kontrollpunkte. Most of the work runs through mapped statements whose ids
 * and table names sit in protected fields; report properties, owner lookups, Verstoss counts and
 * state listing use direct SQL over the base connection. Reads go from the kontrolle row to its
 * bereiche and then to each bereich's punkte, and a single load then fills related objects from
 * the injected repositories as far as the load options allow. Storing an existing kontrolle
 * updates its row and rebuilds its bereiche, punkte, massnahmen and checklist results. Deleting
 * clears dependent rows, join tables and attached files before it removes the kontrolle row
 * itself.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Dapper;
using MobileClientXT.Domain;
using MobileClientXT.Domain.Catalogs;
using MobileClientXT.Domain.Checklists;
using MobileClientXT.Domain.External;
using MobileClientXT.Persistence.DBProfile;
using MobileClientXT.Persistence.Services;
using Newtonsoft.Json;

namespace MobileClientXT.Persistence.Repositories.Ibatis.Kontrolle
{
    /// <summary>
    /// Shared persistence logic for kontrolle variants, generic over the concrete kontrolle,
    /// bereich and punkt types. The statement ids and table names differ per variant, while the
    /// association tables and the dependent repositories are common to all.
    /// </summary>
    public class KontrolleBaseRepositoryIBatis : RepositoryBase
    {
        /// <summary>
        /// Its Mapper runs every mapped statement id used below: list, find, insert, update and
        /// delete.
        /// </summary>
        protected readonly DBMappingServiceIBatis iBatisMappingService;
        protected readonly IAccountRepository accountRepository;
        protected readonly IGuidService guidService;
        protected readonly DomainTypeHelper domainTypeHelper;
        protected readonly IBetriebRepository betriebRepository;
        protected readonly IMassnahmeRepository massnahmeRepository;
        protected readonly IBetriebsartRepository betriebsartRepository;
        protected readonly IAttachedDocumentRepository attachedDocumentRepository;
        protected readonly ITerminRepository terminRepository;
        protected readonly ICatalogEntryRepository catalogEntryRepository;
        protected readonly IBetriebsPersonalRepository betriebsPersonalRepository;
        protected readonly IBetriebsAbteilungRepository betriebsAbteilungRepository;
        protected readonly IChecklistResultRepository checklistResultRepository;
        protected readonly IORMappingService orMappingService;
        protected readonly IAttachedFileRepository attachedFileRepository;

        /// <summary>
        /// Mapped statement ids and table names read by the Internal methods. None of them is
        /// assigned in this class, so each must be set before the method that reads it runs.
        /// </summary>
        protected string ListByBetriebIBatisQueryId;
        protected string ListByStateIBatisQueryId;
        protected string DeleteIBatisQueryId;
        protected string FindKontrollBereicheByKontrolleIBatisQueryId;
        protected string FindAllKontrollPunkteByKontrollBereichIBatisQueryId;
        protected string DeleteKontrollBereichIBatisQueryId;
        /// <summary>
        /// Punkt and bereich table names and the punkt-to-bereich foreign key column are
        /// concatenated straight into the SQL text of GetOwnerInfoKontrollpunkt and
        /// KontrolleHasVerstoss, and are passed to the domain helper when bereiche are deleted.
        /// </summary>
        protected string KontrollPunkteTableName;
        protected string KontrollPunkteTableForeignKeyKontrollBereiche;
        protected string KontrollBereicheTableName;
        protected string DeleteKontrollPunktIBatisQueryId;
        protected string StoreKontrollBereichIBatisQueryId;
        protected string StoreKontrollPunktIBatisQueryId;
        protected string InsertKontrolleIBatisQueryId;
        protected string UpdateKontrolleIBatisQueryId;
        protected string FindKontrolleByIdIBatisQueryId;

        protected const string ATTACHEMENTS_JOIN_TABLE = "KONTROLLEN_DOCUMENTS";
        /// <summary>
        /// The six association tables from here down each link a kontrolle through
        /// DEFAULT_KONTROLLE_ID_JOIN_FIELD. All of them appear in DeleteAssociations, in the load
        /// path of InternalFindById and in the store path of InternalStore, so adding a table means
        /// touching all three places.
        /// </summary>
        protected const string KONTROLLE_BETRIEBSARTEN_TABLE_NAME = "KONTROLLEN_BETRIEBSARTEN";
        protected const string KONTROLLEN_CAT_MERKB_TABLE_NAME = "KONTROLLEN_CAT_MERKB";
        protected const string KONTROLLEN_CAT_K_SCHW_TABLE_NAME = "KONTROLLEN_CAT_K_SCHWERPKTE";
        protected const string KONTROLLEN_CAT_BEPER_TABLE_NAME = "KONTROLLEN_CAT_BEPER";
        protected const string KONTROLLEN_BETRIEBSPERSONAL_TABLE_NAME = "KONTROLLEN_BETRIEBSPERSONAL";
        protected const string KONTROLLEN_CAT_QM_AAW_TABLE_NAME = "KONTROLLEN_CAT_QM_AAW";
        protected const string DEFAULT_KONTROLLE_ID_JOIN_FIELD = "KONTROLLEN_ID";

        /// <summary>
        /// Column name shared by the Schwerpunkte load in InternalFindById and the Schwerpunkte
        /// store in InternalStore.
        /// </summary>
        private const string CAT_K_SCHWERPUNKTE_ID = "CAT_K_SCHWERPUNKTE_ID";

        /// <summary>
        /// Takes only dependencies; the connection profile goes to RepositoryBase, which supplies
        /// DataBaseProfileManager and BaseTableName for the direct SQL below.
        /// </summary>
        public KontrolleBaseRepositoryIBatis(DBMappingServiceIBatis iBatisMappingService, IGuidService guidService, IAccountRepository accountRepository, DomainTypeHelper domainTypeHelper, IBetriebRepository betriebRepository, IMassnahmeRepository massnahmeRepository, IBetriebsartRepository betriebsartRepository, IBetriebsPersonalRepository betriebsPersonalRepository, IAttachedDocumentRepository attachedDocumentRepository, ITerminRepository terminRepository, ICatalogEntryRepository catalogEntryRepository, IBetriebsAbteilungRepository betriebsAbteilungRepository, IORMappingService orMappingService, IChecklistResultRepository checklistResultRepository, IDataBaseProfileManager dataBaseProfileManager, IAttachedFileRepository attachedFileRepository)
            : base(dataBaseProfileManager)
        {
            this.iBatisMappingService = iBatisMappingService;
            this.guidService = guidService;
            this.accountRepository = accountRepository;
            this.domainTypeHelper = domainTypeHelper;
            this.betriebRepository = betriebRepository;
            this.massnahmeRepository = massnahmeRepository;
            this.betriebsartRepository = betriebsartRepository;
            this.betriebsPersonalRepository = betriebsPersonalRepository;
            this.attachedDocumentRepository = attachedDocumentRepository;
            this.terminRepository = terminRepository;
            this.catalogEntryRepository = catalogEntryRepository;
            this.betriebsAbteilungRepository = betriebsAbteilungRepository;
            this.orMappingService = orMappingService;
            this.checklistResultRepository = checklistResultRepository;
            this.attachedFileRepository = attachedFileRepository;

            // Pairs of (join table, kontrolle id column) that InternalDelete clears one by one;
            // the order here is the order of deletion.
            DeleteAssociations = new List<Tuple<string, string>>
                                 {
                                     new Tuple<string, string>(KONTROLLE_BETRIEBSARTEN_TABLE_NAME, DEFAULT_KONTROLLE_ID_JOIN_FIELD),
                                     new Tuple<string, string>(KONTROLLEN_CAT_BEPER_TABLE_NAME, DEFAULT_KONTROLLE_ID_JOIN_FIELD),
                                     new Tuple<string, string>(KONTROLLEN_CAT_K_SCHW_TABLE_NAME, DEFAULT_KONTROLLE_ID_JOIN_FIELD),
                                     new Tuple<string, string>(KONTROLLEN_CAT_MERKB_TABLE_NAME, DEFAULT_KONTROLLE_ID_JOIN_FIELD),
                                     new Tuple<string, string>(KONTROLLEN_BETRIEBSPERSONAL_TABLE_NAME, DEFAULT_KONTROLLE_ID_JOIN_FIELD),
                                     new Tuple<string, string>(KONTROLLEN_CAT_QM_AAW_TABLE_NAME, DEFAULT_KONTROLLE_ID_JOIN_FIELD)
                                 };
        }

        /// <summary>
        /// Loads all Kontrollen, Kontrollbereiche and Kontrollpunkte for a certain betrieb without loading details for each object (only loading associations on a lower level, eg. Kontrolle with bereich including punkte, but not bereich itself with it's data and punkte with it's data)
        /// </summary>
        /// <typeparam name="TTargetType"></typeparam>
        /// <param name="betrieb"></param>
        /// <returns></returns>
        protected IList<TTargetType> InternalListByBetrieb<TTargetType>(Betrieb betrieb, Tuple<string, object>[] queryParameter = null)
        {
            // A null betrieb or a betrieb without an id yields null, not an empty list, so callers
            // must check the result for null.
            if (betrieb != null && betrieb.Id != null)
            {
                IDictionary<string, object> queryParams = new Dictionary<string, object>();

                queryParams.Add("betriebId", betrieb.Id);

                // Extra parameters are merged after betriebId into the same dictionary the mapped
                // list statement receives.
                AddTuplesToDict(queryParameter, queryParams);

                return iBatisMappingService.Mapper.QueryForList<TTargetType>(ListByBetriebIBatisQueryId, queryParams);
            }
            return null;
        }

        /// <summary>
        /// Lists kontrolles by state(s). Loads NO details for kontroll, kontrollbereiche and kontrollpunkte!
        /// </summary>
        /// <typeparam name="TTargetType"></typeparam>
        /// <param name="states"></param>
        /// <returns></returns>
        protected IList<TTargetType> InternalListByState<TTargetType>(MutableState[] states, params Tuple<string, object>[] queryParameter)
        {
            IDictionary<string, object> queryParams = new Dictionary<string, object>();
            // The states are rendered into one string of SQL IN values and passed as the "states"
            // parameter, not as a list.
            string statesString = domainTypeHelper.ConvertStatesToSqlInValues(states);
            queryParams.Add("states", statesString);

            AddTuplesToDict(queryParameter, queryParams);

            return iBatisMappingService.Mapper.QueryForList<TTargetType>(ListByStateIBatisQueryId, queryParams);
        }

        /// <summary>
        /// Builds the betrieb's kontrollen in valid detail states, newest StartTime first. Each
        /// kontrolle keeps only the bereiche that are kontrolliert, and each of those keeps only
        /// the punkte that are kontrolliert or a Verstoss. The taetigkeitType argument is not read
        /// here.
        /// </summary>
        protected IList<TKontrollType> InternalListValidByBetriebWithDetails<TKontrollType, TKontrollBereichType, TKontrollPunktType>(Betrieb betrieb, TaetigkeitType taetigkeitType) where TKontrollType : KontrolleBase where TKontrollBereichType : KontrollBereichBase where TKontrollPunktType : KontrollPunktBase
        {
            MutableState[] validBetriebsDetailStates = Transferable.GetValidStatesForBetriebsDetails();
            // The betrieb filter rides along as an extra query parameter of the state listing, so
            // the same ListByStateIBatisQueryId statement must accept an optional betriebId.
            List<TKontrollType> result = InternalListByState<TKontrollType>(validBetriebsDetailStates, new[] { new Tuple<string, object>("betriebId", betrieb.Id) })
                .OrderByDescending(k => k.StartTime)
                // each kontrolles bereiche (only those which are actually kontrolliert), but without punkte
                .Select(k => k.With(kontrolle =>
                                     {
                                         // Bereiche come back with all their punkte loaded, one
                                         // punkt query per bereich. Filtering happens in memory
                                         // afterwards; for example, a bereich with three punkte of
                                         // which one is kontrolliert and one is a Verstoss keeps
                                         // two of them.
                                         kontrolle.KontrollBereiche = InternalFindAllKontrollBereicheByKontrolle<TKontrollBereichType, TKontrollPunktType>(kontrolle).Where(kb => kb.IsKontrolliert).Select(kb => kb.With(kontrollBereich =>
                                         {
                                             // each bereiches data (only kontrollpunkte wich are actually kontrolliert or are verstoss)
                                             kontrollBereich.KontrollPunkte = kontrollBereich.KontrollPunkte.Where(kp => kp.IsKontrolliert || kp.IsVerstoss).ToList();
                                             return kontrollBereich;
                                         })).Cast<KontrollBereichBase>().ToList();
                                         return kontrolle;
                                     })).ToList();

            return result;
        }

        /// <summary>
        /// Loads a kontrolle by id with its kontrollbereiche (and their kontrollpunkte), massnahmen, betrieb, account,
        /// associated catalog entries, personnel, documents and checklist results, as far as the load options allow
        /// (none given: all). Null for a null id or when no kontrolle has this id.
        /// </summary>
        protected TKontrollType InternalFindById<TKontrollType, TKontrollBereichType, TKontrollPunktType>(string id, TaetigkeitType taetigkeitType, MemberLoadOptions<TKontrollType> memberLoadOptions = null) where TKontrollType : KontrolleBase where TKontrollBereichType : KontrollBereichBase where TKontrollPunktType : KontrollPunktBase
        {
            // A null id short-circuits before any query runs; an unknown id returns null after the
            // find.
            if (id == null)
            {
                return null;
            }

            TKontrollType kontrolle = iBatisMappingService.Mapper.QueryForObject<TKontrollType>(FindKontrolleByIdIBatisQueryId, new Dictionary<string, object> { { "id", id } });
            if (kontrolle == null)
            {
                return null;
            }

            // With no options given, every member is loaded; the true argument is taken as
            // load-all.
            if (memberLoadOptions == null)
            {
                memberLoadOptions = new MemberLoadOptions<TKontrollType>(true);
            }

            // Account, Betrieb, Verantwortlicher and Anwesender arrive from the find as stubs
            // whose Id is used to fetch the full object. A missing stub leaves the member null.
            LoadAndAssignMember(kontrolle, k => k.Account, memberLoadOptions, () => kontrolle.Account != null ? accountRepository.FindById(kontrolle.Account.Id) : null);
            LoadAndAssignMember(kontrolle, k => k.Betrieb, memberLoadOptions, () => kontrolle.Betrieb != null ? betriebRepository.FindById(kontrolle.Betrieb.Id) : null);
            // Reuses the bereich loader, so every bereich carries its full punkt list here,
            // unfiltered.
            LoadAndAssignMember(kontrolle, k => k.KontrollBereiche, memberLoadOptions,
                () => InternalFindAllKontrollBereicheByKontrolle<TKontrollBereichType, TKontrollPunktType>(kontrolle).Cast<KontrollBereichBase>().ToList());
            LoadAndAssignMember(kontrolle, k => k.Massnahmen, memberLoadOptions, () => massnahmeRepository.ListByKontrolle(kontrolle, taetigkeitType).ToList());
            LoadAndAssignMember(kontrolle, k => k.Verantwortlicher, memberLoadOptions,
                () => kontrolle.Verantwortlicher != null ? betriebsPersonalRepository.FindById(kontrolle.Verantwortlicher.Id) : null);
            LoadAndAssignMember(kontrolle, k => k.Anwesender, memberLoadOptions,
                () => kontrolle.Anwesender != null ? betriebsPersonalRepository.FindById(kontrolle.Anwesender.Id) : null);
            // Each join-table load reads the ids stored in the named column for this kontrolle and
            // resolves each id through the given repository lookup.
            LoadAndAssignMember(kontrolle, k => k.Betriebsarten, memberLoadOptions,
                () => domainTypeHelper.FindAllAssociationsForBaseDomainObject(kontrolle, KONTROLLE_BETRIEBSARTEN_TABLE_NAME, DEFAULT_KONTROLLE_ID_JOIN_FIELD, "BETRIEBSARTEN_ID", betriebsartRepository.FindById).ToList());
            LoadAndAssignMember(kontrolle, k => k.Merkblaetter, memberLoadOptions,
                () => domainTypeHelper.FindAllAssociationsForBaseDomainObject(kontrolle, KONTROLLEN_CAT_MERKB_TABLE_NAME, DEFAULT_KONTROLLE_ID_JOIN_FIELD, "CAT_MERKBLAETTER_ID", catalogEntryRepository.FindById<MerkblaetterCatalogEntry>).ToList());
            LoadAndAssignMember(kontrolle, k => k.QmArbeitsAnweisungen, memberLoadOptions,
                () => domainTypeHelper.FindAllAssociationsForBaseDomainObject(kontrolle, KONTROLLEN_CAT_QM_AAW_TABLE_NAME, DEFAULT_KONTROLLE_ID_JOIN_FIELD, "CAT_QM_AAW_ID", catalogEntryRepository.FindById<QmArbeitsAnweisungenCatalogEntry>).ToList());
            LoadAndAssignMember(kontrolle, k => k.Schwerpunkte, memberLoadOptions,
                () => domainTypeHelper.FindAllAssociationsForBaseDomainObject(kontrolle, KONTROLLEN_CAT_K_SCHW_TABLE_NAME, DEFAULT_KONTROLLE_ID_JOIN_FIELD, CAT_K_SCHWERPUNKTE_ID, catalogEntryRepository.FindById<KSchwerpunkteCatalogEntry>).ToList());
            LoadAndAssignMember(kontrolle, k => k.BehoerdenPersonal, memberLoadOptions,
                () => domainTypeHelper.FindAllAssociationsForBaseDomainObject(kontrolle, KONTROLLEN_CAT_BEPER_TABLE_NAME, DEFAULT_KONTROLLE_ID_JOIN_FIELD, "CAT_BEHOERDEN_PERSONAL_ID", catalogEntryRepository.FindById<BehoerdenPersonalCatalogEntry>).ToList());
            LoadAndAssignMember(kontrolle, k => k.BetriebsPersonalList, memberLoadOptions,
                () => domainTypeHelper.FindAllAssociationsForBaseDomainObject(kontrolle, KONTROLLEN_BETRIEBSPERSONAL_TABLE_NAME, DEFAULT_KONTROLLE_ID_JOIN_FIELD, "BETRIEBSPERSONAL_ID", bpId => betriebsPersonalRepository.FindById(bpId)).ToList());
            // Documents and checklist results are looked up by the kontrolle id as owner, not
            // through a join table.
            LoadAndAssignMember(kontrolle, k => k.AttachedDocuments, memberLoadOptions, () => attachedDocumentRepository.FindByOwner(kontrolle.Id));
            LoadAndAssignMember(kontrolle, k => k.ChecklistResults, memberLoadOptions, () => checklistResultRepository.ListByKontrolleId(kontrolle.Id));

            return kontrolle;
        }

        /// <summary>
        /// Set once in the constructor; the setter is private, but the list itself stays mutable.
        /// </summary>
        protected List<Tuple<string, string>> DeleteAssociations { get; private set; }

        /// <summary>
        /// Deletes a kontrolle, including treatment of deletion of all associated kontrollbereiche and it's kontrollpunkte
        /// </summary>
        /// <typeparam name="TKontrollBereichType"></typeparam>
        /// <typeparam name="TKontrollPunktType"></typeparam>
        /// <param name="kontrolle"></param>
        protected virtual void InternalDelete<TKontrollBereichType, TKontrollPunktType>(KontrolleBase kontrolle) where TKontrollBereichType : KontrollBereichBase where TKontrollPunktType : KontrollPunktBase
        {
            // Precondition: the kontrolle must already be persisted. Without an id, none of the
            // owner- and join-based deletes below could match its rows.
            if (string.IsNullOrEmpty(kontrolle.Id))
            {
                throw new InvalidOperationException("Kontrolle hat keine ID DAS DARF NICH SO!!!! 20141013142914");
            }

            // Checklist results go first; the null second argument differs from InternalStore,
            // which passes the kontrolle's current results.
            checklistResultRepository.DeleteByKontrolle(kontrolle.Id, null);

            // Clears every join-table row pointing at this kontrolle, in DeleteAssociations order.
            foreach (Tuple<string, string> deleteAssociation in DeleteAssociations)
            {
                domainTypeHelper.DeleteAllAssociationsForDomainObject(kontrolle, deleteAssociation.Item1, deleteAssociation.Item2);
            }

            attachedDocumentRepository.DeleteByOwner(kontrolle.Id);
            // Attached files are owned by the ExternalId when the kontrolle has one. Otherwise
            // they are deleted by Id only when ExistsExternalId reports no external record for
            // that id.
            if (kontrolle.ExternalId != null)
            {
                attachedFileRepository.DeleteByOwner(kontrolle.ExternalId);
            }
            else if (!ExistsExternalId(kontrolle.Id))
            {
                attachedFileRepository.DeleteByOwner(kontrolle.Id);
            }

            // Massnahmen are removed before the bereiche, since they refer to kontrollpunkte.
            massnahmeRepository.DeleteAllByTaetigkeit(kontrolle);

            // Passes true, so attached files of every kontrollpunkt are deleted along with the
            // punkte rows.
            this.DeleteKontrollBereicheByKontrolle<TKontrollBereichType, TKontrollPunktType>(kontrolle, true);
            terminRepository.ReleaseAssociationWithTaetigkeit(kontrolle);

            // The kontrolle row is deleted last, after every row and association that refers to
            // its id.
            iBatisMappingService.Mapper.Delete(DeleteIBatisQueryId, kontrolle);
        }

        /// <summary>
        /// Finds all KontrollBereiche including loading the list of kontrollpunkte for each bereich
        /// </summary>
        /// <typeparam name="TKontrollBereichType"></typeparam>
        /// <typeparam name="TKontrollPunktType"></typeparam>
        /// <param name="kontrolle"></param>
        /// <returns></returns>
        private IList<TKontrollBereichType> InternalFindAllKontrollBereicheByKontrolle<TKontrollBereichType, TKontrollPunktType>(KontrolleBase kontrolle) where TKontrollBereichType : KontrollBereichBase where TKontrollPunktType : KontrollPunktBase
        {
            // The bereich query is keyed by "kontrolleId"; each bereich's punkte are then fetched
            // separately, one query per bereich.
            IDictionary<string, object> queryParams = new Dictionary<string, object>();

            queryParams.Add("kontrolleId", kontrolle.Id);

            IList<TKontrollBereichType> kontrollBereichList = iBatisMappingService.Mapper.QueryForList<TKontrollBereichType>(FindKontrollBereicheByKontrolleIBatisQueryId, queryParams);

            if (kontrollBereichList != null)
            {
                foreach (TKontrollBereichType kontrollBereich in kontrollBereichList)
                {
                    IList<TKontrollPunktType> kontrollPunkte = FindAllKontrollPunkteByKontrollBereich<TKontrollPunktType>(kontrollBereich);
                    // When the punkt query returns null, the bereich keeps whatever KontrollPunkte
                    // list it was mapped with.
                    if (kontrollPunkte != null)
                    {
                        //this is necessary to convert the IList<T> which can not be set by reference
                        kontrollBereich.KontrollPunkte = new List<KontrollPunktBase>(kontrollPunkte);
                    }
                }
            }
            // The list is returned as the mapper produced it, including a null result.
            return kontrollBereichList;
        }

        /// <summary>
        /// Finds all Kontrollpunkte for the kontrollbereich
        /// </summary>
        /// <typeparam name="TKontrollPunktType"></typeparam>
        /// <param name="kontrollBereich"></param>
        /// <returns></returns>
        private IList<TKontrollPunktType> FindAllKontrollPunkteByKontrollBereich<TKontrollPunktType>(KontrollBereichBase kontrollBereich) where TKontrollPunktType : KontrollPunktBase
        {
            IDictionary<string, object> queryParams = new Dictionary<string, object>();
            queryParams.Add("kontrollBereichId", kontrollBereich.Id);
            // Punkte are selected by the "kontrollBereichId" parameter.
            return iBatisMappingService.Mapper.QueryForList<TKontrollPunktType>(FindAllKontrollPunkteByKontrollBereichIBatisQueryId, queryParams);
        }

        /// <summary>
        /// Deletes a kontrollbereich
        /// </summary>
        /// <typeparam name="TKontrollBereichType"></typeparam>
        /// <typeparam name="TKontrollPunktType"></typeparam>
        /// <param name="kontrolleBase"></param>
        /// <param name="deleteAttached"></param>
        private void DeleteKontrollBereicheByKontrolle<TKontrollBereichType, TKontrollPunktType>(KontrolleBase kontrolleBase, bool deleteAttached = true) where TKontrollBereichType : KontrollBereichBase where TKontrollPunktType : KontrollPunktBase
        {
            // Loads the bereiche with their punkte only to obtain the bereich objects to delete;
            // the punkt lists are not used, because punkt ids are re-read per bereich in
            // DeleteKontrollBereich.
            IList<TKontrollBereichType> kontrollBereiche = InternalFindAllKontrollBereicheByKontrolle<TKontrollBereichType, TKontrollPunktType>(kontrolleBase);
            foreach (TKontrollBereichType kontrollBereich in kontrollBereiche)
            {
                // The deleteAttached flag is passed through to every punkt, so one call decides
                // for the whole kontrolle.
                DeleteKontrollBereich(kontrollBereich, deleteAttached);
            }
        }

        /// <summary>
        /// Removes kontrollbereich and all associated kontrollpunkte
        /// </summary>
        /// <param name="kontrollBereich">the domain object to delete</param>
        private void DeleteKontrollBereich(KontrollBereichBase kontrollBereich, bool deleteAttached)
        {
            // For each punkt id read from the punkt table through the bereich foreign key, the
            // callback deletes that punkt. It wraps the id in a fresh LmKontrollPunkt carrying
            // nothing but the id.
            domainTypeHelper.DeleteAllAssociatedObjectsByDomainObject(kontrollBereich,
                                                                      KontrollPunkteTableName,
                                                                      KontrollPunkteTableForeignKeyKontrollBereiche,
                                                                      "ID",
                                                                      i => DeleteKontrollPunkt(new LmKontrollPunkt { Id = i }, deleteAttached)
                                                                 );
            // The bereich row is removed only after its punkte.
            iBatisMappingService.Mapper.Delete(DeleteKontrollBereichIBatisQueryId, kontrollBereich);
        }

        /// <summary>
        /// Removes a kontrollpunkt
        /// </summary>
        /// <param name="kontrollPunkt"></param>
        private void DeleteKontrollPunkt(KontrollPunktBase kontrollPunkt, bool deleteAttached = true)
        {
            // InternalStore passes false: punkte are deleted and reinserted with their existing
            // ids, so files owned by a punkt id must survive the rebuild.
            if (deleteAttached)
            {
                attachedFileRepository.DeleteByOwner(kontrollPunkt.Id);
            }

            iBatisMappingService.Mapper.Delete(DeleteKontrollPunktIBatisQueryId, kontrollPunkt);
        }

        /// <summary>
        /// Delete all kontrollen associated with the betrieb. Including treatment of deletion of each kontrolle 
        /// </summary>
        /// <typeparam name="TKontrollType"></typeparam>
        /// <typeparam name="TKontrollBereichType"></typeparam>
        /// <typeparam name="TKontrollPunktType"></typeparam>
        /// <param name="betrieb"></param>
        /// <param name="state"></param>
        protected void InternalDeleteByBetrieb<TKontrollType, TKontrollBereichType, TKontrollPunktType>(Betrieb betrieb, MutableState? state = null, Tuple<string, object>[] queryParameter = null)
            where TKontrollType : KontrolleBase
            where TKontrollBereichType : KontrollBereichBase
            where TKontrollPunktType : KontrollPunktBase
        {
            // The betrieb id and the optional state are sent to the same list statement as
            // InternalListByBetrieb, so that statement must accept an optional "state" parameter.
            IDictionary<string, object> queryParams = new Dictionary<string, object>();

            queryParams.Add("betriebId", betrieb.Id);

            // A null state adds no parameter at all.
            if (state != null)
            {
                queryParams.Add("state", state);
            }

            AddTuplesToDict(queryParameter, queryParams);

            // Unlike InternalListByBetrieb there is no null check on betrieb here, so a null
            // betrieb fails on betrieb.Id.
            IList<TKontrollType> kontrollenList = iBatisMappingService.Mapper.QueryForList<TKontrollType>(ListByBetriebIBatisQueryId, queryParams);
            // Each kontrolle goes through the full InternalDelete, so files, massnahmen, termin
            // links and bereiche are all cleaned up per kontrolle.
            foreach (TKontrollType kontrolle in kontrollenList)
            {
                InternalDelete<TKontrollBereichType, TKontrollPunktType>(kontrolle);
            }
        }

        /// <summary>
        /// Persist a kontrollbereich including all of it's kontrollpunkte
        /// </summary>
        /// <param name="kontrollBereich"></param>
        /// <param name="kontrolle"></param>
        protected void InternalStoreKontrollBereich(KontrollBereichBase kontrollBereich, KontrolleBase kontrolle)
        {
            // An existing id is kept, so a bereich reinserted by InternalStore keeps its identity.
            // Both timestamps are reset to now on every store, because the old row has just been
            // deleted.
            kontrollBereich.Id = string.IsNullOrEmpty(kontrollBereich.Id) ? guidService.GenerateNormalizedGuid() : kontrollBereich.Id;
            kontrollBereich.CreatedOn = DateTime.Now;
            kontrollBereich.UpdatedOn = DateTime.Now;

            IDictionary<string, object> mapper = new Dictionary<string, object>();
            mapper.Add("kontrollBereich", kontrollBereich);
            mapper.Add("kontrolle", kontrolle);
            // The bereich row is inserted before its punkte, and the statement receives both the
            // bereich and its owning kontrolle.
            iBatisMappingService.Mapper.Insert(StoreKontrollBereichIBatisQueryId, mapper);
            // KontrollPunkte must be non-null here; an empty list stores a bereich without punkte.
            foreach (KontrollPunktBase kontrollPunkt in kontrollBereich.KontrollPunkte)
            {
                InternalStoreKontrollPunkt(kontrollPunkt, kontrollBereich);
            }
        }

        protected void InternalStoreKontrollPunkt(KontrollPunktBase kontrollPunktBase, KontrollBereichBase kontrollBereich)
        {
            // Keeps an existing id so punkt-owned attached files and massnahme references stay
            // valid after the delete-and-reinsert cycle.
            kontrollPunktBase.Id = string.IsNullOrEmpty(kontrollPunktBase.Id) ? guidService.GenerateNormalizedGuid() : kontrollPunktBase.Id;
            kontrollPunktBase.CreatedOn = DateTime.Now;
            kontrollPunktBase.UpdatedOn = DateTime.Now;

            IDictionary<string, object> mapper = new Dictionary<string, object>();
            mapper.Add("kontrollPunkt", kontrollPunktBase);
            mapper.Add("kontrollBereich", kontrollBereich);
            iBatisMappingService.Mapper.Insert(StoreKontrollPunktIBatisQueryId, mapper);
        }

        /// <summary>
        /// Saves the kontrolle and its whole object graph and returns its id. A new kontrolle
        /// receives a generated id and is inserted; an existing one is updated, and its bereiche,
        /// punkte, massnahmen and checklist results are rebuilt from the in-memory state.
        /// </summary>
        protected string InternalStore<TKontrollBereichType, TKontrollPunktType>(KontrolleBase kontrolle) where TKontrollBereichType : KontrollBereichBase where TKontrollPunktType : KontrollPunktBase
        {
            // The account is stored first and the returned object replaces the one on the
            // kontrolle, so the row written below uses the stored account.
            kontrolle.Account = accountRepository.Store(kontrolle.Account);
            // Copies the responsible person's full name into a plain field, but only when the
            // Verantwortlicher has an id; otherwise the previous value stays.
            if (kontrolle.Verantwortlicher != null && !string.IsNullOrEmpty(kontrolle.Verantwortlicher.Id))
            {
                kontrolle.InfoVerantwortlicher = kontrolle.Verantwortlicher.KompletterName;
            }

            // An empty id marks a new kontrolle; both timestamps are set only here, and an update
            // only moves UpdatedOn.
            if (string.IsNullOrEmpty(kontrolle.Id))
            {
                kontrolle.Id = guidService.GenerateNormalizedGuid();
                kontrolle.UpdatedOn = DateTime.Now;
                kontrolle.CreatedOn = DateTime.Now;
                iBatisMappingService.Mapper.Insert(InsertKontrolleIBatisQueryId, kontrolle);
            }
            else
            {
                kontrolle.UpdatedOn = DateTime.Now;
                iBatisMappingService.Mapper.Update(UpdateKontrolleIBatisQueryId, kontrolle);
                // Existing bereiche and punkte are deleted with false, so attached files survive;
                // they are reinserted from KontrollBereiche in the loop below.
                DeleteKontrollBereicheByKontrolle<TKontrollBereichType, TKontrollPunktType>(kontrolle, false);
                massnahmeRepository.DeleteAllByTaetigkeit(kontrolle);
                checklistResultRepository.DeleteByKontrolle(kontrolle.Id, kontrolle.ChecklistResults);
            }
            // KontrollBereiche must be non-null. Every bereich is inserted, and each new punkt
            // receives its generated id in this step, before the massnahmen are matched below.
            foreach (KontrollBereichBase kontrollBereich in kontrolle.KontrollBereiche)
            {
                InternalStoreKontrollBereich(kontrollBereich, kontrolle);
            }

            // Each association list is written only when it is non-null; a null list leaves that
            // join table as it is.
            if (kontrolle.Betriebsarten != null)
            {
                domainTypeHelper.CreateMultipleDomainObjectAssociations(kontrolle, new List<DomainType>(kontrolle.Betriebsarten), KONTROLLE_BETRIEBSARTEN_TABLE_NAME, DEFAULT_KONTROLLE_ID_JOIN_FIELD, "BETRIEBSARTEN_ID");
            }
            if (kontrolle.Merkblaetter != null)
            {
                domainTypeHelper.CreateMultipleDomainObjectAssociations(kontrolle, new List<DomainType>(kontrolle.Merkblaetter), KONTROLLEN_CAT_MERKB_TABLE_NAME, DEFAULT_KONTROLLE_ID_JOIN_FIELD, "CAT_MERKBLAETTER_ID");
            }

            if (kontrolle.QmArbeitsAnweisungen != null)
            {
                domainTypeHelper.CreateMultipleDomainObjectAssociations(kontrolle, new List<DomainType>(kontrolle.QmArbeitsAnweisungen), KONTROLLEN_CAT_QM_AAW_TABLE_NAME, DEFAULT_KONTROLLE_ID_JOIN_FIELD, "CAT_QM_AAW_ID");
            }

            if (kontrolle.Schwerpunkte != null)
            {
                domainTypeHelper.CreateMultipleDomainObjectAssociations(kontrolle, new List<DomainType>(kontrolle.Schwerpunkte), KONTROLLEN_CAT_K_SCHW_TABLE_NAME, DEFAULT_KONTROLLE_ID_JOIN_FIELD, CAT_K_SCHWERPUNKTE_ID);
            }
            if (kontrolle.BehoerdenPersonal != null)
            {
                domainTypeHelper.CreateMultipleDomainObjectAssociations(kontrolle, new List<DomainType>(kontrolle.BehoerdenPersonal), KONTROLLEN_CAT_BEPER_TABLE_NAME, DEFAULT_KONTROLLE_ID_JOIN_FIELD, "CAT_BEHOERDEN_PERSONAL_ID");
            }
            if (kontrolle.BetriebsPersonalList != null)
            {
                domainTypeHelper.CreateMultipleDomainObjectAssociations(kontrolle, new List<DomainType>(kontrolle.BetriebsPersonalList), KONTROLLEN_BETRIEBSPERSONAL_TABLE_NAME, DEFAULT_KONTROLLE_ID_JOIN_FIELD, "BETRIEBSPERSONAL_ID");
            }
            // Documents are stored with the kontrolle id as owner, matching the lookup by owner in
            // InternalFindById.
            attachedDocumentRepository.StoreMany(kontrolle.AttachedDocuments, kontrolle.Id);

            // Massnahmen were already deleted on update, so each one is stored again.
            foreach (Massnahme m in kontrolle.Massnahmen)
            {
                // Replaces each referenced punkt with the matching instance from this kontrolle's
                // bereiche, matched by object equality or by equal non-empty id. Unmatched punkte
                // and non-Verstoss punkte are dropped. Example: references to punkte A (a
                // Verstoss) and B (not a Verstoss) keep only A.
                m.KontrollPunkte = m.KontrollPunkte.Select(mkp => kontrolle.KontrollBereiche.SelectMany(kb => kb.KontrollPunkte).FirstOrDefault(ikp => object.Equals(ikp, mkp) || (!String.IsNullOrEmpty(ikp.Id) && !String.IsNullOrEmpty(mkp.Id) && String.Equals(ikp.Id, mkp.Id)))).Where(kp => kp != null && kp.IsVerstoss).ToList();
                massnahmeRepository.Store(m);
            }

            // Each result is tied to this kontrolle's id before it is stored, which covers new
            // kontrollen whose id was generated above.
            foreach (ChecklistResult result in kontrolle.ChecklistResults)
            {
                result.KontrolleId = kontrolle.Id;
                checklistResultRepository.Store(result);
            }

            // Report properties go into one JSON column of BaseTableName by a separate statement
            // on a new connection; a null value leaves that column untouched.
            if (kontrolle.ReportProperties != null)
            {
                string reportPropertiesJson = JsonConvert.SerializeObject(kontrolle.ReportProperties);

                using (IDbConnection cn = DataBaseProfileManager.GetConnectionService().GetConnection())
                {
                    cn.Execute("UPDATE " + BaseTableName + " SET REPORT_INFO_PROPERTIES=@Json WHERE ID=@Idi", new { Json = reportPropertiesJson, Idi = kontrolle.Id });
                }
            }

            return kontrolle.Id;
        }

        /// <summary>
        /// Resolves the betrieb and the parent kontrolle of a kontrollpunkt by joining punkt to
        /// bereich to the given kontrolle table to BETRIEBE. The columns are aliased to
        /// TaetigkeitInfo members.
        /// </summary>
        protected TaetigkeitInfo GetOwnerInfoKontrollpunkt(string kontrolleTablename, string kpId)
        {
            using (IDbConnection cn = DataBaseProfileManager.GetConnectionService().GetConnection())
            {
                string query = string.Format(
                "SELECT b.ID as BetriebId, b.EXTERNALID as BetriebExternalId, k.ID as ParentTaetigkeitId, k.STATE " +
                " FROM {0} kp JOIN {1} kb ON kb.ID=kp.{2} JOIN {3} k ON k.ID=kb.KONTROLLEN_ID " +
                " JOIN BETRIEBE b ON b.ID=k.BETRIEBE_ID WHERE kp.ID=@Id",
                KontrollPunkteTableName, KontrollBereicheTableName, KontrollPunkteTableForeignKeyKontrollBereiche, kontrolleTablename);
                IEnumerable<TaetigkeitInfo> res = cn.Query<TaetigkeitInfo>(query, new { Id = kpId });
                // Yields the type's default value when the punkt id matches no row.
                return res.FirstOrDefault();
            }
        }

        /// <summary>
        /// True when at least one punkt under any bereich of the kontrolle has IS_VERSTOSS set to
        /// 1.
        /// </summary>
        protected bool KontrolleHasVerstoss(string id)
        {
            using (IDbConnection cn = DataBaseProfileManager.GetConnectionService().GetConnection())
            {
                // The Verstoss and kontrolle conditions sit in the JOIN's ON clause; for an inner
                // join this filters the same rows a WHERE clause would.
                string query = "SELECT COUNT(*) FROM " + KontrollPunkteTableName + " kp" +
                    " JOIN " + KontrollBereicheTableName + " kb ON kp." + KontrollPunkteTableForeignKeyKontrollBereiche + "=kb.ID" +
                    " AND kp.IS_VERSTOSS=1 AND  kb.KONTROLLEN_ID=@Id";

                IEnumerable<int> res = cn.Query<int>(query, new { Id = id });
                // COUNT(*) returns one row; any count above zero means a Verstoss exists, for
                // example 2 gives true and 0 gives false.
                return res.Any() && res.First() > 0;
            }
        }

        /// <summary>
        /// Lists each distinct STATE value present in the base table, with no betrieb or other
        /// filter.
        /// </summary>
        public List<MutableState> ListMutableStates()
        {
            using (IDbConnection cn = DataBaseProfileManager.GetConnectionService().GetConnection())
            {
                IEnumerable<MutableState> res = cn.Query<MutableState>(string.Format(
                    "SELECT DISTINCT k.STATE FROM {0} k ", BaseTableName));
                return res.ToList();
            }
        }
    }
}
