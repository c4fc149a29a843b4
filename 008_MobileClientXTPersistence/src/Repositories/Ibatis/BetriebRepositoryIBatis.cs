/*
 * Reads, writes and deletes Betrieb records and their dependent rows. Most of the work goes
 * through named statements of the iBatis mapper held by DBMappingServiceIBatis, with some lookups
 * through short-lived UnitOfWork contexts and one raw Dapper connection. The search overload of
 * ListAll turns a SearchRequest and a BetriebSearchParam into a parameter dictionary for a named
 * statement. FindById reads the row and then fills its lists and catalog references through
 * LoadAndAssignMember and the injected sibling repositories. Store inserts or updates the row and
 * rewrites features, numbers and editable checklist associations, while Delete removes dependents
 * through container-resolved repositories before the row itself. EnableExternalIdCache fills two
 * in-memory caches that FindByExternalId and IsInBegehungsliste read until DisableExternalIdCache
 * clears them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Linq;
using System.Linq.Expressions;
using Dapper;
using FirebirdSql.Data.FirebirdClient;
using NLog;
using MobileClientXT.Domain;
using MobileClientXT.Domain.Catalogs;
using MobileClientXT.Domain.Settings;
using MobileClientXT.Foundation;
using MobileClientXT.Persistence;
using MobileClientXT.Persistence.EntityFramework;
using MobileClientXT.Persistence.Search;
using MobileClientXT.Persistence.Services;

namespace MobileClientXT.Persistence.Repositories.Ibatis
{
  /// <summary>
  /// Exported to MEF under IBetriebRepository. Besides the readonly collaborators set by the
  /// importing constructor, the only instance state is the two cache fields.
  /// </summary>
  [Export(typeof(IBetriebRepository))]
  public class BetriebRepositoryIBatis : RepositoryBase, IBetriebRepository
  {
    #region Composite

    private readonly DBMappingServiceIBatis iBatisMappingService;
    private readonly IORMappingService orMappingService;
    private readonly IGuidService guidService;

    private readonly ISearchItemEvaluator searchItemEvaluator;

    private readonly ITransactionManager transactionManager;
    /// <summary>
    /// Used only by Delete, which resolves further repositories from it at call time.
    /// </summary>
    private readonly CompositionContainer container;

    private readonly IBetriebsAbteilungRepository betriebsAbteilungRepository;
    private readonly IBetriebsartRepository betriebsartRepository;
    private readonly IBetriebsPersonalRepository betriebsPersonalRepository;
    private readonly ICatalogEntryRepository catalogEntryRepository;
    private readonly ITerminRepository terminRepository;
    private readonly DomainTypeHelper domainTypeHelper;

    /// <summary>
    /// Maps an external id to its id pair and is filled by EnableExternalIdCache. While it is null
    /// the cache is off, and FindByExternalId queries the database instead.
    /// </summary>
    private IDictionary<String, ExternalAssociatedDomainType> externalIdCache;
    /// <summary>
    /// Holds the external ids of rows whose FavoritPosition is above zero and is filled together
    /// with externalIdCache. While it is null, IsInBegehungsliste skips the cached path.
    /// </summary>
    private List<String> Begehungsliste;

    private static Logger logger = LogManager.GetCurrentClassLogger();

    /// <summary>
    /// Only stores the collaborators and passes dataBaseProfileManager on to RepositoryBase.
    /// </summary>
    [ImportingConstructor]
    public BetriebRepositoryIBatis(DBMappingServiceIBatis iBatisMappingService,
                                   IGuidService guidService,
                                   ISearchItemEvaluator searchItemEvaluator,
                                   CompositionContainer container,
                                   IBetriebsAbteilungRepository betriebsAbteilungRepository,
                                   IBetriebsPersonalRepository betriebsPersonalRepository,
                                   IBetriebsartRepository betriebsartRepository,
                                   ICatalogEntryRepository catalogEntryRepository,
                                   ITerminRepository terminRepository,
                                   DomainTypeHelper domainTypeHelper,
                                   ITransactionManager transactionManager,
                                   IORMappingService orMappingService,
                                   DBProfile.IDataBaseProfileManager dataBaseProfileManager)
      : base(dataBaseProfileManager)
    {
      this.iBatisMappingService = iBatisMappingService;
      this.guidService = guidService;
      this.searchItemEvaluator = searchItemEvaluator;
      this.container = container;
      this.betriebsartRepository = betriebsartRepository;
      this.betriebsAbteilungRepository = betriebsAbteilungRepository;
      this.betriebsPersonalRepository = betriebsPersonalRepository;
      this.catalogEntryRepository = catalogEntryRepository;
      this.terminRepository = terminRepository;
      this.domainTypeHelper = domainTypeHelper;
      this.transactionManager = transactionManager;
      this.orMappingService = orMappingService;
    }

    #endregion

    #region IBetriebRepository Member

    /// <summary>
    /// Builds named parameters for the getBetriebeForSearchList statement from the request and the
    /// optional flags. A flag that is off adds no key at all. searchRequest must not be null,
    /// because its text and items are read before anything else. After the query, each row's
    /// TerminList loader is handed to LoadAndAssignMember with the caller's options, so there can
    /// be one terminRepository call per returned row.
    /// </summary>
    public IList<Domain.Betrieb> ListAll(SearchRequest searchRequest, BetriebSearchParam searchParams = null, MemberLoadOptions<Domain.Betrieb> memberLoadOptions = null)
    {
      IDictionary<string, Object> parameters = new Dictionary<string, Object>();
      // searchItems always starts as the evaluated items. The Betreiber search and the
      // Nebenbetriebsart search below replace it with an empty list.
      parameters.Add("searchItems", searchItemEvaluator.EvaluateItems(searchRequest));
      parameters.Add("searchText", searchRequest.SearchText);

      if (searchParams != null)
      {
        if (searchParams.AddAllSearchItemResults)
        {
          parameters.Add("addSearchItemResults", true);
        }

        if (searchParams.SearchHauptBetriebsart)
        {
          parameters.Add("hauptbetriebsart", true);
        }

        if (searchParams.SearchMeineFavoriten)
        {
          parameters.Add("searchFavoriten", true);
        }

        if (searchParams.SearchMeinUeberwachnungsBezirk)
        {
          parameters.Add("searchUeberwachnungsBezirke", true);
        }

        if (searchParams.SearchMeinAuftrag)
        {
          parameters.Add("searchAuftrag", true);
        }

        if (searchParams.SearchBetreiber)
        {
          // The search text is wrapped in percent signs, so the text abc gives %abc%, and
          // searchItems is replaced by an empty list of tuples.
          parameters.Add("searchBetreiber", String.Concat("%", searchRequest.SearchText, "%"));
          parameters["searchItems"] = new List<Tuple<String, String>>();
        }

        // The two branches exclude each other, so searchNebenbetriebsarten is added at most once;
        // a second Dictionary.Add of the same key would throw. The all-and-Nebenbetriebsart case
        // passes a single blank instead of a pattern.
        if (searchParams.SearchInAllAndNebenbetriebsart)
        {
          parameters.Add("searchInAllAndNebenbetriebsart", true);
          parameters.Add("searchNebenbetriebsarten", " ");
        }
        else if (searchParams.SearchNebenBetriebsart)
        {
          parameters.Add("searchNebenbetriebsarten", String.Concat("%", searchRequest.SearchText, "%"));
          parameters["searchItems"] = new List<Tuple<String, String>>();
        }

        // A radius search needs a tuple whose first item is above zero. Items one to three go out
        // as the distance, latitude and longitude keys, and a null tuple or a distance of 0 adds
        // none of them.
        if (searchParams.SearchUmkreis != null && searchParams.SearchUmkreis.Item1 > 0)
        {
          parameters.Add("searchUmkreis_DIST", searchParams.SearchUmkreis.Item1);
          parameters.Add("searchUmkreis_LAT", searchParams.SearchUmkreis.Item2);
          parameters.Add("searchUmkreis_LONG", searchParams.SearchUmkreis.Item3);
        }

        if (searchParams.SearchBegehung)
        {
          parameters.Add("searchBegehungsListe", true);
        }

        // Collects the chosen Termin kinds as a comma list. For example, SearchNextTermin plus
        // SearchLastKontrolltermin gives "0," then "2," then "3,", so the clause becomes WHERE
        // TERMINART in (0,2,3).
        String terminArt = "";

        if (searchParams.SearchNextTermin)
        {
          terminArt += "0,";
        }
        if (searchParams.SearchKontrolltermin)
        {
          terminArt += "1,";
        }
        // SearchNextTermin also adds 2, so on its own it already covers both 0 and 2.
        if (searchParams.SearchNachkontrollTermin || searchParams.SearchNextTermin)
        {
          terminArt += "2,";
        }
        if (searchParams.SearchLastKontrolltermin)
        {
          terminArt += "3,";
        }
        if (searchParams.SearchLastProbenahmetermin)
        {
          terminArt += "4,";
        }

        if (!String.IsNullOrEmpty(terminArt))
        {
          // Trim removes the trailing comma. The statement receives a complete WHERE clause as a
          // string.
          parameters.Add("nextTerminWhere", "WHERE TERMINART in (" + terminArt.Trim(new Char[] { ',' }) + ")");
        }

        // Applies only when a filter other than Undefiniert is set. Any given dates go out as
        // fromDate and toDate. With neither date, a flag named searchMit plus the enum member's
        // name is set instead, so a member named X yields searchMitX. In every filtered case the
        // member name itself is also added as a key with the fixed text value below.
        if (searchParams.FilterTermin != FilterTermin.Undefiniert)
        {
          if (searchParams.FromDate != null)
          {
            parameters.Add("fromDate", searchParams.FromDate.Value);
          }
          if (searchParams.ToDate != null)
          {
            parameters.Add("toDate", searchParams.ToDate.Value);
          }

          if (searchParams.FromDate == null && searchParams.ToDate == null)
          {
            parameters.Add(string.Concat("searchMit", searchParams.FilterTermin.ToString("F")), true);
          }

          parameters.Add(searchParams.FilterTermin.ToString("F"), "BEZEICHNUNG_EGAL_Terminartfilter");
        }

        if (searchParams.Order)
        {
          parameters.Add("orderResult", "BEZEICHNUNG_Egal");
        }
      }

      // The statement runs once. Member loading afterwards works row by row.
      IList<Domain.Betrieb> result = iBatisMappingService.Mapper.QueryForList<Domain.Betrieb>("getBetriebeForSearchList", parameters);
      foreach (Domain.Betrieb betrieb in result)
      {
        LoadAndAssignMember(betrieb, b => b.TerminList, memberLoadOptions, () => terminRepository.ListByBetrieb(betrieb));
      }

      return result;

    }

    public Int32 CountAll()
    {
      // The count statement takes no parameters, so null is passed.
      return iBatisMappingService.Mapper.QueryForObject<Int32>("getBetriebeCount", null);
    }

    /// <summary>
    /// A null or empty Id marks a new Betrieb: InitializeIdAndDates runs before insertBetrieb. An
    /// existing Betrieb only gets UpdatedOn set to local time before updateBetrieb. Child rows are
    /// written after the row, so a new Betrieb already has its id by then.
    /// </summary>
    public void Store(Betrieb betrieb)
    {
      if (String.IsNullOrEmpty(betrieb.Id))
      {
        this.domainTypeHelper.InitializeIdAndDates(betrieb);

        iBatisMappingService.Mapper.Insert("insertBetrieb", betrieb);
      }
      else
      {
        betrieb.UpdatedOn = DateTime.Now;
        iBatisMappingService.Mapper.Update("updateBetrieb", betrieb);
      }

      // Features and numbers are rewritten from scratch on every store: all existing rows are
      // deleted, then each list entry is inserted again with a freshly initialized id and dates;
      // the display-only approval number entry added by FindById is skipped.
      DeleteExtendedData(betrieb);
      betrieb.BetriebsMerkmalList.ToList().ForEach(merkmal =>
                  {
                    this.domainTypeHelper.InitializeIdAndDates(merkmal);
                    iBatisMappingService.Mapper.Insert("InsertBetriebsMerkmal", merkmal);
                  });
      // An entry is skipped only when all three conditions hold: Nummer is empty, ZulassungsNummer
      // is set, and NummernArtBezeichnung equals ZulassungsNummer. With ZulassungsNummer Z, the
      // entry (Z, "") is dropped while (Z, "7") is saved.
      betrieb.BetriebsNummerList.Where(n => !(String.IsNullOrEmpty(n.Nummer) && !String.IsNullOrEmpty(betrieb.ZulassungsNummer) && n.NummernArtBezeichnung == betrieb.ZulassungsNummer)).ToList().ForEach(betriebsnummer =>
                  {
                    this.domainTypeHelper.InitializeIdAndDates(betriebsnummer);
                    iBatisMappingService.Mapper.Insert("InsertBetriebsNummer", betriebsnummer);
                  });

      // Checklist associations are rewritten the same way. Every BETRIEBE_EDITABLE_CL_ENTRIES row
      // for this Betrieb is deleted, then one row is inserted per id, with the Betrieb and the id
      // as parameters. An empty list leaves no rows.
      this.domainTypeHelper.DeleteAllAssociationsForDomainObject(betrieb, "BETRIEBE_EDITABLE_CL_ENTRIES", "BETRIEBE_ID");
      betrieb.EditableRiskChecklistEntries.ForEach(l => iBatisMappingService.Mapper.Insert(
                    "InsertEditableRiskChecklistEntry",
                    new Dictionary<string, object> { { "betrieb", betrieb }, { "riskChecklistEntryId", l } })
      );
    }

    /// <summary>
    /// A null externalId returns null without a query. With the cache on and loadIdsOnly true, the
    /// answer comes from memory only: a hit yields a new Betrieb holding just Id and ExternalId,
    /// and a miss yields null without a database fallback. Otherwise getBetriebe runs with deleted
    /// set to 0 and no members are loaded.
    /// </summary>
    public Betrieb FindByExternalId(String externalId, Boolean loadIdsOnly = false)
    {
      if (externalId != null)
      {
        if (externalIdCache != null && loadIdsOnly == true)
        {
          ExternalAssociatedDomainType externalIdCacheEntry;
          this.externalIdCache.TryGetValue(externalId, out externalIdCacheEntry);

          if (externalIdCacheEntry != null)
          {
            Betrieb betrieb = new Betrieb();
            betrieb.Id = externalIdCacheEntry.Id;
            betrieb.ExternalId = externalIdCacheEntry.ExternalId;

            return betrieb;
          }

          return null;
        }

        IDictionary<String, Object> parameters = new Dictionary<String, Object>();
        parameters.Add("externalId", externalId);
        parameters.Add("deleted", 0);

        return iBatisMappingService.Mapper.QueryForObject<Betrieb>("getBetriebe", parameters);
      }

      return null;
    }

    /// <summary>
    /// Reads one row by id with deleted set to 0 and, if a row is found, runs the member loaders in
    /// turn. A null memberLoadOptions is replaced by new MemberLoadOptions(true) before the loaders
    /// run. A null id or a missing row returns null.
    /// </summary>
    public Betrieb FindById(System.String id, MemberLoadOptions<Betrieb> memberLoadOptions = null)
    {
      if (id != null)
      {
        IDictionary<String, Object> parameters = new Dictionary<String, Object>();
        parameters.Add("id", id);
        parameters.Add("deleted", 0);

        Betrieb betrieb = iBatisMappingService.Mapper.QueryForObject<Betrieb>("getBetriebe", parameters);

        if (betrieb != null)
        {
          if (memberLoadOptions == null)
          {
            memberLoadOptions = new MemberLoadOptions<Betrieb>(true);
          }

          LoadAndAssignMember(betrieb, b => b.BetriebsartList,
                                memberLoadOptions, () => betriebsartRepository.ListByBetrieb(betrieb));

          // Must run after BetriebsartList, because this loader picks the entry flagged
          // IsHauptBetriebsArt from that list. It yields null when the list is null or has no such
          // entry.
          LoadAndAssignMember(betrieb, b => b.HauptBetriebsArt, memberLoadOptions,
                                () => betrieb.BetriebsartList == null ? null :
                                  betrieb.BetriebsartList.FirstOrDefault(val => val.IsHauptBetriebsArt == true));

          LoadAndAssignMember(betrieb, b => b.BetriebsKontrollBereicheList, memberLoadOptions,
                                () => betriebsAbteilungRepository.ListByBetrieb(betrieb, false));

          LoadAndAssignMember(betrieb, b => b.BetriebsPersonalList, memberLoadOptions,
                                () => betriebsPersonalRepository.ListByBetrieb(betrieb, minimalSelect: false));

          // Open Termine come first, because false sorts before true. Within each group they are
          // ordered by FaelligBis ascending.
          LoadAndAssignMember(betrieb, b => b.TerminList, memberLoadOptions,
                                () => terminRepository.ListByBetrieb(betrieb)
                                                      .OrderBy(t => t.IsErledigt)
                                                      .ThenBy(t => t.FaelligBis)
                                                      .ToList());

          LoadAndAssignMember(betrieb, b => b.BetriebsPersonalList, memberLoadOptions,
                                () => betriebsPersonalRepository.ListByBetrieb(betrieb, minimalSelect: false));

          LoadAndAssignMember(betrieb, b => b.BetriebsMerkmalList, memberLoadOptions,
            () => iBatisMappingService.Mapper.QueryForList<BetriebsMerkmal>("getBetriebsMerkmale",
                                                          new Dictionary<string, object> { { "betriebId", betrieb.Id } })
          );

          LoadAndAssignMember(betrieb, b => b.BetriebsNummerList, memberLoadOptions,
            () => iBatisMappingService.Mapper.QueryForList<BetriebsNummer>("getBetriebsNummern",
                                                         new Dictionary<string, object> { { "betriebId", betrieb.Id } })
          );

          // An approval number is put in front of the loaded numbers as a display-only entry with
          // an empty number; Store skips that entry, so it is not saved.
          if (!String.IsNullOrEmpty(betrieb.ZulassungsNummer))
          {
            betrieb.BetriebsNummerList.Insert(0, new BetriebsNummer { Betrieb = betrieb, NummernArtBezeichnung = betrieb.ZulassungsNummer, Nummer = "" });
          }

          LoadAndAssignMember(betrieb, b => b.LastKontrolleDate, memberLoadOptions,
              () => iBatisMappingService.Mapper.QueryForObject<DateTime?>("getLastKontrollDate",
                                                                          new Dictionary<string, object> { { "betriebId", betrieb.Id } })
          );

          // The catalog data loaded depends on FbGlobal.Current. LM resolves only JahresUmsatz.
          // TAM loads the Sortiment positions and six catalog references. Any other value loads
          // none of them. Each loader opens its own UnitOfWork on a new data context and disposes
          // it before returning.
          switch (FbGlobal.Current)
          {
            case FbGlobal.MobilFachbereich.LM:
              LoadAndAssignMember(betrieb, b => b.JahresUmsatz, memberLoadOptions,
                () =>
                {
                  // Uses the id of the reference already on the row to fetch the full catalog
                  // entry. FirstOrDefault gives null when no entry has that id.
                  using (var unitOfWork = new UnitOfWork(this.orMappingService.GetNewDataContext()))
                  {
                    return unitOfWork.Repository<JahresUmsatzCatalogEntry>().Query()
                      .Filter(e => e.Id == betrieb.JahresUmsatz.Id)
                      .Get().FirstOrDefault();
                  }
                });
              break;

            case FbGlobal.MobilFachbereich.TAM:
              LoadAndAssignMember(betrieb, b => b.SortimentsPositionList, memberLoadOptions,
                () =>
                {
                  using (var unitOfWork = new UnitOfWork(this.orMappingService.GetNewDataContext()))
                  {
                    // Reads only this Betrieb's positions with Deleted equal to 0. The related
                    // collections are included eagerly, so they are already populated when the
                    // context is disposed.
                    return unitOfWork.Repository<FmSortimentsPosition>().Query()
                        .Include(e => e.FuttermittelArt)
                        .Include(e => e.Betriebsarten)
                        .Include(e => e.Betriebsarten.Select(ba => ba.BetriebsartenCatalogEntry))
                        .Include(e => e.Zusatzstoffe)
                        .Include(e => e.Herkunftslaender)
                        .Include(e => e.Tierarten)
                        .Filter(e => (e.Betrieb.Id == betrieb.Id) && (e.Deleted == 0))
                        .Get().Cast<SortimentsPositionBase>().ToList();
                  }
                });

              LoadAndAssignMember(betrieb, b => b.VertriebsOrganisation, memberLoadOptions,
                () =>
                {
                  using (var unitOfWork = new UnitOfWork(this.orMappingService.GetNewDataContext()))
                  {
                    return unitOfWork.Repository<VertriebsOrganisationCatalogEntry>().Query()
                      .Filter(e => e.Id == betrieb.VertriebsOrganisation.Id)
                      .Get().FirstOrDefault();
                  }
                });
              LoadAndAssignMember(betrieb, b => b.ProbenplanGesetztJahr, memberLoadOptions,
                () =>
                {
                  using (var unitOfWork = new UnitOfWork(this.orMappingService.GetNewDataContext()))
                  {
                    return unitOfWork.Repository<ProbenplanJahrCatalogEntry>().Query()
                      .Filter(e => e.Id == betrieb.ProbenplanGesetztJahr.Id)
                      .Get().FirstOrDefault();
                  }
                });
              LoadAndAssignMember(betrieb, b => b.ProbenplanGesetztBetriebkategorie, memberLoadOptions,
                () =>
                {
                  using (var unitOfWork = new UnitOfWork(this.orMappingService.GetNewDataContext()))
                  {
                    return unitOfWork.Repository<BetriebsartKategorieCatalogEntry>().Query()
                      .Filter(e => e.Id == betrieb.ProbenplanGesetztBetriebkategorie.Id)
                      .Get().FirstOrDefault();
                  }
                });
              LoadAndAssignMember(betrieb, b => b.Handel, memberLoadOptions,
                () =>
                {
                  using (var unitOfWork = new UnitOfWork(this.orMappingService.GetNewDataContext()))
                  {
                    return unitOfWork.Repository<HandelCatalogEntry>().Query()
                      .Filter(e => e.Id == betrieb.Handel.Id)
                      .Get().FirstOrDefault();
                  }
                });
              LoadAndAssignMember(betrieb, b => b.Lagerung, memberLoadOptions,
                () =>
                {
                  using (var unitOfWork = new UnitOfWork(this.orMappingService.GetNewDataContext()))
                  {
                    return unitOfWork.Repository<LagerungCatalogEntry>().Query()
                      .Filter(e => e.Id == betrieb.Lagerung.Id)
                      .Get().FirstOrDefault();
                  }
                });
              LoadAndAssignMember(betrieb, b => b.Transport, memberLoadOptions,
                () =>
                {
                  using (var unitOfWork = new UnitOfWork(this.orMappingService.GetNewDataContext()))
                  {
                    return unitOfWork.Repository<TransportCatalogEntry>().Query()
                      .Filter(e => e.Id == betrieb.Transport.Id)
                      .Get().FirstOrDefault();
                  }
                });
              break;
          }

          // The ids are wrapped in a new List<Int64>, the list type whose ForEach Store calls on
          // this member.
          LoadAndAssignMember(betrieb, b => betrieb.EditableRiskChecklistEntries, memberLoadOptions,
            () =>
              new List<Int64>(iBatisMappingService.Mapper.QueryForList<Int64>(
                "getEditableRiskChecklistEntries", new Dictionary<string, object> { { "betriebId", betrieb.Id } }))
          );
        }

        return betrieb;
      }

      return null;
    }

    public void SetState(Betrieb obj, MutableState state, string stateText = null)
    {
      // Delegates to the helper with the BETRIEBE table name. stateText may stay null.
      this.domainTypeHelper.SetTransferableState<Betrieb>("BETRIEBE", obj, state, stateText);
    }

    public void ResetBetriebsFavoriten()
    {
      // Runs resetBetriebsFavoriten with an empty string as its parameter object.
      iBatisMappingService.Mapper.Update("resetBetriebsFavoriten", "");
    }

    /// <summary>
    /// All updates run inside one transaction that is begun here and committed after the last id;
    /// an empty list begins and commits an empty transaction. Each entry is matched by external id,
    /// not by Id.
    /// </summary>
    public void SetNewBetriebsFavoriten(List<String> externalBetriebsIds)
    {
      transactionManager.BeginTransaction();

      foreach (var externalBetriebsId in externalBetriebsIds)
      {
        iBatisMappingService.Mapper.Update("setBetriebsFavoritForExternalId", externalBetriebsId);
      }

      transactionManager.CommitTransaction();
    }

    /// <summary>
    /// Targets a single row by its Id and writes the given position. It opens no transaction of its
    /// own.
    /// </summary>
    public void SetLocalBetriebsFavorit(Betrieb betrieb, int position)
    {
      var parameters = new Dictionary<String, Object>
          {
            { "betriebId", betrieb.Id },
            { "position", position }
          };

      iBatisMappingService.Mapper.Update("setlocalBetriebsFavorit", parameters);
    }

    /// <summary>
    /// With the cache on and useCache true, the answer is a list lookup with no query. Otherwise
    /// the row is read, and it counts as listed when FavoritPosition is above zero, the same test
    /// EnableExternalIdCache uses to fill the list. An unknown external id gives false.
    /// </summary>
    public bool IsInBegehungsliste(String externalId, Boolean useCache = true)
    {
      if (this.Begehungsliste != null && useCache == true)
      {
        return this.Begehungsliste.Contains(externalId);
      }

      IDictionary<String, Object> parameters = new Dictionary<String, Object>();
      parameters.Add("externalId", externalId);
      parameters.Add("deleted", 0);

      Betrieb betrieb = iBatisMappingService.Mapper.QueryForObject<Betrieb>("getBetriebe", parameters);

      return betrieb != null && betrieb.FavoritPosition > 0;
    }

    /// <summary>
    /// Removes feature and number rows by BETRIEBE_ID. Store calls it before re-inserting them, and
    /// Delete calls it before removing the row.
    /// </summary>
    private void DeleteExtendedData(Betrieb betrieb)
    {
      domainTypeHelper.DeleteAllAssociationsForDomainObject(betrieb, "BETRIEBSMERKMALE", "BETRIEBE_ID");
      domainTypeHelper.DeleteAllAssociationsForDomainObject(betrieb, "BETRIEBSNUMMERN", "BETRIEBE_ID");
    }

    /// <summary>
    /// Deletion runs from dependents up to the row. First come records of other areas through
    /// repositories resolved from the container. Then come departments, Betriebsarten and
    /// personnel. Then come features, numbers and checklist associations, and deleteBetrieb runs
    /// last. DeleteAll calls this with a Betrieb that holds only its Id.
    /// </summary>
    public void Delete(Betrieb betrieb)
    {
      container.GetExportedValue<ILmProbenahmeRepository>().DeleteByBetrieb(betrieb);
      container.GetExportedValue<IFmProbenahmeRepository>().DeleteByBetrieb(betrieb);
      container.GetExportedValue<ILmKontrolleRepository>().DeleteByBetrieb(betrieb);
      container.GetExportedValue<IFmKontrolleRepository>().DeleteByBetrieb(betrieb);
      container.GetExportedValue<ITamKontrolleRepository>().DeleteByBetrieb(betrieb);
      container.GetExportedValue<IRiskAssessmentRepository>().DeleteByBetrieb(betrieb);
      container.GetExportedValue<IMassnahmeRepository>().DeleteByBetrieb(betrieb);
      container.GetExportedValue<IWeitereTaetigkeitRepository>().DeleteByBetrieb(betrieb);
      container.GetExportedValue<ITerminRepository>().DeleteByBetrieb(betrieb, null);
      container.GetExportedValue<IFmSortimentsPositionRepository>().DeleteAllSortimentsPositionenByBetriebId(betrieb.Id);

      this.betriebsAbteilungRepository.DeleteByBetrieb(betrieb, null);
      this.betriebsartRepository.DeleteByBetrieb(betrieb, null);
      this.betriebsPersonalRepository.DeleteByBetrieb(betrieb, null);

      DeleteExtendedData(betrieb);
      this.domainTypeHelper.DeleteAllAssociationsForDomainObject(betrieb, "BETRIEBE_EDITABLE_CL_ENTRIES", "BETRIEBE_ID");
      iBatisMappingService.Mapper.Delete("deleteBetrieb", betrieb);
    }

    public void DeleteAll(List<Betrieb> excludeList, Action<Int32, Int32> infoCallback)
    {
      // Walks every id in the BETRIEBE table. Each id not found in excludeList, matched by Id, is
      // deleted, and a null excludeList deletes them all.
      IList<DomainType> betriebIDs = this.domainTypeHelper.FindAllDomainObjectsFromTable("BETRIEBE");
      Int32 count = 0;

      foreach (DomainType domainObject in betriebIDs)
      {
        if (excludeList == null || excludeList.Any(x => String.Equals(x.Id, domainObject.Id)) == false)
        {
          this.Delete(new Betrieb { Id = domainObject.Id });
        }

        // The callback fires for every row, excluded or not, with the count before incrementing
        // and the total. For three rows it receives (0,3), (1,3) and (2,3).
        if (infoCallback != null)
        {
          infoCallback(count++, betriebIDs.Count);
        }
      }
    }

    public void DeleteAll()
    {
      // Deletes every row, with no exclusions and no progress callback.
      DeleteAll(null, null);
    }

    /// <summary>
    /// Businesses are master data from the synchronisation; they are not aged out by date.
    /// </summary>
    public void DeleteB4Date(DateTime date, Action<TaetigkeitBase> removeAssociations = null)
    {
    }

    /// <summary>
    /// Fills both caches: the external-id pairs for the BETRIEBE table come from the helper, and
    /// the favorite external ids are read through a UnitOfWork. Both are snapshots, and no method
    /// here updates them, so later table changes stay unseen until DisableExternalIdCache is called
    /// and the caches are rebuilt.
    /// </summary>
    public void EnableExternalIdCache()
    {
      this.externalIdCache = this.domainTypeHelper.GetExternalIds("BETRIEBE");

      using (UnitOfWork unitOfWork = new UnitOfWork(this.orMappingService.GetNewDataContext()))
      {
        this.Begehungsliste = unitOfWork.Repository<Betrieb>().Query()
          .Filter(b => b.FavoritPosition > 0)
          .Get().Select(b => b.ExternalId).ToList();
      }
    }

    public void DisableExternalIdCache()
    {

      // Setting both fields to null turns the cached paths off again.
      this.externalIdCache = null;
      this.Begehungsliste = null;
    }
    #endregion

    public IList<Betrieb> ListAll()
    {
      // Runs the search statement with null parameters. Unlike the search overload, it loads no
      // members.
      return iBatisMappingService.Mapper.QueryForList<Betrieb>("getBetriebeForSearchList", null);
    }

    /// <summary>
    /// Reads the rows in one state through getBetriebe. No members are loaded here.
    /// </summary>
    public IList<Betrieb> ListByState(MutableState state)
    {
      IDictionary<string, object> parameters = new Dictionary<string, object>();
      parameters.Add("state", state);

      return iBatisMappingService.Mapper.QueryForList<Betrieb>("getBetriebe", parameters);
    }

    /// <summary>
    /// Runs one query per state and appends the results in the order of the states, so a state
    /// passed twice returns its rows twice. Each row then gets departments, personnel and Sortiment
    /// positions. Every catalog reference that is not null is replaced by its full entry, and each
    /// lookup opens its own UnitOfWork.
    /// </summary>
    public IList<Betrieb> ListByState(MutableState[] states)
    {
      List<Betrieb> result = new List<Betrieb>();
      foreach (MutableState state in states)
      {
        IList<Betrieb> list = ListByState(state);
        foreach (Betrieb betrieb in list)
        {
          betrieb.BetriebsKontrollBereicheList = this.betriebsAbteilungRepository.ListByBetrieb(betrieb);
          betrieb.BetriebsPersonalList = this.betriebsPersonalRepository.ListByBetrieb(betrieb);

          using (var unitOfWork = new UnitOfWork(this.orMappingService.GetNewDataContext()))
          {
            betrieb.SortimentsPositionList = unitOfWork.Repository<FmSortimentsPosition>().Query()
              .Include(e => e.FuttermittelArt)
              .Include(e => e.Betriebsarten)
              .Include(e => e.Betriebsarten.Select(ba => ba.BetriebsartenCatalogEntry))
              .Include(e => e.Zusatzstoffe)
              .Include(e => e.Herkunftslaender)
              .Include(e => e.Tierarten)
              .Filter(e => (e.Betrieb.Id == betrieb.Id) && (e.Deleted == 0))
              .Get().Cast<SortimentsPositionBase>().ToList();
          }

          // A null reference stays as it is. Otherwise FirstOrDefault replaces it with the full
          // entry, or with null if no entry has its id.
          if (betrieb.JahresUmsatz != null)
          {
            using (var unitOfWork = new UnitOfWork(this.orMappingService.GetNewDataContext()))
            {
              betrieb.JahresUmsatz = unitOfWork.Repository<JahresUmsatzCatalogEntry>().Query()
                .Filter(e => e.Id == betrieb.JahresUmsatz.Id)
                .Get().FirstOrDefault();
            }
          }

          if (betrieb.VertriebsOrganisation != null)
          {
            using (var unitOfWork = new UnitOfWork(this.orMappingService.GetNewDataContext()))
            {
              betrieb.VertriebsOrganisation = unitOfWork.Repository<VertriebsOrganisationCatalogEntry>().Query()
                .Filter(e => e.Id == betrieb.VertriebsOrganisation.Id)
                .Get().FirstOrDefault();
            }
          }
          if (betrieb.ProbenplanGesetztJahr != null)
          {
            using (var unitOfWork = new UnitOfWork(this.orMappingService.GetNewDataContext()))
            {
              betrieb.ProbenplanGesetztJahr = unitOfWork.Repository<ProbenplanJahrCatalogEntry>().Query()
                .Filter(e => e.Id == betrieb.ProbenplanGesetztJahr.Id)
                .Get().FirstOrDefault();
            }
          }
          if (betrieb.ProbenplanGesetztBetriebkategorie != null)
          {
            using (var unitOfWork = new UnitOfWork(this.orMappingService.GetNewDataContext()))
            {
              betrieb.ProbenplanGesetztBetriebkategorie = unitOfWork.Repository<BetriebsartKategorieCatalogEntry>().Query()
                .Filter(e => e.Id == betrieb.ProbenplanGesetztBetriebkategorie.Id)
                .Get().FirstOrDefault();
            }
          }
          if (betrieb.Handel != null)
          {
            using (var unitOfWork = new UnitOfWork(this.orMappingService.GetNewDataContext()))
            {
              betrieb.Handel = unitOfWork.Repository<HandelCatalogEntry>().Query()
                .Filter(e => e.Id == betrieb.Handel.Id)
                .Get().FirstOrDefault();
            }
          }
          if (betrieb.Lagerung != null)
          {
            using (var unitOfWork = new UnitOfWork(this.orMappingService.GetNewDataContext()))
            {
              betrieb.Lagerung = unitOfWork.Repository<LagerungCatalogEntry>().Query()
                .Filter(e => e.Id == betrieb.Lagerung.Id)
                .Get().FirstOrDefault();
            }
          }
          if (betrieb.Transport != null)
          {
            using (var unitOfWork = new UnitOfWork(this.orMappingService.GetNewDataContext()))
            {
              betrieb.Transport = unitOfWork.Repository<TransportCatalogEntry>().Query()
                .Filter(e => e.Id == betrieb.Transport.Id)
                .Get().FirstOrDefault();
            }
          }
        }
        result.AddRange(list);
      }
      return result;
    }

    /// <summary>
    /// Passes ResetDatabase a predicate that is false for the seven named tables and for every
    /// table whose name starts with CAT_ or CHECKLIST_. The attachment tables are among those
    /// excluded, and the statements below clear them selectively.
    /// </summary>
    public void FastDeleteBetriebeAndDependencies()
    {
      DataBaseProfileManager.GetConnectionService().ResetDatabase(tablename =>
                  tablename != "UAUFTRAGSPROFILE_CAT_UA_EXTID" &&
                  tablename != "TEXTBAUSTEINE" &&
                  tablename != "TAETIGKEIT_HISTORIE" &&
                  tablename != "CENTRAL_CONFIG_ITEMS" &&
                  tablename != "ATTACHED_DOCUMENTS" &&
                  tablename != "ATTACHED_DOCUMENT_INSTANCES" &&
                  tablename != "ATTACHED_FILES" &&
                  !tablename.StartsWith("CAT_") &&
                  !tablename.StartsWith("CHECKLIST_"), false);

      // The connection lives in a using block and is disposed after the three statements.
      using (FbConnection connection = DataBaseProfileManager.GetConnectionService().GetConnection())
      {
        // Keeps only the document instances whose document is owned by a TAETIGKEIT_HISTORIE row.
        // The next two statements delete the documents and files whose owner is not such a row.
        connection.Execute("delete from ATTACHED_DOCUMENT_INSTANCES adi where adi.ATTACHED_DOCUMENTS_ID not in (select ad.id from ATTACHED_DOCUMENTS ad JOIN TAETIGKEIT_HISTORIE ti ON ti.id=ad.owner_id )");
        connection.Execute("delete from ATTACHED_DOCUMENTS ad where ad.owner_id not in (select ti.id from TAETIGKEIT_HISTORIE ti)");
        connection.Execute("delete from ATTACHED_FILES af where af.owner_id not in (select ti.id from TAETIGKEIT_HISTORIE ti)");
      }
    }
  }
}
