/*
 * Persists FmKontrolle records and their dependents. The constructor points the inherited
 * Kontrolle base at FM-specific query ids and table names, so the base's generic list, find, store
 * and delete routines work on the FM tables. This class adds the FM extras:
 * FmKennzeichnungsKontrollPosition rows kept in sync through an Entity Framework unit of work,
 * probe links in KONTROLLEN_PROBENAHMEN, and the BETRIEBE.IS_EIGENER_AUFTRAG flag set by raw
 * Dapper SQL. Reads go through InternalFindById and then fill positions and probes as the member
 * load options allow. Setting the state to TRANSMITTED also writes an activity history entry.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Dapper;
using MobileClientXT.Domain;
using MobileClientXT.Persistence.EntityFramework;
using MobileClientXT.Persistence.Repositories.EntityFramework;
using MobileClientXT.Persistence.Services;

namespace MobileClientXT.Persistence.Repositories.Ibatis.Kontrolle {

  /// <summary>
  /// Exported through MEF under two contracts, so it can be resolved as the typed FmKontrolle
  /// repository or through the non-generic lookup that uses SupportsType and
  /// FindByIdAndLoadMembers.
  /// </summary>
  [Export(typeof (IFmKontrolleRepository))]
  [Export(typeof (INonGenericBasicRepository))]
  public class FmKontrolleRepositoryIBatis : KontrolleBaseRepositoryIBatis, IFmKontrolleRepository, INonGenericBasicRepository {
    /// <summary>
    /// Used only by FindById, to resolve the probes linked through KONTROLLEN_PROBENAHMEN.
    /// </summary>
    private readonly IFmProbenahmeRepository fmProbenahmeRepository;

    /// <summary>
    /// Used by CreateTaetigkeitHistory, which SetState calls when a Kontrolle reaches TRANSMITTED.
    /// </summary>
    private readonly ITaetigkeitHistorieRepository taetigkeitHistorieRepository;

    /// <summary>
    /// Every dependency except the probe and history repositories goes to the base class; the body
    /// then replaces the base's query ids and table names with FM-specific ones.
    /// </summary>
    [ImportingConstructor]
    public FmKontrolleRepositoryIBatis(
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
        IFmProbenahmeRepository fmProbenahmeRepository,
        DBProfile.IDataBaseProfileManager dataBaseProfileManager,
        ITaetigkeitHistorieRepository taetigkeitHistorieRepository,
        IAttachedFileRepository attachedFileRepository
        )
      : base(
          iBatisMappingService,
          guidService,
          accountRepository,
          domainTypeHelper,
          betriebRepository,
          massnahmeRepository,
          betriebsartRepository,
          betriebsPersonalRepository,
          attachedDocumentRepository,
          terminRepository,
          catalogEntryRepository,
          betriebsAbteilungRepository,
          orMappingService,
          checklistResultRepository,
          dataBaseProfileManager,
          attachedFileRepository
      ) {
      this.fmProbenahmeRepository = fmProbenahmeRepository;
      this.taetigkeitHistorieRepository = taetigkeitHistorieRepository;
      // Listing by Betrieb, listing by state and finding by id all use the same mapped statement,
      // so the parameters passed in decide which rows come back.
      ListByBetriebIBatisQueryId = "getAllFmKontrollen";
      ListByStateIBatisQueryId = "getAllFmKontrollen";
      FindKontrolleByIdIBatisQueryId = "getAllFmKontrollen";
      DeleteIBatisQueryId = "deleteFmKontrolle";
      FindKontrollBereicheByKontrolleIBatisQueryId = "getKontrollBereicheByFmKontrolle";
      FindAllKontrollPunkteByKontrollBereichIBatisQueryId = "getFmKontrollPunkte";
      DeleteKontrollBereichIBatisQueryId = "deleteFmKontrollBereich";
      DeleteKontrollPunktIBatisQueryId = "deleteFmKontrollPunkt";
      KontrollPunkteTableName = "FMK_KONTROLLPUNKTE";
      KontrollPunkteTableForeignKeyKontrollBereiche = "FMK_KONTROLLBEREICHE_ID";
      KontrollBereicheTableName = "FMK_KONTROLLBEREICHE";
      StoreKontrollBereichIBatisQueryId = "insertFmKontrollBereich";
      StoreKontrollPunktIBatisQueryId = "insertFmKontrollPunkt";
      InsertKontrolleIBatisQueryId = "insertFmKontrolle";
      UpdateKontrolleIBatisQueryId = "updateFmKontrolle";
      BaseTableName = "FM_KONTROLLEN";
      // Adds join tables, each paired with the Kontrolle id column, to the inherited
      // DeleteAssociations collection.
      DeleteAssociations.Add(new Tuple<string, string>("KONTROLLEN_PROBENAHMEN", DEFAULT_KONTROLLE_ID_JOIN_FIELD));
      DeleteAssociations.Add(new Tuple<string, string>("RISIKO_BEWERTUNGEN", DEFAULT_KONTROLLE_ID_JOIN_FIELD));
    }

    public IList<FmKontrolle> ListByBetrieb(Betrieb betrieb) {
      return InternalListByBetrieb<FmKontrolle>(betrieb);
    }

    public IList<FmKontrolle> ListByBetriebAndState(Betrieb betrieb, MutableState[] states) {
      // Adds the Betrieb's id as a "betriebId" parameter next to the state filter.
      return InternalListByState<FmKontrolle>(states, new Tuple<string, object>("betriebId", betrieb.Id));
    }

    public void CreateTaetigkeitHistory(FmKontrolle fmkontrolle) {
      // The history text is the label, a newline, then the Aktenzeichen; for example, Aktenzeichen
      // "A-1" gives "PrüfberichtsNr:\nA-1".
      taetigkeitHistorieRepository.CreateByTaetigkeitAndStore(fmkontrolle, TaetigkeitType.ltFmKontrolle, string.Format("PrüfberichtsNr:" + "\n" + "{0}", fmkontrolle.Aktenzeichen), null);
    }

    public IList<FmKontrolle> ListValidByBetriebWithDetails(Betrieb betrieb) {
      // Positions are loaded after the detailed list because LoadKennzeichnungskontrollPositionen
      // looks for them through each Kontrolle's KontrollBereiche.
      IList<FmKontrolle> list = InternalListValidByBetriebWithDetails<FmKontrolle, FmKontrollBereich, FmKontrollPunkt>(betrieb, TaetigkeitType.ltFmKontrolle);
      foreach (var kontrolle in list) {
        LoadKennzeichnungskontrollPositionen(kontrolle);
      }
      return list;
    }

    public IList<FmKontrolle> ListByBetriebMitVerstoss(Betrieb betrieb) {
      // Runs KontrolleHasVerstoss once for each Kontrolle of the Betrieb, so the cost grows with
      // the number of Kontrollen.
      return InternalListByBetrieb<FmKontrolle>(betrieb).Where(k => KontrolleHasVerstoss(k.Id)).ToList();
    }

    public void SetKontrollpunktPosition(KontrollPunktBase kontrollPunkt, int position) {
      // The table name is written out here and matches the KontrollPunkteTableName set in the
      // constructor.
      domainTypeHelper.SetPosition("FMK_KONTROLLPUNKTE", kontrollPunkt, position);
    }

    public IList<FmKontrolle> ListByAssociatedPersonal(BetriebsPersonal personal) {
      // Each associated id is resolved with FindById and null load options, and FindById turns
      // null into load-all, so every result is fully loaded.
      return new List<FmKontrolle>(domainTypeHelper.FindAllAssociationsForBaseDomainObject<FmKontrolle>(personal, KONTROLLEN_BETRIEBSPERSONAL_TABLE_NAME, "BETRIEBSPERSONAL_ID", DEFAULT_KONTROLLE_ID_JOIN_FIELD, i => FindById(i, null)));
    }

    public IList<FmKontrolle> ListByAssociatedAbteilung(BetriebsAbteilung abteilung) {
      // Links an Abteilung to Kontrollen through the KontrollBereiche table and its
      // BETRIEBS_KONTROLLBEREICHE_ID column.
      return
          new List<FmKontrolle>(domainTypeHelper.FindAllAssociationsForBaseDomainObject<FmKontrolle>(abteilung, KontrollBereicheTableName, "BETRIEBS_KONTROLLBEREICHE_ID", DEFAULT_KONTROLLE_ID_JOIN_FIELD, i => FindById(i, null)));
    }

    public IList<FmKontrolle> ListByState(MutableState state) {
      return InternalListByState<FmKontrolle>(new[] { state });
    }

    public IList<FmKontrolle> ListByState(MutableState[] states) {
      return InternalListByState<FmKontrolle>(states);
    }

    public int CountOpen() {
      return domainTypeHelper.CountByState(BaseTableName, true, MutableState.OPEN);
    }

    public int CountTransmitted() {
      return domainTypeHelper.CountByState(BaseTableName, true, MutableState.TRANSMITTED);
    }

    public int CountUnfinished() {
      // Counts rows in any of the states that Transferable reports as unfinished.
      return domainTypeHelper.CountByState(BaseTableName, true, Transferable.GetUnfinishedStates());
    }

    public void DeleteAll() {
      throw new NotImplementedException();
    }

    /// <summary>
    /// Removes only TRANSMITTED Kontrollen dated before the given date; the callback runs after
    /// each Delete, so it receives a Kontrolle whose rows are already gone.
    /// </summary>
    public void DeleteB4Date(DateTime date, Action<TaetigkeitBase> removeAssociations = null) {
      var datebase = new Tuple<string, object>("b4Date", date);
      var transfered = new MutableState[] { MutableState.TRANSMITTED };
      var fmKontrollen = InternalListByState<FmKontrolle>(transfered, datebase);
      foreach (var fmKontrolle in fmKontrollen) {
        Delete(fmKontrolle);
        if (removeAssociations != null) {
          removeAssociations(fmKontrolle);
        }
      }
    }

    public void Delete(FmKontrolle fmKontrolle) {
      InternalDelete<FmKontrollBereich, FmKontrollPunkt>(fmKontrolle);
    }

    /// <summary>
    /// Unlike the callback overload, this one queries the mapper directly with "b4Date" and adds a
    /// "state" parameter only when one is given, then deletes each returned Kontrolle.
    /// </summary>
    public void DeleteB4Date(DateTime date, MutableState? state = null) {
      var parameters = new Dictionary<string, object> { { "b4Date", date } };
      if (state != null) {
        parameters.Add("state", state);
      }
      var ownAssignments
          = iBatisMappingService.Mapper.QueryForList<FmKontrolle>(ListByBetriebIBatisQueryId, parameters);
      foreach (var kontrolle in ownAssignments) {
        InternalDelete<FmKontrollBereich, FmKontrollPunkt>(kontrolle);
      }
    }

    public void DeleteByBetrieb(Betrieb betrieb, MutableState? state = null) {
      InternalDeleteByBetrieb<FmKontrolle, FmKontrollBereich, FmKontrollPunkt>(betrieb, state);
    }

    /// <summary>
    /// Order matters here: AUFTRAG_ID has to be read before the base delete removes the
    /// FM_KONTROLLEN row, and the positions go before the rest of the Kontrolle.
    /// </summary>
    protected override void InternalDelete<TKontrollBereichType, TKontrollPunktType>(KontrolleBase kontrolle) {
      // Only a Kontrolle in a valid edit state gives its order back to the Betrieb, by setting
      // IS_EIGENER_AUFTRAG to 1 on the Betrieb holding that AUFTRAG_ID, the reverse of what Store
      // sets.
      if (Transferable.GetValidEditStates().Any(s => s == kontrolle.State)) {
        using (var con = DataBaseProfileManager.GetConnectionService().GetConnection()) {
          var auftragIds = con.Query<string>("SELECT AUFTRAG_ID FROM FM_KONTROLLEN WHERE ID=@Id", new { Id = kontrolle.Id });
          // A NULL AUFTRAG_ID still gives one null element, and the comparison with NULL then
          // matches no Betrieb, so nothing is updated.
          if ((auftragIds != null) && auftragIds.Any()) {
            con.Execute("UPDATE BETRIEBE b SET IS_EIGENER_AUFTRAG=1 WHERE b.AUFTRAG_ID=@Id", new { Id = auftragIds.FirstOrDefault() });
          }
        }
      }
      using (var uow = new UnitOfWork(orMappingService.GetNewDataContext())) {
        FmKennzeichnungsKontrollPositionRepositoryEf.DeleteAllKennzeichnungsKontrollPositionenByKontrolle(uow.Repository<FmKennzeichnungsKontrollPosition>(), kontrolle.Id);
      }
      base.InternalDelete<TKontrollBereichType, TKontrollPunktType>(kontrolle);
    }

    /// <summary>
    /// Positions are replaced as a whole: all stored ones for this Kontrolle id are deleted, each
    /// one in the list is inserted or updated, and Save commits before the base store runs.
    /// </summary>
    public void Store(FmKontrolle fmKontrolle) {
      using (IDbContext dbContext = orMappingService.GetNewDataContext()) {
        using (var unitOfWork = new UnitOfWork(dbContext)) {
          // delete all previous KennzeichnungsKontrollPositionen
          FmKennzeichnungsKontrollPositionRepositoryEf.DeleteAllKennzeichnungsKontrollPositionenByKontrolle(unitOfWork.Repository<FmKennzeichnungsKontrollPosition>(), fmKontrolle.Id);
          foreach (var kennzeichnungsKontrollPosition in fmKontrolle.KennzeichnungsKontrollPositionList) {
            FmKennzeichnungsKontrollPositionRepositoryEf.InsertOrUpdate(unitOfWork.Repository<FmKennzeichnungsKontrollPosition>(), kennzeichnungsKontrollPosition);
          }
          unitOfWork.Save(false);
        }
      }

      InternalStore<FmKontrollBereich, FmKontrollPunkt>(fmKontrolle);
      // Writes the probe links into KONTROLLEN_PROBENAHMEN from FmProbenahmenList.
      domainTypeHelper.CreateMultipleDomainObjectAssociations(fmKontrolle, new List<DomainType>(fmKontrolle.FmProbenahmenList), "KONTROLLEN_PROBENAHMEN", DEFAULT_KONTROLLE_ID_JOIN_FIELD, "PROBENAHMEN_ID", true);
      // When the Kontrolle carries an order, its Betrieb is flagged as not its own order;
      // fmKontrolle.Betrieb must then be set.
      if (!string.IsNullOrEmpty(fmKontrolle.AuftragId)) {
        using (var con = DataBaseProfileManager.GetConnectionService().GetConnection()) {
          con.Execute("UPDATE BETRIEBE b SET IS_EIGENER_AUFTRAG=0 WHERE b.ID=@Id", new { Id = fmKontrolle.Betrieb.Id });
        }
      }
    }

    /// <summary>
    /// Hides the base FindById. The base call receives the options as given (possibly null), and
    /// only after it returns does null become load-all for the members loaded here.
    /// </summary>
    public new FmKontrolle FindById(string id, MemberLoadOptions<FmKontrolle> memberLoadOptions = null) {
      FmKontrolle fmKontrolle = InternalFindById<FmKontrolle, FmKontrollBereich, FmKontrollPunkt>(id, TaetigkeitType.ltFmKontrolle, memberLoadOptions);
      if (memberLoadOptions == null) {
        memberLoadOptions = new MemberLoadOptions<FmKontrolle>(true);
      }
      // Runs even when no Kontrolle was found; LoadKennzeichnungskontrollPositionen does nothing
      // on null.
      if (CanLoadMember<FmKontrolle, List<FmKennzeichnungsKontrollPosition>>(k => k.KennzeichnungsKontrollPositionList, memberLoadOptions)) {
        LoadKennzeichnungskontrollPositionen(fmKontrolle);
      }
      if (fmKontrolle != null) {
        LoadAndAssignMember(
            fmKontrolle, k => k.FmProbenahmenList, memberLoadOptions,
            () => domainTypeHelper.FindAllAssociationsForBaseDomainObject(
                fmKontrolle,
                "KONTROLLEN_PROBENAHMEN",
                DEFAULT_KONTROLLE_ID_JOIN_FIELD,
                "PROBENAHMEN_ID",
                delegate(string idc) { return fmProbenahmeRepository.FindById(idc, new MemberLoadOptions<FmProbenahme>(false)); })
            );
      }
      return fmKontrolle;
    }

    private static NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();

    /// <summary>
    /// Uses the first KontrollBereich flagged IsKennzeichnungsKontrollWrapper. The cast assumes
    /// every KontrollBereich is an FmKontrollBereich; any other type raises InvalidCastException.
    /// </summary>
    private void LoadKennzeichnungskontrollPositionen(FmKontrolle fmKontrolle) {
      if (fmKontrolle != null) {
        if (fmKontrolle.KontrollBereiche != null) {
          KontrollBereichBase kennzeichnungsKontrollBereiche = fmKontrolle.KontrollBereiche.FirstOrDefault(kb => ((FmKontrollBereich)kb).IsKennzeichnungsKontrollWrapper);
          if (kennzeichnungsKontrollBereiche != null) {
            using (var unitOfWork = new UnitOfWork(orMappingService.GetNewDataContext())) {
              // Each KontrollPunkt gets at most one position (FirstOrDefault), loaded with its
              // referenced entities. Matches are appended and the list is not cleared first.
              foreach (var kp in kennzeichnungsKontrollBereiche.KontrollPunkte) {
                FmKennzeichnungsKontrollPosition existingPos = unitOfWork.Repository<FmKennzeichnungsKontrollPosition>()
                                                                .Query().Include(e => e.FuttermittelArt).Include(e => e.HerkunftsLand)
                                                                .Include(e => e.Hersteller).Include(e => e.InverkehrbringerArt).Include(e => e.FmSortimentsPosition)
                                                                .Include(e => e.FmProbenahme)
                                                                .Filter(f => f.KontrollPunktId == kp.Id).Get().FirstOrDefault();
                if (existingPos != null) {
                  fmKontrolle.KennzeichnungsKontrollPositionList.Add(existingPos);
                }
              }
            }
          }
        }
      }
    }

    public void SetState(FmKontrolle fmKontrolle, MutableState state, string stateText = null) {
      // The state is stored first; the history entry is added only when the new state is
      // TRANSMITTED.
      domainTypeHelper.SetTransferableState("FM_KONTROLLEN", fmKontrolle, state, stateText);
      if (state == MutableState.TRANSMITTED) {
        CreateTaetigkeitHistory(fmKontrolle);
      }
    }

    public IList<FmKontrolle> ListAll() {
      throw new NotImplementedException();
    }

    public DomainType FindByIdAndLoadMembers(string id, bool loadAll) {
      // loadAll goes straight into the load options, so false skips the members FindById would
      // otherwise fill.
      return FindById(id, new MemberLoadOptions<FmKontrolle>(loadAll));
    }

    public Type SupportsType() {
      return typeof (FmKontrolle);
    }

    public IList<DomainType> ListByBetriebAndStateLoadNoMembers(Betrieb betrieb, MutableState[] states) {
      // Casts each Kontrolle from ListByBetriebAndState to DomainType.
      return ListByBetriebAndState(betrieb, states).Select(k => (DomainType)k).ToList();
    }

    public Domain.External.TaetigkeitInfo GetTaetigkeitInfo(string id) {
      // When the FM_KONTROLLEN lookup returns null, falls back to finding the owner through a
      // Kontrollpunkt with this id.
      return GetTaetigkeitInfoByTable(id, "FM_KONTROLLEN") ?? GetOwnerInfoKontrollpunkt("FM_KONTROLLEN", id);
    }
  }
}
