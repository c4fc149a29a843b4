/*
 * Runs the generic inspection persistence inherited from KontrolleBaseRepositoryIBatis for TAM
 * inspections, with TAM-specific mapper statement names and table names. The constructor assigns
 * all of these inherited settings, so they are in place before any repository method runs. Nearly
 * every public method forwards to an inherited Internal* helper, passing TamKontrolle,
 * TamKontrollBereich and TamKontrollPunkt as type arguments. The class is exported under both
 * ITamKontrolleRepository and INonGenericBasicRepository, so callers of either interface reach the
 * same implementation. Setting the state to TRANSMITTED also writes an activity history entry
 * through the injected history repository.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using MobileClientXT.Domain;
using MobileClientXT.Domain.External;
using MobileClientXT.Persistence.DBProfile;
using MobileClientXT.Persistence.Services;

namespace MobileClientXT.Persistence.Repositories.Ibatis.Kontrolle
{
    [Export(typeof(ITamKontrolleRepository))]
    [Export(typeof(INonGenericBasicRepository))]
    public class TamKontrolleRepositoryIBatis : KontrolleBaseRepositoryIBatis, ITamKontrolleRepository, INonGenericBasicRepository
    {
        private readonly ITaetigkeitHistorieRepository taetigkeitHistorieRepository;

        [ImportingConstructor]
        public TamKontrolleRepositoryIBatis(
            DBMappingServiceIBatis iBatisMappingService,
            IGuidService guidService,
            IAccountRepository accountRepository,
            DomainTypeHelper domainTypeHelper,
            IBetriebRepository betriebRepository,
            IMassnahmeRepository massnahmeRepository,
            IBetriebsartRepository betriebsartRepository,
            IBetriebsPersonalRepository betriebsPersonalRepository,
            IAttachedDocumentRepository attachedDocumentRepository,
            ITerminRepository terminRepository,
            ICatalogEntryRepository catalogEntryRepository,
            IBetriebsAbteilungRepository betriebsAbteilungRepository,
            IORMappingService orMappingService,
            IChecklistResultRepository checklistResultRepository,
            ITaetigkeitHistorieRepository taetigkeitHistorieRepository,
            IDataBaseProfileManager dataBaseProfileManager,
            IAttachedFileRepository attachedFileRepository)
            : base(iBatisMappingService, guidService, accountRepository, domainTypeHelper, betriebRepository,
                massnahmeRepository, betriebsartRepository, betriebsPersonalRepository, attachedDocumentRepository,
                terminRepository, catalogEntryRepository, betriebsAbteilungRepository, orMappingService,
                checklistResultRepository, dataBaseProfileManager, attachedFileRepository)
        {
            this.taetigkeitHistorieRepository = taetigkeitHistorieRepository;

            // The list-by-business, list-by-state and find-by-id settings all name the same
            // statement, "getAllTamKontrollen". These three lookups differ only in the parameters
            // the inherited helpers pass to it.
            ListByBetriebIBatisQueryId = "getAllTamKontrollen";
            ListByStateIBatisQueryId = "getAllTamKontrollen";
            FindKontrolleByIdIBatisQueryId = "getAllTamKontrollen";
            DeleteIBatisQueryId = "deleteTamKontrolle";
            FindKontrollBereicheByKontrolleIBatisQueryId = "getKontrollBereicheByTamKontrolle";
            FindAllKontrollPunkteByKontrollBereichIBatisQueryId = "getTamKontrollPunkte";
            DeleteKontrollBereichIBatisQueryId = "deleteTamKontrollBereich";
            DeleteKontrollPunktIBatisQueryId = "deleteTamKontrollPunkt";

            // Table and foreign-key names for inspection areas and points, used alongside the
            // store, insert and update statement names below.
            KontrollBereicheTableName = "TAMK_KONTROLLBEREICHE";
            KontrollPunkteTableName = "TAMK_KONTROLLPUNKTE";
            KontrollPunkteTableForeignKeyKontrollBereiche = "TAMK_KONTROLLBEREICHE_ID";
            StoreKontrollBereichIBatisQueryId = "insertTamKontrollBereich";
            StoreKontrollPunktIBatisQueryId = "insertTamKontrollPunkt";

            InsertKontrolleIBatisQueryId = "insertTamKontrolle";
            UpdateKontrolleIBatisQueryId = "updateTamKontrolle";

            // BaseTableName is read again in GetTaetigkeitInfo. The same table name is also
            // written out as a literal in the Count* methods and in SetState.
            BaseTableName = "TAM_KONTROLLEN";
        }

        #region ITamKontrolleRepository implementation

        public IList<TamKontrolle> ListByBetrieb(Betrieb betrieb)
        {
            return InternalListByBetrieb<TamKontrolle>(betrieb);
        }

        public IList<TamKontrolle> ListValidByBetriebWithDetails(Betrieb betrieb)
        {
            return InternalListValidByBetriebWithDetails<TamKontrolle, TamKontrollBereich, TamKontrollPunkt>(betrieb, TaetigkeitType.ltTamKontrolle);
        }

        public IList<TamKontrolle> ListByBetriebMitVerstoss(Betrieb betrieb)
        {
            // Loads every inspection of the business, then calls KontrolleHasVerstoss once per
            // inspection. For 12 inspections that is one list query plus 12 separate checks, and
            // only those with a violation are kept.
            return InternalListByBetrieb<TamKontrolle>(betrieb).Where(k => KontrolleHasVerstoss(k.Id)).ToList();
        }

        public void SetKontrollpunktPosition(KontrollPunktBase kontrollPunkt, int position)
        {
            // The table name here is the literal "TAMK_KONTROLLPUNKTE", which matches
            // KontrollPunkteTableName, rather than that property.
            domainTypeHelper.SetPosition("TAMK_KONTROLLPUNKTE", kontrollPunkt, position);
        }

        #endregion

        #region IBasicAssociatedRepository implementation

        public IList<TamKontrolle> ListByAssociatedPersonal(BetriebsPersonal personal)
        {
            // The helper finds inspection ids in the staff join table by BETRIEBSPERSONAL_ID. It
            // resolves each id through FindById with default load options, so each hit costs one
            // full lookup. The result is copied into a new List.
            return
                new List<TamKontrolle>(
                    domainTypeHelper.FindAllAssociationsForBaseDomainObject<TamKontrolle>(personal,
                        KONTROLLEN_BETRIEBSPERSONAL_TABLE_NAME, "BETRIEBSPERSONAL_ID", DEFAULT_KONTROLLE_ID_JOIN_FIELD,
                        i => FindById(i)));
        }

        public IList<TamKontrolle> ListByAssociatedAbteilung(BetriebsAbteilung abteilung)
        {
            // Department links are looked up in the inspection-area table through its
            // BETRIEBS_KONTROLLBEREICHE_ID column, not in a separate join table.
            return
                new List<TamKontrolle>(
                    domainTypeHelper.FindAllAssociationsForBaseDomainObject<TamKontrolle>(abteilung,
                        KontrollBereicheTableName, "BETRIEBS_KONTROLLBEREICHE_ID", DEFAULT_KONTROLLE_ID_JOIN_FIELD,
                        i => FindById(i)));
        }

        #endregion

        #region IBasicRepository<TamKontrolle> implementation

        public IList<TamKontrolle> ListByState(MutableState state)
        {
            // Wraps the single state in a one-element array so that both overloads share the same
            // helper.
            return InternalListByState<TamKontrolle>(new[] { state });
        }

        public IList<TamKontrolle> ListByState(MutableState[] states)
        {
            return InternalListByState<TamKontrolle>(states);
        }

        public IList<TamKontrolle> ListByBetriebAndState(Betrieb betrieb, MutableState[] states)
        {
            // Adds a "betriebId" filter to the state query. Because betrieb.Id is read directly, a
            // null betrieb throws a NullReferenceException before any query runs.
            return InternalListByState<TamKontrolle>(states, new[] { new Tuple<string, object>("betriebId", betrieb.Id) });
        }

        public void CreateTaetigkeitHistory(TamKontrolle tamkontrolle)
        {
            // The history text is "Aktenzeichen:" followed by a line break and the file number. If
            // Aktenzeichen is null, the concatenation leaves only the label and the line break.
            taetigkeitHistorieRepository.CreateByTaetigkeitAndStore(tamkontrolle, TaetigkeitType.ltTamKontrolle,
                "Aktenzeichen:\n" + ((KontrolleBase)tamkontrolle).Aktenzeichen);
        }

        public int CountOpen()
        {
            return domainTypeHelper.CountByState("TAM_KONTROLLEN", true, MutableState.OPEN);
        }

        public int CountTransmitted()
        {
            return domainTypeHelper.CountByState("TAM_KONTROLLEN", true, MutableState.TRANSMITTED);
        }

        public int CountUnfinished()
        {
            // Counts the rows in any of the states returned by Transferable.GetUnfinishedStates,
            // rather than a single state.
            return domainTypeHelper.CountByState("TAM_KONTROLLEN", true, Transferable.GetUnfinishedStates());
        }

        public void DeleteAll()
        {
            // Bulk deletion is not offered for TAM inspections. This method throws on every call,
            // and ListAll behaves the same way.
            throw new NotSupportedException();
        }

        public void DeleteB4Date(DateTime date, Action<TaetigkeitBase> removeAssociations = null)
        {
            var param = new Tuple<string, object>("b4Date", date);
            // Only TRANSMITTED inspections matching the "b4Date" parameter are selected, so open
            // or unfinished work is never removed here.
            var kbList = InternalListByState<TamKontrolle>(new[] { MutableState.TRANSMITTED }, new[] { param });
            foreach (var tamKontrolle in kbList)
            {
                // Each inspection is deleted before the optional callback runs, so the callback
                // receives an object whose rows are already gone.
                Delete(tamKontrolle);
                if (removeAssociations != null)
                {
                    removeAssociations(tamKontrolle);
                }
            }
        }

        public void Delete(TamKontrolle tamKontrolle)
        {
            InternalDelete<TamKontrollBereich, TamKontrollPunkt>(tamKontrolle);
        }

        public void DeleteByBetrieb(Betrieb betrieb, MutableState? state = null)
        {
            InternalDeleteByBetrieb<TamKontrolle, TamKontrollBereich, TamKontrollPunkt>(betrieb, state);
        }

        public void Store(TamKontrolle tamKontrolle)
        {
            InternalStore<TamKontrollBereich, TamKontrollPunkt>(tamKontrolle);
        }

        public TamKontrolle FindById(string id, MemberLoadOptions<TamKontrolle> memberLoadOptions = null)
        {
            return InternalFindById<TamKontrolle, TamKontrollBereich, TamKontrollPunkt>(id, TaetigkeitType.ltTamKontrolle, memberLoadOptions);
        }

        public void SetState(TamKontrolle tamKontrolle, MutableState state, string stateText = null)
        {
            // The state is persisted first. A history entry follows only for TRANSMITTED, so every
            // other state change leaves the history untouched.
            domainTypeHelper.SetTransferableState("TAM_KONTROLLEN", tamKontrolle, state, stateText);

            if (state == MutableState.TRANSMITTED)
            {
                CreateTaetigkeitHistory(tamKontrolle);
            }
        }

        public IList<TamKontrolle> ListAll()
        {
            throw new NotSupportedException();
        }

        #endregion

        #region INonGenericBasicRepository implementation

        public DomainType FindByIdAndLoadMembers(string id, bool loadAll)
        {
            // Maps the non-generic call onto FindById, with loadAll deciding whether
            // MemberLoadOptions requests every member.
            return FindById(id, new MemberLoadOptions<TamKontrolle>(loadAll));
        }

        public Type SupportsType()
        {
            return typeof(TamKontrolle);
        }

        public IList<DomainType> ListByBetriebAndStateLoadNoMembers(Betrieb betrieb, MutableState[] states)
        {
            // Casts each inspection to DomainType so that the typed list fits the non-generic
            // interface.
            return ListByBetriebAndState(betrieb, states).Select(k => k as DomainType).ToList();
        }

        public TaetigkeitInfo GetTaetigkeitInfo(string id)
        {
            // Looks up the id as an inspection in BaseTableName first. Only when that returns null
            // does it try the id as an inspection point of such an inspection.
            return GetTaetigkeitInfoByTable(id, BaseTableName) ?? GetOwnerInfoKontrollpunkt(BaseTableName, id);
        }

        #endregion
    }
}
