/*
 * Loads, stores and deletes LmProbenplanPosition records through mapped statements, reusing the
 * generic probenplan base repository and adding the association tables this type has beyond the
 * base. The constructor points the base at the Lm-specific table and statement ids. Store writes
 * the base row first and then the alternative product types and investigation goals into their
 * association tables; Delete clears those associations before the base row goes. On load, the base
 * result is enriched per position with catalog-entry lists, and when search items are present two
 * lists are reordered so matches come first and trimmed for display. ListAllOpen only translates
 * its arguments into a parameter dictionary for ListAll.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using MobileClientXT.Domain;
using MobileClientXT.Domain.Catalogs;
using MobileClientXT.Persistence.Services;
using MobileClientXT.Persistence.DBProfile;
using MobileClientXT.Persistence.Search;

namespace MobileClientXT.Persistence.Repositories.Ibatis.Probenplan
{
    /// <summary>
    /// MEF export, so any import of ILmProbenplanPositionRepository receives this class.
    /// </summary>
    [Export(typeof(ILmProbenplanPositionRepository))]
    public class LmProbenplanPositionRepositoryIBatis : ProbenplanBaseRepositoryIBatis<LmProbenplanPosition>, ILmProbenplanPositionRepository
    {
        /// <summary>
        /// Own copies of the injected services for the overrides below; the base constructor
        /// receives all of them except orMappingService.
        /// </summary>
        private readonly DBMappingServiceIBatis iBatisMappingService;
        private readonly IGuidService guidService;
        private readonly DomainTypeHelper domainTypeHelper;
        private readonly ICatalogEntryRepository catalogEntryRepository;
        private readonly IBetriebRepository betriebRepository;
        private readonly IORMappingService orMappingService;
        private readonly ISearchItemEvaluator searchItemEvaluator;

        /// <summary>
        /// Der Constructor.
        /// </summary>
        [ImportingConstructor]
        public LmProbenplanPositionRepositoryIBatis(DBMappingServiceIBatis iBatisMappingService, DomainTypeHelper domainTypeHelper, ICatalogEntryRepository catalogEntryRepository, IBetriebRepository betriebRepository, IORMappingService orMappingService, IGuidService guidService, ISearchItemEvaluator searchItemEvaluator, IDataBaseProfileManager dataBaseProfileManager)
            : base(iBatisMappingService, domainTypeHelper, catalogEntryRepository, betriebRepository, guidService, searchItemEvaluator, dataBaseProfileManager)
        {
            this.iBatisMappingService = iBatisMappingService;
            this.domainTypeHelper = domainTypeHelper;
            this.catalogEntryRepository = catalogEntryRepository;
            this.betriebRepository = betriebRepository;
            this.guidService = guidService;
            this.orMappingService = orMappingService;
            this.searchItemEvaluator = searchItemEvaluator;

            // The table id and the statement ids are properties of the base repository; setting
            // them here makes its shared load, delete, insert and update logic run against the Lm
            // table and statements.
            this.ProbenPlanTableId = "LM_PROBENPLAN_POSITIONEN";

            this.GetAllProbenplanPositions = "getAllLmProbenplanPositions";
            this.GetAllProbenplanPositionIds = "getAllLmProbenplanPositionIds";
            this.DeleteProbenplanPositionQueryId = "deleteLmProbenplanPosition";
            this.InsertProbenPlanPosition = "insertLmProbenplanPosition";
            this.UpdateProbenPlanPosition = "updateLmProbenplanPosition";
        }

        /// <summary>
        /// Die Methode überschreibt die entsprechende Methode im Basisrepository, weil LmProbenplanPositionen 
        /// zusätzliche Attribute haben: die Alternativprodukte und die Untersuchungsziele.
        /// </summary>
        /// <param name="probenplanPosition">Die Probenplanposition, dessen Alternativprodukte gespeichert werden sollen.</param>
        public override void Store(LmProbenplanPosition probenplanPosition)
        {
            // zunächst den Basistyp speichern
            base.Store(probenplanPosition);
            // aber natürlich auch die alternativen Produktarten 
            this.domainTypeHelper.CreateMultipleDomainObjectAssociations(probenplanPosition, new List<DomainType>(probenplanPosition.AlternativeProduktarten), "PPLAN_POS_CAT_PRODUKTARTEN", "PROBENPLAN_POSITIONEN_ID", "CAT_PRODUKTARTEN_ID", true);
            //jetzt untersuchungsziele, alt 
            this.domainTypeHelper.CreateMultipleDomainObjectAssociations(probenplanPosition, new List<DomainType>(probenplanPosition.UntersuchungsZiele), "PPLAN_POS_CAT_UZIELE", "PROBENPLAN_POSITIONEN_ID", "CAT_UZIELE_ID", true);
        }

        /// <summary>
        /// Die Methode überschreibt die entsprechende Methode im Basisrepository, weil LmProbenplanPositionen  
        /// zusätzliche Attribute haben: die Alternativprodukte und die Untersuchungsziele.
        /// </summary>
        /// <param name="probenplanPosition">Die Probenplanposition, dessen Alternativprodukte gelöscht werden sollen.</param>
        public override void Delete(LmProbenplanPosition probenplanPosition)
        {
            // alle alternativen Produktarten aus der Assoc-Tabelle löschen
            this.domainTypeHelper.DeleteAllAssociationsForDomainObject(probenplanPosition, "PPLAN_POS_CAT_PRODUKTARTEN", "PROBENPLAN_POSITIONEN_ID");
            //alternartive Untersuchungsziele löschen
            this.domainTypeHelper.DeleteAllAssociationsForDomainObject(probenplanPosition, "PPLAN_POS_CAT_UZIELE", "PROBENPLAN_POSITIONEN_ID");
            // jetzt noch das eigentliche Objekt löschen
            base.Delete(probenplanPosition);
        }

        /// <summary>
        /// Die Methode lädt alle LmProbenplanPosition abhängig von den
        /// übergebenen Parametern.
        /// </summary>
        /// <param name="parameters">Parameterliste zum Selektieren.</param>        
        /// <param name="memberLoadOptions">Parameter, um das Nachladen von 1:N - Beziehungen bestimmen 
        /// zu können.</param>
        /// <returns>Eine IList von LmProbenplanPosition.</returns>
        protected override IList<LmProbenplanPosition> InternalLoad(Dictionary<string, object> parameters, MemberLoadOptions<LmProbenplanPosition> memberLoadOptions = null)
        {
            // The base builds the positions first; the loop below only adds or adjusts members on
            // these same objects.
            IList<LmProbenplanPosition> probenplanPositionen = base.InternalLoad(parameters, memberLoadOptions);
            // A null argument is replaced so the CanLoadMember and LoadAndAssignMember calls below
            // never receive null options.
            if (memberLoadOptions == null)
            {
                memberLoadOptions = new MemberLoadOptions<LmProbenplanPosition>(true);
            }

            // Schwerpunkte, Alternativprodukte, Betriebsarten und Untersuchungsziele laden bzw. nachladen
            foreach (LmProbenplanPosition ppp in probenplanPositionen)
            {
                // Each associated id found in PPLAN_POS_CAT_P_SCHWERPUNKTE is resolved through
                // catalogEntryRepository.FindById; the lambda is only handed over, and
                // LoadAndAssignMember decides with the options whether it runs.
                this.LoadAndAssignMember<LmProbenplanPosition, List<PSchwerpunkteCatalogEntry>>(ppp, p => p.Schwerpunkte,
                    memberLoadOptions, () => (new List<PSchwerpunkteCatalogEntry>(domainTypeHelper.FindAllAssociationsForBaseDomainObject<PSchwerpunkteCatalogEntry>(ppp, "PPLAN_POS_CAT_P_SCHWERPUNKTE", "PROBENPLAN_POSITIONEN_ID", "CAT_P_SCHWERPUNKTE_ID", (i) => catalogEntryRepository.FindById<PSchwerpunkteCatalogEntry>(i)))));

                // Must come before the filter block below, which works on the list assigned here.
                this.LoadAndAssignMember<LmProbenplanPosition, List<ProduktartenCatalogEntry>>(ppp, p => p.AlternativeProduktarten,
                    memberLoadOptions, () => (new List<ProduktartenCatalogEntry>(domainTypeHelper.FindAllAssociationsForBaseDomainObject<ProduktartenCatalogEntry>(ppp, "PPLAN_POS_CAT_PRODUKTARTEN", "PROBENPLAN_POSITIONEN_ID", "CAT_PRODUKTARTEN_ID", (i) => catalogEntryRepository.FindById<ProduktartenCatalogEntry>(i)))));

                // The search handling runs only when the options allow this member and the caller
                // passed a searchItems entry.
                if (this.CanLoadMember<LmProbenplanPosition, List<ProduktartenCatalogEntry>>(p => p.AlternativeProduktarten, memberLoadOptions))
                {
                    if (parameters.ContainsKey("searchItems"))
                    {
                        // Stays null when there are no usable filters, which skips the reordering
                        // but not the trimming further down.
                        var filterProduktarten = default(List<ProduktartenCatalogEntry>);

                        // Produktarten nach Filterkriterien durchsuchen
                        object searchItems = null;
                        parameters.TryGetValue("searchItems", out searchItems);
                        // Only a List of three-string tuples is accepted; any other value gives
                        // null and no filtering. Item3 holds the search term.
                        var filters = searchItems as List<Tuple<String, String, String>>;
                        if ((filters != null) && (filters.Count > 0))
                        {
                            // An entry matches only if every filter hits it: lower-cased name
                            // contains the term or lower-cased code starts with it. With terms
                            // "milch" and "mk", name "Milchkäse" and code "MK1" match both;
                            // "Milch" with code "X1" fails the second.
                            filterProduktarten = ppp.AlternativeProduktarten
                                .Where(ap => filters.Aggregate(true, (x, si) => (x && (ap.Name.ToLower().Contains(si.Item3.ToLower()) || ap.Code.ToLower().StartsWith(si.Item3.ToLower())))))
                                .ToList();
                        }

                        // With at least one match, the matches move to the front and the other
                        // entries follow in their old order, so nothing is lost: [A,B,C,D] with
                        // only C matching becomes [C,A,B,D]. With no match the list stays as
                        // loaded.
                        if ((filterProduktarten != null) && (filterProduktarten.Count() > 0))
                        {
                            foreach (var produktart in ppp.AlternativeProduktarten)
                            {
                                if (!filterProduktarten.Contains(produktart))
                                {
                                    filterProduktarten.Add(produktart);
                                }
                            }
                            // The list assigned here is a copy, not the filterProduktarten list
                            // itself.
                            ppp.AlternativeProduktarten = filterProduktarten.ToList();
                        }

                        // Applies whenever searchItems is present, even without valid filters:
                        // more than three entries are cut to the first three plus a marker, so
                        // five entries become four. Because matches were moved forward, they are
                        // the ones kept.
                        if (ppp.AlternativeProduktarten.Count > 3)
                        {
                            ppp.AlternativeProduktarten = ppp.AlternativeProduktarten.Take(3).ToList();
                            // The marker is a new entry with Name "..." and an empty Code; it is
                            // not read from the catalog.
                            ppp.AlternativeProduktarten.Add(new ProduktartenCatalogEntry() { Name = "...", Code = "" });
                        }
                    }
                }

                // Same reorder-and-trim logic as for the product types, but PreferedBetriebsarten
                // is not loaded in this method; it works on the list already on the position after
                // base.InternalLoad.
                if (this.CanLoadMember<LmProbenplanPosition, List<BetriebsartenCatalogEntry>>(p => p.PreferedBetriebsarten, memberLoadOptions))
                {
                    if (parameters.ContainsKey("searchItems"))
                    {
                        var filterBetriebsarten = default(List<BetriebsartenCatalogEntry>);

                        // Betriebsarten nach Filterkriterien durchsuchen
                        object searchItems = null;
                        parameters.TryGetValue("searchItems", out searchItems);
                        // Again only a List of three-string tuples counts; Item3 is the term.
                        var filters = searchItems as List<Tuple<String, String, String>>;
                        if ((filters != null) && (filters.Count > 0))
                        {
                            // Same rule: an entry is kept only if all filters match its name or
                            // code prefix.
                            filterBetriebsarten = ppp.PreferedBetriebsarten
                                .Where(ap => filters.Aggregate(true, (x, si) => x && (ap.Name.ToLower().Contains(si.Item3.ToLower()) || ap.Code.ToLower().StartsWith(si.Item3.ToLower()))))
                                .ToList();
                        }

                        // Matches first, remaining entries appended in their old order; no match
                        // leaves the list unchanged.
                        if ((filterBetriebsarten != null) && (filterBetriebsarten.Count() > 0))
                        {
                            foreach (var betriebsart in ppp.PreferedBetriebsarten)
                            {
                                if (!filterBetriebsarten.Contains(betriebsart))
                                {
                                    filterBetriebsarten.Add(betriebsart);
                                }
                            }
                            ppp.PreferedBetriebsarten = filterBetriebsarten.ToList();
                        }

                        // More than three entries become the first three plus a "..." marker
                        // entry.
                        if (ppp.PreferedBetriebsarten.Count > 3)
                        {
                            ppp.PreferedBetriebsarten = ppp.PreferedBetriebsarten.Take(3).ToList();
                            ppp.PreferedBetriebsarten.Add(new BetriebsartenCatalogEntry() { Name = "...", Code = "" });
                        }
                    }
                }

                // Reads PPLAN_POS_CAT_UZIELE, the table Store and Delete maintain for
                // UntersuchungsZiele; ids are resolved through catalogEntryRepository.FindById.
                this.LoadAndAssignMember<LmProbenplanPosition, List<UntersuchungsZieleCatalogEntry>>(ppp, p => p.UntersuchungsZiele,
                    memberLoadOptions, () => (new List<UntersuchungsZieleCatalogEntry>(domainTypeHelper.FindAllAssociationsForBaseDomainObject<UntersuchungsZieleCatalogEntry>(ppp, "PPLAN_POS_CAT_UZIELE", "PROBENPLAN_POSITIONEN_ID", "CAT_UZIELE_ID", (i) => catalogEntryRepository.FindById<UntersuchungsZieleCatalogEntry>(i)))));
            }

            // The same list the base returned, its positions changed in place.
            return probenplanPositionen;
        }
        /// <summary>
        /// Die Methode listet alle Probenplanpositionen, die geöffnet sind auf.
        /// </summary>
        /// <param name="searchRequest">Eine Anfrage für nach Filtern gesuchte Elemente.</param>
        /// <param name="betrieb">Der Betrieb, zu dem die Probenplanposition gehört.</param>
        /// <param name="beginDate">Beginndatum für die Selektion.</param>
        /// <param name="endDate">Enddatum für die Selektion.</param>
        /// <param name="searchInUeberwacher">Indikator für die Suche im Überwacher. 
        /// True für Suche in einem Überwacher, False für alle.</param>
        /// <param name="ueberwacher">Überwacher, nach der gefiltert werden soll.</param>
        /// <param name="excludeUeberwacher">Indikator, einen bestimmten Überwacher 
        /// ausschließen.</param>
        /// <param name="memberLoadOptions">Parameter, um das Nachladen von 1:N - Beziehungen 
        /// bestimmen zu können.</param>
        /// <returns>Die gefundenen Probenplanpositionen.</returns>
        public override IList<LmProbenplanPosition> ListAllOpen(SearchRequest searchRequest, Betrieb betrieb = null, DateTime? beginDate = null, DateTime? endDate = null, Boolean searchInUeberwacher = false, String ueberwacher = null, Boolean excludeUeberwacher = false, MemberLoadOptions<LmProbenplanPosition> memberLoadOptions = null)
        {
            // The OPEN state is always part of the selection; every other key is added only when
            // its argument is given, so an omitted argument leaves its key out entirely.
            var parameters = new Dictionary<String, Object>() { { "state", MutableState.OPEN } };
            if (beginDate != null)
            {
                // Only the date value goes into the dictionary, under beginEntnahme; endDate is
                // handled the same way under endEntnahme.
                parameters.Add("beginEntnahme", beginDate.Value);
            }
            if (endDate != null)
            {
                parameters.Add("endEntnahme", endDate.Value);
            }
            if (betrieb != null)
            {
                // The Betrieb is passed by its Id only.
                parameters.Add("betriebId", betrieb.Id);
            }
            // False adds no key at all, rather than a false entry.
            if (searchInUeberwacher)
            {
                parameters.Add("searchInUeberwacher", true);
            }
            // The ueberwacher text itself never enters the parameters; a non-empty value only adds
            // isEigener, or notIsEigener when excludeUeberwacher is set, each with true. A null or
            // empty value adds neither, and excludeUeberwacher is then ignored.
            if (!String.IsNullOrEmpty(ueberwacher))
            {
                parameters.Add((excludeUeberwacher ? "notIsEigener" : "isEigener"), true);
            }

            // The search request, parameters and load options go to the inherited ListAll.
            return this.ListAll(searchRequest, parameters, memberLoadOptions);
        }
    }
}
