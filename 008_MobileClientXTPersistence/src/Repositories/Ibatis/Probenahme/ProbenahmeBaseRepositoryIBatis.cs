using System;
using System.Collections.Generic;
using System.Linq;
using MobileClientXT.Domain;
using MobileClientXT.Domain.Catalogs;
using MobileClientXT.Domain.External;
using MobileClientXT.Foundation;
using MobileClientXT.Persistence.DBProfile;
using MobileClientXT.Persistence.Services;

namespace MobileClientXT.Persistence.Repositories.Ibatis.Probenahme
{
    /// <summary>
    ///     Base Probenahme Klasse für Probenahme allgemein.
    ///     Diese Klasse enthält die allgemeinen Regeln um auf die Datenbank zu zugreifen.
    /// </summary>
    /// <typeparam name="TProbenahmeType">Typ der Probenahme (PROBENAHME, PROBENAHME_BIOZID etc.)</typeparam>
    public class ProbenahmeBaseRepositoryIBatis<TProbenahmeType> : RepositoryBase where TProbenahmeType : ProbenahmeBase
    {
        protected readonly DBMappingServiceIBatis IBatisMappingService;
        protected readonly DomainTypeHelper DomainTypeHelper;
        protected readonly string SourceTableName;
        protected readonly string ListAllIBatisQueryId;
        protected readonly string ExistsIbatisQueryId;
        protected readonly string InsertIbatisId;
        protected readonly string UpdateIbatisId;
        protected readonly string DeleteIbatisId;

        //IRepositories
        protected readonly IAccountRepository accountRepository;
        protected readonly IAttachedDocumentRepository attachedDocumentRepository;
        protected readonly IBezugsquellenRepository bezugsquellenRepository;
        protected readonly IBetriebsartRepository betriebsartRepository;
        protected readonly IBetriebRepository betriebRepository;
        protected readonly IBetriebsPersonalRepository betriebsPersonalRepository;
        protected readonly ICatalogEntryRepository catalogEntryRepository;
        protected readonly IAttachedFileRepository attachedFileRepository;
        private readonly ITaetigkeitHistorieRepository taetigkeitHistorieRepository;

        /// <summary>
        ///     Standard konstruktor für Generic Probenahme.
        /// </summary>
        /// <param name="batisMappingService">
        ///     Service um auf Datenbank zugreifen zu können (funktioniert auf SQLite und Firebird)
        /// </param>
        /// <param name="dataBaseProfileManager">Die Verbindung die verwendet werden soll (Synchro/Saved DBProfile)</param>
        /// <param name="domainTypeHelper">Helper Klasse für IBatis Daten Zugriff</param>
        /// <param name="accountRepository">Zugriff auf die Accounts</param>
        /// <param name="attachedDocumentRepository">Zugriff auf die anhängenden Dokumente</param>
        /// <param name="bezugsquellenRepository">Zugriff auf die Bezugsquellen</param>
        /// <param name="betriebsartRepository">Zugriff auf die Betriebsarten</param>
        /// <param name="betriebRepository">Zugriff auf die Betriebe</param>
        /// <param name="betriebsPersonalRepository">Zugriff auf die Betriebs Personalen</param>
        /// <param name="catalogEntryRepository">Zugriff auf die Catalog Einträge</param>
        /// <param name="attachedFileRepository">Zugriff auf die anhängenden Dateien</param>
        /// <param name="taetigkeitHistorieRepository">Zugriff auf die Tätigkeits Historie</param>
        /// <param name="sourceTableName">Tabellenname welcher genutzt werden soll</param>
        /// <param name="listAllIBatisQueryId">IBatis Abfrage Query (in Mapping XML) für ListAll Methode</param>
        /// <param name="existsIbatisQueryId">IBatis Abfrage Query (in Mapping XML) für Exists Methode</param>
        /// <param name="insertIbatisId">IBatis Abfrage Query (in Mapping XML) für Insert Methode</param>
        /// <param name="updateIbatisId">IBatis Abfrage Query (in Mapping XML) für Update Methode</param>
        /// <param name="deleteIbatisId">IBatis Abfrage Query (in Mapping XML) für Delete Methode</param>
        public ProbenahmeBaseRepositoryIBatis(DBMappingServiceIBatis batisMappingService,
            IDataBaseProfileManager dataBaseProfileManager,
            DomainTypeHelper domainTypeHelper,
            IAccountRepository accountRepository,
            IAttachedDocumentRepository attachedDocumentRepository,
            IBezugsquellenRepository bezugsquellenRepository,
            IBetriebsartRepository betriebsartRepository,
            IBetriebRepository betriebRepository,
            IBetriebsPersonalRepository betriebsPersonalRepository,
            ICatalogEntryRepository catalogEntryRepository,
            IAttachedFileRepository attachedFileRepository,
            ITaetigkeitHistorieRepository taetigkeitHistorieRepository,
            string sourceTableName,
            string listAllIBatisQueryId,
            string existsIbatisQueryId,
            string insertIbatisId,
            string updateIbatisId,
            string deleteIbatisId)
            : base(dataBaseProfileManager)
        {
            IBatisMappingService = batisMappingService;
            DomainTypeHelper = domainTypeHelper;

            //Injected Repositories
            this.accountRepository = accountRepository;
            this.attachedDocumentRepository = attachedDocumentRepository;
            this.bezugsquellenRepository = bezugsquellenRepository;
            this.betriebsartRepository = betriebsartRepository;
            this.betriebRepository = betriebRepository;
            this.betriebsPersonalRepository = betriebsPersonalRepository;
            this.catalogEntryRepository = catalogEntryRepository;
            this.attachedFileRepository = attachedFileRepository;
            this.taetigkeitHistorieRepository = taetigkeitHistorieRepository;

            SourceTableName = sourceTableName;
            ListAllIBatisQueryId = listAllIBatisQueryId;
            ExistsIbatisQueryId = existsIbatisQueryId;

            InsertIbatisId = insertIbatisId;
            UpdateIbatisId = updateIbatisId;
            DeleteIbatisId = deleteIbatisId;

            // The base class works on BaseTableName, so it must match SourceTableName for both to
            // target the same table.
            BaseTableName = sourceTableName;
        }

        /// <summary>
        ///     Liefert alle Probenahmen anhand des aktuellen Status.
        /// </summary>
        /// <param name="states">Die Status der zu ladenden Probenahmen (-> <see cref="MutableState" />)</param>
        /// <param name="queryParameter">Zusätzliche Parameter für die DB-Abfrage</param>
        /// <typeparam name="TTargetType">Der Typ des Domain Objekts was erstellt werdne soll</typeparam>
        /// <returns>Liste von Domain Objekten</returns>
        protected IList<TTargetType> InternalListByState<TTargetType>(MutableState[] states,
            Tuple<string, object>[] queryParameter = null)
        {
            // Runs one query per state and concatenates the results, so a record is only listed
            // once as long as it has a single state. An empty states array returns an empty list;
            // a null array throws.
            List<TTargetType> result = new List<TTargetType>();
            foreach (MutableState mutableState in states)
            {
                IDictionary<string, object> queryFinalParameters = new Dictionary<string, object>
                {
                    { "state", mutableState }
                };
                // Extra parameters are added after "state"; an extra parameter also named "state"
                // is handed to AddTuplesToDict, which decides how a duplicate key is treated.
                AddTuplesToDict(queryParameter, queryFinalParameters);

                result.AddRange(IBatisMappingService.Mapper.QueryForList<TTargetType>(ListAllIBatisQueryId,
                    queryFinalParameters));
            }
            return result;
        }

        /// <summary>
        ///     Liefert alle Probenahmen
        /// </summary>
        /// <returns>Liste von Probenahmen</returns>
        public virtual IList<TProbenahmeType> ListAll()
        {
            // Only the "deleted" filter is set, so every record not marked deleted is returned,
            // whatever its company or state.
            IDictionary<string, object> parameters = new Dictionary<string, object> { { "deleted", Deleted.No } };
            return IBatisMappingService.Mapper.QueryForList<TProbenahmeType>(ListAllIBatisQueryId, parameters);
        }

        /// <summary>
        ///     Liefert alle Probenahmen eines Betriebs, gleich in welchem Status.
        /// </summary>
        /// <param name="betrieb">Der betreffende Betrieb</param>
        /// <returns>Leere Liste oder Liste von Probenahmen</returns>
        public virtual IList<TProbenahmeType> ListByBetrieb(Betrieb betrieb)
        {
            return ListByBetriebAndState(betrieb, null);
        }

        /// <summary>
        ///     Liefert alle Probenahmen die zu einem bestimmten Betrieb und mit einem bestimmten Status (optional) vorhanden sind.
        /// </summary>
        /// <param name="betrieb">Der betreffende Betrieb</param>
        /// <param name="states">Status der Probenahme</param>
        /// <returns>Leere Liste oder Array von Probenahmen</returns>
        public virtual IList<TProbenahmeType> ListByBetriebAndState(Betrieb betrieb, MutableState[] states)
        {
            // Without a company or company id no query is run and an empty list is returned, so
            // callers never get null.
            if (betrieb != null && betrieb.Id != null)
            {
                IDictionary<string, object> parameters = new Dictionary<string, object>
                {
                    { "betriebId", betrieb.Id },
                    { "deleted", Deleted.No }
                };

                // A null states array leaves the state filter out, which lists all non-deleted
                // records of the company. The states are passed as one prepared string of SQL IN
                // values rather than as a list.
                if (states != null)
                {
                    string statesString = DomainTypeHelper.ConvertStatesToSqlInValues(states);
                    parameters.Add("states", statesString);
                }

                IList<TProbenahmeType> result =
                    IBatisMappingService.Mapper.QueryForList<TProbenahmeType>(ListAllIBatisQueryId, parameters);
                return result;
            }

            return new List<TProbenahmeType>();
        }

        /// <summary>
        ///     Liefert alle Probenahmen mit einem bestimmten Status (optional).
        /// </summary>
        /// <param name="state">Status der Probenahme</param>
        /// <returns>Leere Liste oder Array von Probenahmen</returns>
        public IList<TProbenahmeType> ListByState(MutableState state)
        {
            IDictionary<string, object> parameters = new Dictionary<string, object>
            {
                { "deleted", Deleted.No },
                { "state", state }
            };

            IList<TProbenahmeType> result =
                IBatisMappingService.Mapper.QueryForList<TProbenahmeType>(this.ListAllIBatisQueryId, parameters);
            return result;
        }

        /// <summary>
        ///     Liefert alle Probenahmen die eine der Status haben
        /// </summary>
        /// <param name="states">Stati der Probenahme</param>
        /// <returns>Leere Liste oder Array von Probenahmen</returns>
        public virtual IList<TProbenahmeType> ListByState(MutableState[] states)
        {
            List<TProbenahmeType> probenahmen = new List<TProbenahmeType>();
            // Calls the single-state overload once per state; a null array throws, an empty one
            // yields an empty list.
            foreach (MutableState state in states)
            {
                probenahmen.AddRange(ListByState(state));
            }
            return probenahmen;
        }

        /// <summary>
        ///     Speichern einer Probenahme in die Datenbank.
        /// </summary>
        /// <param name="probenahme">Die Probenahme zum Speichern</param>
        public virtual void Store(TProbenahmeType probenahme)
        {
            // The account is stored first and the returned instance replaces the one on the
            // record, so the insert or update below writes the account reference as stored.
            probenahme.Account = accountRepository.Store(probenahme.Account);

            // An empty or null id marks a new record: it gets a fresh GUID and CreatedOn equal to
            // UpdatedOn. Any non-empty id is treated as existing and goes to the update statement,
            // even if no row has that id yet.
            if (string.IsNullOrEmpty(probenahme.Id))
            {
                probenahme.Id = CommonUtils.GenerateGUID();
                probenahme.CreatedOn = DateTime.Now;
                probenahme.UpdatedOn = probenahme.CreatedOn;

                IBatisMappingService.Mapper.Insert(InsertIbatisId, probenahme);
            }
            else
            {
                probenahme.UpdatedOn = DateTime.Now;
                IBatisMappingService.Mapper.Update(UpdateIbatisId, probenahme);
            }
            // Runs after insert or update so the record id is always set before associations are
            // written. The trailing true is passed on to the helper for the focus-area links;
            // Schwerpunkte must not be null, since it is copied into a new list.
            DomainTypeHelper.CreateMultipleDomainObjectAssociations(probenahme,
                new List<DomainType>(probenahme.Schwerpunkte),
                "PROBENAHMEN_CAT_P_SCHWERPUNKTE",
                "PROBENAHMEN_ID",
                "CAT_P_SCHWERPUNKTE_ID",
                true);

            bezugsquellenRepository.StoreAndAssociateWithDomainObject(probenahme.BezugsQuellen, probenahme, "PROBENAHMEN_BEZUGSQUELLEN",
                "PROBENAHMEN_ID");

            // Documents are stored under the record id, which is only guaranteed non-empty at this
            // point.
            attachedDocumentRepository.StoreMany(probenahme.AttachedDocuments, probenahme.Id);
        }

        /// <summary>
        ///     Sucht eine Probenahme anhand der Probenummer.
        /// </summary>
        /// <param name="probeNummer">Probenummer nach der gesucht wird</param>
        /// <returns></returns>
        public bool ExistsWithProbeNummer(string probeNummer)
        {
            // A null or empty number never counts as existing, and no query is run for it.
            if (string.IsNullOrEmpty(probeNummer))
            {
                return false;
            }

            IDictionary<string, object> parameters = new Dictionary<string, object>
            {
                { "probeNummer", probeNummer.ToUpper() },
                { "deleted", Deleted.No }
            };

            // The exists query is expected to return a row count; any count above zero means a
            // match.
            int count = IBatisMappingService.Mapper.QueryForObject<int>(ExistsIbatisQueryId, parameters);

            return count > 0;
        }

        /// <summary>
        ///     Zählt alle offenen Probenahmen
        /// </summary>
        /// <returns></returns>
        public int CountOpen()
        {
            return DomainTypeHelper.CountByState(SourceTableName, true, MutableState.OPEN);
        }

        /// <summary>
        ///     Zählt alle übertragenen Probenahmen
        /// </summary>
        /// <returns></returns>
        public int CountTransmitted()
        {
            return DomainTypeHelper.CountByState(SourceTableName, true, MutableState.TRANSMITTED);
        }

        /// <summary>
        ///     Zählt alle nicht englültig Gespeicherten Probenahmen
        /// </summary>
        /// <returns></returns>
        public int CountUnfinished()
        {
            // Counts across all states reported by Transferable.GetUnfinishedStates in a single
            // call.
            return DomainTypeHelper.CountByState(SourceTableName, true,
                Transferable.GetUnfinishedStates());
        }

        /// <summary>
        ///     Löscht eine einzelne Probenahme und setzt das Flag deleted auf 1.
        /// </summary>
        /// <param name="probenahme">Zu löschende Probenahme</param>
        public virtual void Delete(TProbenahmeType probenahme)
        {
            // Does nothing for a null record or one without an id, so deleting an unsaved record
            // is a no-op rather than an error.
            if (probenahme != null && !string.IsNullOrEmpty(probenahme.Id))
            {
                attachedDocumentRepository.DeleteByOwner(probenahme.Id);
                // Attached files are owned by the external id once one is known; without it they
                // are owned by the local id. The check below keeps files untouched when the local
                // id is still used as an external id elsewhere.
                if (probenahme.ExternalId != null)
                {
                    attachedFileRepository.DeleteByOwner(probenahme.ExternalId);
                }
                else
                {
                    if (!ExistsExternalId(probenahme.Id))
                    {
                        attachedFileRepository.DeleteByOwner(probenahme.Id);
                    }
                }

                // Source records are deleted first through the association rows, which must still
                // exist for this lookup; clearing the association rows before this call would
                // leave the sources orphaned.
                DomainTypeHelper.DeleteAllAssociatedObjectsByDomainObject(probenahme, "PROBENAHMEN_BEZUGSQUELLEN",
                    "PROBENAHMEN_ID", "BEZUGSQUELLEN_ID", i => { bezugsquellenRepository.Delete(new BezugsQuelle { Id = i }); });

                DomainTypeHelper.DeleteAllAssociationsForDomainObject(probenahme, "PROBENAHMEN_BEZUGSQUELLEN",
                    "PROBENAHMEN_ID");

                DomainTypeHelper.DeleteAllAssociationsForDomainObject(probenahme, "PROBENAHMEN_CAT_P_SCHWERPUNKTE",
                    "PROBENAHMEN_ID");

                IDictionary<string, object> parameter = new Dictionary<string, object> { { "id", probenahme.Id } };

                // The record row goes last, after documents, files, sources and focus-area links
                // are gone, so no step above loses the id it needs.
                IBatisMappingService.Mapper.Delete(DeleteIbatisId, parameter);
            }
        }

        /// <summary>
        ///     Löscht alle Probenahmen.
        /// </summary>
        public void DeleteAll()
        {
            foreach (TProbenahmeType probenahme in ListAll())
            {
                Delete(probenahme);
            }
        }

        /// <summary>
        ///     Löscht Probenahmen anhand ihres Datum's
        /// </summary>
        /// <param name="date">Das Lösch Datum</param>
        /// <param name="removeAssociations">Optionale Löschfunktionen zu den Taetigkeits Historien</param>
        public void DeleteB4Date(DateTime date, Action<TaetigkeitBase> removeAssociations = null)
        {
            // Only transmitted records older than the date are removed; open or unfinished records
            // are kept no matter how old they are.
            Tuple<string, object> argument = new Tuple<string, object>("b4Date", date);
            IList<TProbenahmeType> probenahmen = InternalListByState<TProbenahmeType>(new MutableState[] { MutableState.TRANSMITTED },
                new[] { argument });

            foreach (TProbenahmeType probenahme in probenahmen)
            {
                // Each record is deleted before the optional callback runs, so the callback sees a
                // record whose row is already gone but whose object is still intact.
                Delete(probenahme);

                removeAssociations?.Invoke(probenahme);
            }
        }

        /// <summary>
        ///     Löscht alle Probenahmen von einen bestimmte Betrieb.
        /// </summary>
        /// <param name="betrieb">Der betreffende Betrieb</param>
        /// <param name="state">Optionaler Status Typ</param>
        public void DeleteByBetrieb(Betrieb betrieb, MutableState? state = null)
        {
            // A missing state is passed on as null, which lists and deletes the company's records
            // in every state. A null company deletes nothing.
            IList<TProbenahmeType> probenahmen = ListByBetriebAndState(betrieb,
                state.HasValue ? new[] { state.Value } : null);

            foreach (TProbenahmeType probenahme in probenahmen)
            {
                Delete(probenahme);
            }
        }

        /// <summary>
        ///     Eine Probenahme anhand einer ID suchen
        /// </summary>
        /// <param name="id">Die id der Probenahme.</param>
        /// <param name="memberLoadOptions">Einstellungen um weitere Daten zu laden</param>
        /// <returns>Die Probenahme</returns>
        public virtual TProbenahmeType FindById(string id, MemberLoadOptions<TProbenahmeType> memberLoadOptions = null)
        {
            // A null id returns null without querying; an empty id is still sent to the query.
            if (id != null)
            {
                IDictionary<string, object> parameters = new Dictionary<string, object>
                {
                    { "id", id },
                    { "deleted", Deleted.No }
                };

                TProbenahmeType probenahme =
                    IBatisMappingService.Mapper.QueryForObject<TProbenahmeType>(ListAllIBatisQueryId, parameters);
                if (probenahme != null)
                {
                    // Without load options everything is loaded, so the plain FindById(id) returns
                    // a fully populated record.
                    if (memberLoadOptions == null)
                    {
                        memberLoadOptions = new MemberLoadOptions<TProbenahmeType>(true);
                    }

                    // Each loader reads the id from the stub object already on the record; the ?.
                    // lets a missing reference reach the repository as a null id instead of
                    // throwing here.
                    LoadAndAssignMember(probenahme, p => p.Betrieb, memberLoadOptions, () =>
                    {
                        return betriebRepository.FindById(probenahme.Betrieb?.Id);
                    });

                    LoadAndAssignMember(probenahme, p => p.BezugsQuellen, memberLoadOptions, () =>
                    {
                        return DomainTypeHelper.FindAllAssociationsForBaseDomainObject<BezugsQuelle>(probenahme,
                            "PROBENAHMEN_BEZUGSQUELLEN",
                            "PROBENAHMEN_ID",
                            "BEZUGSQUELLEN_ID",
                            idc => bezugsquellenRepository.FindById(idc));
                    });

                    LoadAndAssignMember(probenahme, p => p.BetriebsArt, memberLoadOptions, () =>
                    {
                        return betriebsartRepository.FindById(probenahme.BetriebsArt?.Id);
                    });

                    LoadAndAssignMember(probenahme, p => p.Labor, memberLoadOptions,
                        () => catalogEntryRepository.FindById<UntersuchungsAemterCatalogEntry>(probenahme.Labor?.Id));
                    LoadAndAssignMember(probenahme, p => p.VersandArt, memberLoadOptions,
                        () => catalogEntryRepository.FindById<VersandartenCatalogEntry>(probenahme.VersandArt?.Id));
                    LoadAndAssignMember(probenahme, p => p.AufbewahrungBisVersand, memberLoadOptions,
                        () => catalogEntryRepository.FindById<LagerCatalogEntry>(probenahme.AufbewahrungBisVersand?.Id));
                    LoadAndAssignMember(probenahme, p => p.LaborSachgebiet, memberLoadOptions,
                        () => catalogEntryRepository.FindById<AnlieferOrteCatalogEntry>(probenahme.LaborSachgebiet?.Id));

                    LoadAndAssignMember(probenahme, p => p.Verantwortlicher, memberLoadOptions,
                        () => betriebsPersonalRepository.FindById(probenahme.Verantwortlicher?.Id));

                    LoadAndAssignMember(probenahme, p => p.AttachedDocuments, memberLoadOptions,
                        () => attachedDocumentRepository.FindByOwner(probenahme.Id));

                    return probenahme;
                }
            }

            // Also returned when no non-deleted row has this id.
            return null;
        }

        /// <summary>
        ///     Erstellt für ein Taetigkeit History Objekt, welches an dem Server gesendet wird.
        /// </summary>
        /// <param name="taetigkeit">Die betreffende Taetigkeit</param>
        /// <param name="taetigkeitType">Der Taetigkeit Typ</param>
        public void CreateTaetigkeitHistory(ProbenahmeBase taetigkeit, TaetigkeitType taetigkeitType)
        {
            // The history text is the fixed label followed by a line break and the record number,
            // e.g. number 4711 gives "Probenummer:\n4711".
            taetigkeitHistorieRepository.CreateByTaetigkeitAndStore(taetigkeit, taetigkeitType,
                "Probenummer:\n" + taetigkeit.Nummer);
        }

        /// <summary>
        /// Setzt den Status eines übergebenen Domain Objekts.
        /// </summary>
        /// <param name="obj">Betreffendes Domain Object</param>
        /// <param name="state">Zu setzende Status</param>
        /// <param name="stateText">Optionaler Status Text</param>
        public void SetState(TProbenahmeType obj, MutableState state, string stateText = null)
        {
            // The state is written first; the history entry is only created once that call has
            // returned without throwing.
            DomainTypeHelper.SetTransferableState(SourceTableName, obj, state, stateText);

            // Only the move to Transmitted is logged, with the sample's own kind; setting that state
            // twice creates two history entries.
            if (state == MutableState.TRANSMITTED)
            {
                ((IBasicTaetigkeitRepository<TProbenahmeType>)this).CreateTaetigkeitHistory(obj);
            }
        }

        /// <summary>
        /// Sucht ein Objekt nach dessen ID und lädt entsprechend der Einstellung alle Details.
        /// </summary>
        /// <param name="id">Die Id des Objekts</param>
        /// <param name="loadAll">Falls true, werden alle Details geladen</param>
        /// <returns></returns>
        public DomainType FindByIdAndLoadMembers(string id, bool loadAll)
        {
            // Passing false loads none of the related details; only the row itself is mapped.
            return FindById(id, new MemberLoadOptions<TProbenahmeType>(loadAll));
        }

        /// <summary>
        /// Der Typ des Domain Objekts welches von dem Repository unterstützt wird.
        /// </summary>
        /// <returns>Typ des Domain Objekts</returns>
        public Type SupportsType()
        {
            return typeof(TProbenahmeType);
        }

        /// <summary>
        /// Liefert alle baseRepository-Einträge anhand des Betriebes und des Status ohne Details zu laden.
        /// </summary>
        /// <param name="betrieb">Betreffender Betrieb</param>
        /// <param name="states">Aktueller Status</param>
        /// <returns>Alle DomainType-Objekte die diesem Betrieb und dem Status zugeordnet sind.</returns>
        public IList<DomainType> ListByBetriebAndStateLoadNoMembers(Betrieb betrieb, MutableState[] states)
        {
            // Runs the same query as ListByBetriebAndState and only casts each item, so it carries
            // the same rules for a null company and null states.
            return ListByBetriebAndState(betrieb, states).Select(k => (DomainType)k).ToList();
        }

        /// <summary>
        ///     Infomationen für den TaetigkeitHistory-Datensatz ermitteln.
        /// </summary>
        /// <param name="id">Der Primärschlüssel des Datensatzes</param>
        /// <returns>TaetigkeitInfo-Objekt</returns>
        public TaetigkeitInfo GetTaetigkeitInfo(string id)
        {
            return GetTaetigkeitInfoByTable(id, SourceTableName);
        }
    }
}
