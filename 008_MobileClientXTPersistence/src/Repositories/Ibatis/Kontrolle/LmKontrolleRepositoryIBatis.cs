/*
 * Persists and queries LmKontrolle inspections by setting up a shared Kontrolle base repository
 * with LM-specific mapped statement ids and table names. Most public methods hand off to the
 * base's generic Internal methods, typed with LmKontrollBereich and LmKontrollPunkt as the area
 * and point types. State changes go through domainTypeHelper, and a change to TRANSMITTED also
 * writes an activity-history entry through the injected history repository. FindById loads the
 * kontrolle through the base class first and then fills in its Produktklasse catalog entry.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using MobileClientXT.Domain;
using MobileClientXT.Domain.Catalogs;
using MobileClientXT.Domain.External;
using MobileClientXT.Persistence.DBProfile;
using MobileClientXT.Persistence.Services;

namespace MobileClientXT.Persistence.Repositories.Ibatis.Kontrolle
{
    /// <summary>
    /// Exported under two contracts, so a lookup by either the non-generic interface or the LM
    /// interface resolves to this class.
    /// </summary>
    [Export(typeof(INonGenericBasicRepository))]
    [Export(typeof(ILmKontrolleRepository))]
    public class LmKontrolleRepositoryIBatis : KontrolleBaseRepositoryIBatis, ILmKontrolleRepository, INonGenericBasicRepository
    {
        /// <summary>
        /// Used only by CreateTaetigkeitHistory, which SetState reaches when a kontrolle becomes
        /// TRANSMITTED.
        /// </summary>
        private readonly ITaetigkeitHistorieRepository taetigkeitHistorieRepository;

        [ImportingConstructor]
        public LmKontrolleRepositoryIBatis(DBMappingServiceIBatis iBatisMappingService, IGuidService guidService,
            IAccountRepository accountRepository, DomainTypeHelper domainTypeHelper, 
            IBetriebRepository betriebRepository, IMassnahmeRepository massnahmeRepository,
            IBetriebsartRepository betriebsartRepository, IBetriebsPersonalRepository betriebsPersonalRepository,
            IAttachedDocumentRepository attachedDocumentRepository, ITerminRepository terminRepository,
            ICatalogEntryRepository catalogEntryRepository, IBetriebsAbteilungRepository betriebsAbteilungRepository,
            IORMappingService orMappingService, IChecklistResultRepository checklistResultRepository,
            ITaetigkeitHistorieRepository taetigkeitHistorieRepository, IDataBaseProfileManager dataBaseProfileManager,
            IAttachedFileRepository attachedFileRepository)
            : base(iBatisMappingService, guidService, accountRepository, domainTypeHelper, betriebRepository, 
                   massnahmeRepository, betriebsartRepository,
                   betriebsPersonalRepository, attachedDocumentRepository, terminRepository, catalogEntryRepository,
                   betriebsAbteilungRepository, orMappingService, checklistResultRepository, dataBaseProfileManager,
                   attachedFileRepository)
        {
            // The values assigned here configure the inherited Internal methods, so each statement
            // id and table name must match the iBatis mapping for the LM tables.
            this.taetigkeitHistorieRepository = taetigkeitHistorieRepository;
            // Listing by Betrieb, listing by state and finding by id all point at the same mapped
            // statement id.
            this.ListByBetriebIBatisQueryId = "getAllLmKontrollen";
            this.ListByStateIBatisQueryId = "getAllLmKontrollen";
            this.FindKontrolleByIdIBatisQueryId = "getAllLmKontrollen";
            this.DeleteIBatisQueryId = "deleteLmKontrolle";
            this.FindKontrollBereicheByKontrolleIBatisQueryId = "getKontrollBereicheByLmKontrolle";
            this.FindAllKontrollPunkteByKontrollBereichIBatisQueryId = "getLmKontrollPunkte";
            this.DeleteKontrollBereichIBatisQueryId = "deleteLmKontrollBereich";
            this.DeleteKontrollPunktIBatisQueryId = "deleteLmKontrollPunkt";
            // These names tell the base class where areas and points are stored; points are joined
            // to their area through the foreign-key column set below.
            this.KontrollBereicheTableName = "LMK_KONTROLLBEREICHE";
            this.KontrollPunkteTableName = "LMK_KONTROLLPUNKTE";
            this.KontrollPunkteTableForeignKeyKontrollBereiche = "LMK_KONTROLLBEREICHE_ID";
            this.StoreKontrollBereichIBatisQueryId = "insertLmKontrollBereich";
            this.StoreKontrollPunktIBatisQueryId = "insertLmKontrollPunkt";
            this.InsertKontrolleIBatisQueryId = "insertLmKontrolle";
            this.UpdateKontrolleIBatisQueryId = "updateLmKontrolle";
            this.BaseTableName = "LM_KONTROLLEN";
            // Adds RISIKO_BEWERTUNGEN, joined on the default kontrolle id field, to the
            // DeleteAssociations list the base class keeps.
            this.DeleteAssociations.Add(new Tuple<string, string>("RISIKO_BEWERTUNGEN", DEFAULT_KONTROLLE_ID_JOIN_FIELD));
        }

        public IList<LmKontrolle> ListByBetrieb(Betrieb betrieb)
        {
            return this.InternalListByBetrieb<LmKontrolle>(betrieb);
        }

        public IList<LmKontrolle> ListValidByBetriebWithDetails(Betrieb betrieb)
        {
            return this.InternalListValidByBetriebWithDetails<LmKontrolle, LmKontrollBereich, LmKontrollPunkt>(betrieb, TaetigkeitType.ltLmKontrolle);
        }

        /// <summary>
        /// Filters in memory: every kontrolle of the Betrieb is loaded first, and then
        /// KontrolleHasVerstoss runs once per item, so 20 kontrollen mean 20 separate checks.
        /// </summary>
        public IList<LmKontrolle> ListByBetriebMitVerstoss(Betrieb betrieb)
        {
            return
                ListByBetrieb(betrieb).Where(k => KontrolleHasVerstoss(k.Id))
                    .Select(k => k)
                    .ToList();
        }

        public IList<LmKontrolle> ListByState(MutableState state)
        {
            return this.InternalListByState<LmKontrolle>(new [] {state});
        }

        public IList<LmKontrolle> ListByState(MutableState[] states)
        {
            return this.InternalListByState<LmKontrolle>(states);
        }

        /// <summary>
        /// Adds betriebId as an extra named parameter to the state query, so only rows of that
        /// Betrieb in one of the given states come back.
        /// </summary>
        public IList<LmKontrolle> ListByBetriebAndState(Betrieb betrieb, MutableState[] states)
        {
            IList<LmKontrolle> result = this.InternalListByState<LmKontrolle>(states, new Tuple<string, object>("betriebId", betrieb.Id));
            return result;
        }

        public void CreateTaetigkeitHistory(LmKontrolle lmkontrolle)
        {
            // The history text is "Aktenzeichen:" plus a line break plus the file number; a null
            // Aktenzeichen yields just the label, since C# concatenates null as empty.
            taetigkeitHistorieRepository.CreateByTaetigkeitAndStore(lmkontrolle, TaetigkeitType.ltLmKontrolle, "Aktenzeichen:\n" + lmkontrolle.Aktenzeichen);
        }

        public int CountOpen()
        {
            return domainTypeHelper.CountByState(this.BaseTableName, true, MutableState.OPEN);
        }

        public int CountTransmitted()
        {
            return domainTypeHelper.CountByState(this.BaseTableName, true, MutableState.TRANSMITTED);
        }
        public int CountUnfinished()
        {
            // Counts every row whose state is in the unfinished set that Transferable defines,
            // rather than a single state.
            return domainTypeHelper.CountByState(this.BaseTableName, true, Transferable.GetUnfinishedStates());
        }

        [Obsolete("Es wird aktuell ein Katalog verwendet, der die Top 10 Verstoesse fuer die Kontrollbereiche enthaelt")]
        public IList<string> GetTop10VerstossCatEntriesForKontrollBereich(string kontrollBereichCatId)
        {
            // The three table names go in as statement parameters together with the catalog id, so
            // the shared top-10 statement reads the LM tables.
            IDictionary<string, object> param = new Dictionary<string, object>();
            param.Add("kontrollbereichCatId", kontrollBereichCatId);

            param.Add("tabKontrollen", "LM_KONTROLLEN");
            param.Add("tabKb", "LMK_KONTROLLBEREICHE");
            param.Add("tabKp", "LMK_KONTROLLPUNKTE");
            return iBatisMappingService.Mapper.QueryForList<string>("getTop10VerstoesseByKontrollBereich", param);
        }

        public void SetKontrollpunktPosition(KontrollPunktBase kontrollPunkt, int position)
        {
            // The position is written against the LMK_KONTROLLPUNKTE table.
            domainTypeHelper.SetPosition("LMK_KONTROLLPUNKTE", kontrollPunkt, position);
        }

        public void DeleteAll()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Only TRANSMITTED kontrollen that match the b4Date parameter are selected; open or
        /// unfinished ones are never removed here.
        /// </summary>
        public void DeleteB4Date(DateTime date, Action<TaetigkeitBase> removeAssociations = null)
        {
            Tuple<string, object> param = new Tuple<string, object>("b4Date", date);
            var l = InternalListByState<LmKontrolle>(new[] {MutableState.TRANSMITTED}, param);
            foreach (LmKontrolle k in l)
            {
                this.Delete(k);
                // The callback runs after each kontrolle's own delete and receives the deleted
                // object, so it can remove data held in other repositories.
                if (removeAssociations != null)
                    removeAssociations(k);
            }
        }

        public void Delete(LmKontrolle lmKontrolle)
        {
            this.InternalDelete<LmKontrollBereich, LmKontrollPunkt>(lmKontrolle);
        }

        public void DeleteByBetrieb(Betrieb betrieb, MutableState? state = null)
        {
            this.InternalDeleteByBetrieb<LmKontrolle, LmKontrollBereich, LmKontrollPunkt>(betrieb, state);
        }

        public void Store(LmKontrolle lmKontrolle)
        {
            this.InternalStore<LmKontrollBereich, LmKontrollPunkt>(lmKontrolle);
        }

        public LmKontrolle FindById(string id,
            MemberLoadOptions<LmKontrolle> memberLoadOptions = null)
        {
            // The caller's options go to the base lookup unchanged, even when they are null.
            LmKontrolle kontrolle = this.InternalFindById<LmKontrolle, LmKontrollBereich, LmKontrollPunkt>(id, TaetigkeitType.ltLmKontrolle,
                memberLoadOptions);

            // An unknown id returns null before any member loading.
            if (kontrolle == null)
                return null;

            // A null option object turns into full loading for the Produktklasse step only.
            if (memberLoadOptions == null)
                memberLoadOptions = new MemberLoadOptions<LmKontrolle>(true);

            // The loader is a lambda, so the catalog lookup happens only if the options call for
            // this member; it passes a null id when no Produktklasse is set.
            this.LoadAndAssignMember<LmKontrolle, ProduktklasseMarktkontrolleCatalogEntry>(kontrolle,
                k => k.Produktklasse, memberLoadOptions,
                () => catalogEntryRepository.FindById<ProduktklasseMarktkontrolleCatalogEntry>(kontrolle.Produktklasse != null ? kontrolle.Produktklasse.Id : null));

            return kontrolle;
        }

        public void SetState(LmKontrolle lmKontrolle, MutableState state, string stateText = null)
        {
            domainTypeHelper.SetTransferableState("LM_KONTROLLEN", lmKontrolle, state, stateText);

            // A history entry is written on every call with TRANSMITTED, so setting that state
            // twice calls the history repository twice.
            if (state == MutableState.TRANSMITTED)
            {
                CreateTaetigkeitHistory(lmKontrolle);
            }
        }

        public IList<LmKontrolle> ListAll()
        {
            throw new NotImplementedException();
        }

        public DomainType FindByIdAndLoadMembers(string id, bool loadAll)
        {
            // Entry point for the non-generic interface: loadAll becomes the member-load flag of
            // the typed FindById.
            return this.FindById(id, new MemberLoadOptions<LmKontrolle>(loadAll));
        }

        public Type SupportsType()
        {
            return typeof(LmKontrolle);
        }

        public IList<DomainType> ListByBetriebAndStateLoadNoMembers(Betrieb betrieb, MutableState[] states)
        {
            // Reuses the typed state query and casts each result to DomainType for the non-generic
            // interface.
            return this.ListByBetriebAndState(betrieb, states).Select(k => (DomainType) k).ToList();
        }

        public TaetigkeitInfo GetTaetigkeitInfo(string id)
        {
            // When the id is not found as a kontrolle in LM_KONTROLLEN, the lookup falls back to
            // GetOwnerInfoKontrollpunkt with the same table and id.
            return GetTaetigkeitInfoByTable(id, this.BaseTableName) ?? GetOwnerInfoKontrollpunkt(this.BaseTableName, id);
        }
    }
}
