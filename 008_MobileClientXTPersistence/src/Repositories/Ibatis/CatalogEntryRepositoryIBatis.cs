/*
 * A repository for catalog entries that sends each read and write either to named iBatis
 * statements or to an Entity Framework unit of work, depending on which options object
 * GetCatalogEntryQueryOptions returns for the entry type. Full, unfiltered catalog lists and
 * per-profile order lists are kept in one dictionary, and every access to it takes a lock on it.
 * The preload methods take caller-supplied delegates and run them either on the caller's thread
 * after clearing the cache, or on a single background worker. Row delegates post-process each
 * mapped iBatis row before adding it to the result list, and one of them runs further queries
 * through FindById.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Data;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using MobileClientXT.Domain;
using MobileClientXT.Domain.Catalogs;
using MobileClientXT.Foundation;
using MobileClientXT.Persistence.EntityFramework;
using MobileClientXT.Persistence.Services;
using NLog;
using RefactorThis.GraphDiff;

namespace MobileClientXT.Persistence.Repositories.Ibatis
{
	[Export(typeof (ICatalogEntryRepository))]
	public partial class CatalogEntryRepositoryIBatis : ICatalogEntryRepository
	{
		/// <summary>
		/// Keys are the type's full name plus the concatenated order names, e.g. the type name
		/// followed by "coPositioncoName", or "UntersuchungsAuftragCatalogEntry-Profil_" plus a
		/// profile name. Values are separate lists built with ToList, so callers never get the
		/// stored list itself, though the entries are shared.
		/// </summary>
		private readonly Dictionary<string, IList<CommonCatalogEntry>> cachedCatalogs;
		/// <summary>
		/// One worker serves every async preload, so at most one preload batch runs at a time.
		/// </summary>
		private readonly BackgroundWorker catalogBackgroundLoader;
		private readonly IConfigurationService configurationService;
		private readonly IGuidService guidService;
		private readonly DBMappingServiceIBatis iBatisMappingService;
		private static Logger logger = LogManager.GetCurrentClassLogger();

		[ImportingConstructor]
		public CatalogEntryRepositoryIBatis(DBMappingServiceIBatis iBatisMappingService,
			IGuidService guidService,
			IConfigurationService configurationService)
		{
			this.iBatisMappingService = iBatisMappingService;
			this.guidService = guidService;
			this.configurationService = configurationService;
			catalogBackgroundLoader =
				new BackgroundWorker();
			catalogBackgroundLoader.DoWork +=
				CatalogLoaderDoWork;
			cachedCatalogs = new Dictionary<string, IList<CommonCatalogEntry>>();
		}

		[Import]
		public IORMappingService OrMappingService { get; set; }

		/// <summary>
		/// A call made while the worker is still busy is dropped rather than queued, and its
		/// delegates never run.
		/// </summary>
		public void PreloadCatalogsAsync(params CatalogLoadingDelegate[] backgroundLoadingDelegates)
		{
			if (!catalogBackgroundLoader.IsBusy)
			{
				catalogBackgroundLoader.RunWorkerAsync(backgroundLoadingDelegates);
			}
		}

		/// <summary>
		/// Runs on the worker's thread at below-normal priority and invokes the delegates in array
		/// order. Unlike PreloadCatalogs, it does not clear the cache first.
		/// </summary>
		private void CatalogLoaderDoWork(object sender, DoWorkEventArgs e)
		{
			Thread.CurrentThread.Priority = ThreadPriority.BelowNormal;
			var loadingDelegates = e.Argument as CatalogLoadingDelegate[];
			foreach (var loadingDelegate in loadingDelegates)
			{
				loadingDelegate.Invoke();
			}
		}


		public void ClearCache()
		{
			lock (cachedCatalogs)
				cachedCatalogs.Clear();
		}

		/// <summary>
		/// Clearing first means delegates that call the cached list methods reload from the
		/// database instead of getting the lists already held.
		/// </summary>
		public void PreloadCatalogs(params CatalogLoadingDelegate[] loadingDelegates)
		{
			lock (cachedCatalogs)
				cachedCatalogs.Clear();

			foreach (var loadingDelegate in loadingDelegates)
			{
				loadingDelegate.Invoke();
			}
		}


		public List<T> ListAndSortByPosition<T>() where T : CommonCatalogEntry
		{
			// Sorts by Position, then by whatever order value is 0; any value Sort doesn't handle
			// is skipped. The result goes through the cache under a key built from both orders.
			IList<T> entriesToSort = ListAll2<T>(new[] {CatalogOrder.coPosition, default(CatalogOrder)});

			var entries = new List<T>();
			// Positive positions come first in ascending order and zeros go to the end; negative
			// positions are left out. Example: positions 0, 3, 1 become 1, 3, 0.
			entries.AddRange(entriesToSort.Where(c => c.Position > 0));
			entries.AddRange(entriesToSort.Where(c => c.Position == 0));
			return entries;
		}

		public T FindByExternalId<T>(long externalId) where T : CommonCatalogEntry
		{
			return InternalFind<T>(null, null, externalId);
		}

		public T FindByCode<T>(string code) where T : CommonCatalogEntry
		{
			// An empty code is not caught here but still yields null, through the guard in
			// InternalFind.
			if (code == null)
				return null;

			return InternalFind<T>(null, code, null);
		}

		public T FindById<T>(string id) where T : CommonCatalogEntry
		{
			if (id == null)
				return null;

			return InternalFind<T>(id, null, null);
		}

		/// <summary>
		/// Any non-empty id or code and any external id are all applied, so several of them must
		/// all match. It returns the first match, or null when no key is given or the options are
		/// of neither known kind.
		/// </summary>
		private T InternalFind<T>(string id,
			string code,
			long? externalId) where T : CommonCatalogEntry
		{
			if (string.IsNullOrEmpty(id) && string.IsNullOrEmpty(code) && !externalId.HasValue)
				return null;

			CatalogTypeOptions<T> options = GetCatalogEntryQueryOptions<T>();
			{
				if (options is CatalogTypeOptionsIBatis<T>)
				{
					IDictionary<string, object> parameters = new Dictionary<string, object>();

					if (!string.IsNullOrEmpty(id))
						parameters.Add("id", id);
					if (!string.IsNullOrEmpty(code))
						parameters.Add("code", code);
					if (externalId.HasValue)
						parameters.Add("externalId", externalId.Value);

					// Only the iBatis path passes deleted = 0; the EF path below applies no such
					// filter.
					parameters.Add("deleted", 0);

					var iBatisOptions = options as CatalogTypeOptionsIBatis<T>;
					if (iBatisOptions.RowDelegate != null)
					{
						// The mapper calls the row delegate for each row, and the delegate builds
						// the list this takes the first entry from.
						return
							iBatisMappingService.Mapper.QueryWithRowDelegate<T>(iBatisOptions.QueryStatementId,
								parameters,
								iBatisOptions.RowDelegate).
								FirstOrDefault();
					}

					return
						iBatisMappingService.Mapper.QueryForObject<T>(iBatisOptions.QueryStatementId,
							parameters);
				}

				if (options is CatalogTypeOptionsEntityFramework<T>)
				{
					var efOptions = options as CatalogTypeOptionsEntityFramework<T>;
					{
						using (var unitOfWork = new UnitOfWork(OrMappingService.GetNewDataContext()))
						{
							RepositoryQuery<T> query = unitOfWork.Repository<T>().Query();

							efOptions.FindIncludes.ForEach(inc => query.Include(inc));

							if (!string.IsNullOrEmpty(id))
							{
								query = query.Filter(cat => cat.Id == id);
							}

							if (!string.IsNullOrEmpty(code))
							{
								query = query.Filter(cat => cat.Code == code);
							}

							if (externalId.HasValue)
							{
								query = query.Filter(cat => cat.ExternalId == externalId.Value);
							}

							return query.Get().FirstOrDefault();
						}
					}
				}

				return null;
			}
		}

		public IList<T> ListAll<T>(CatalogOrder order = CatalogOrder.coCode,
			bool useCache = true,
			Expression<Func<T, bool>> filterExpression = null) where T : CommonCatalogEntry
		{
			return ListAll2(new[] {order}, useCache, filterExpression);
		}


		/// <summary>
		/// Example: orders coPosition and coName give the key suffix "coPositioncoName". A filtered
		/// call never reads or writes the cache. When useCache is false, the fresh result also
		/// evicts the cached list for that key, so the next cached call reloads it.
		/// </summary>
		public IList<T> ListAll2<T>(CatalogOrder[] orders,
			bool useCache = true,
			Expression<Func<T, bool>> filterExpression = null) where T : CommonCatalogEntry
		{
			var cacheKey = orders.Aggregate("",
				(current, order) =>
					current + order);
			if (useCache)
			{
				lock (cachedCatalogs)
				{
					IList<CommonCatalogEntry> catalog;
					// The lookup and the later Add happen under one lock, so Add cannot hit a key
					// stored meanwhile by another thread.
					if (filterExpression == null && cachedCatalogs.TryGetValue(typeof (T) + cacheKey, out catalog))
					{
						return catalog.Cast<T>().ToList();
					}
					// The database query runs while the lock is held, so other cache users wait
					// for it.
					IList<T> newCatalog = InternalListAll(orders, filterExpression);
					if (filterExpression == null) //Only cache full catalogs
						cachedCatalogs.Add(typeof (T) + cacheKey, newCatalog.Cast<CommonCatalogEntry>().ToList());
					return newCatalog;
				}
			}

			IList<T> nonCacheCatalog = InternalListAll(orders, filterExpression);
			// This removal takes the same lock that guards the cached reads above.
			lock (cachedCatalogs)
				cachedCatalogs.Remove(typeof (T) + cacheKey);
			return nonCacheCatalog;
		}

		/// <summary>
		/// On the iBatis path all non-deleted rows are loaded and the filter runs in memory on the
		/// compiled expression. On the EF path the filter goes into the query. Both paths are then
		/// sorted, and unknown options give null.
		/// </summary>
		private IList<T> InternalListAll<T>(CatalogOrder[] orders,
			Expression<Func<T, bool>> filterExpression = null) where T : CommonCatalogEntry
		{
			CatalogTypeOptions<T> options = GetCatalogEntryQueryOptions<T>();
			{
				if (options is CatalogTypeOptionsIBatis<T>)
				{
					IDictionary<string, object> parameters = new Dictionary<string, object>();

					parameters.Add("deleted", 0);

					var queryStatementId = (string) null;

					var iBatisOptions = options as CatalogTypeOptionsIBatis<T>;
					IList<T> list = iBatisOptions.RowDelegate != null
						? iBatisMappingService.Mapper.QueryWithRowDelegate<T>(queryStatementId ??
																			iBatisOptions.QueryStatementId,
							parameters,
							iBatisOptions.RowDelegate)
						: iBatisMappingService.Mapper.QueryForList<T>(queryStatementId ??
																	 iBatisOptions.QueryStatementId,
							parameters);

					if (filterExpression != null)
					{
						list = list.Where(filterExpression.Compile()).ToList();
					}


					return Sort(list, orders);
				}

				if (options is CatalogTypeOptionsEntityFramework<T>)
				{
					var efOptions = options as CatalogTypeOptionsEntityFramework<T>;

					using (var unitOfWork = new UnitOfWork(OrMappingService.GetNewDataContext()))
					{
						RepositoryQuery<T> query = unitOfWork.Repository<T>().Query();

						efOptions.FindIncludes.ForEach(inc => query.Include(inc));
						if (filterExpression != null)
						{
							query = query.Filter(filterExpression);
						}

						return Sort(query.Get().ToList(), orders);
					}
				}

				return null;
			}
		}

		/// <summary>
		/// The first handled order becomes OrderBy and each later one a ThenBy. LINQ ordering is
		/// stable, so ties keep their loaded order. Example: coName then coCode sorts by Name and
		/// then by Code within equal names. With null or no handled orders, the list comes back
		/// unchanged.
		/// </summary>
		private IList<T> Sort<T>(IList<T> list, IEnumerable<CatalogOrder> orders) where T : CommonCatalogEntry
		{
			if (orders != null)
			{
				IOrderedEnumerable<T> sortingResult = null;

				foreach (CatalogOrder order in orders)
				{
					switch (order)
					{
						case CatalogOrder.coName:
							sortingResult = sortingResult != null ? sortingResult.ThenBy(x => x.Name) :
								list.OrderBy(x => x.Name);
							break;
						case CatalogOrder.coCode:
							sortingResult = sortingResult != null ? sortingResult.ThenBy(x => x.Code) :
								list.OrderBy(x => x.Code);
							break;
						case CatalogOrder.coPosition:
							sortingResult = sortingResult != null ? sortingResult.ThenBy(x => x.Position) :
								list.OrderBy(x => x.Position);
							break;
						case CatalogOrder.coExternalId:
							sortingResult = sortingResult != null ? sortingResult.ThenBy(x => x.ExternalId) :
								list.OrderBy(x => x.ExternalId);
							break;
					}
				}

				if (sortingResult != null)
					return sortingResult.ToList();
			}


			return list;
		}

		/// <summary>
		/// An empty Id marks a new entry, and anything else is an update that only refreshes
		/// UpdatedOn. Neither this method nor Delete touches the cache, so cached lists stay as
		/// loaded until ClearCache, PreloadCatalogs or an uncached list call for the same key.
		/// </summary>
		public void Store<T>(T entry) where T : CommonCatalogEntry, new()
		{
			if (entry == null)
				throw new NoNullAllowedException("Catalog Entry can not be null!");

			CatalogTypeOptions<T> options = GetCatalogEntryQueryOptions<T>();
			{
				if (options is CatalogTypeOptionsIBatis<T>)
				{
					var iBatisOptions = options as CatalogTypeOptionsIBatis<T>;
					IDictionary<string, object> parameters = new Dictionary<string, object>();

					// The table name is passed in, so one update or insert statement can serve
					// several catalog tables.
					parameters.Add("targetTableName", options.CatalogTableName);
					parameters.Add("entry", entry);

					if (!string.IsNullOrEmpty(entry.Id))
					{
						entry.UpdatedOn = DateTime.Now;
						iBatisMappingService.Mapper.Update(iBatisOptions.UpdateStatementId, parameters);
					}
					else
					{
						// Only the iBatis path sets the Id here. The EF path calls Initialize
						// instead and assigns no Id in this method.
						entry.Id = guidService.GenerateNormalizedGuid();
						entry.CreatedOn = DateTime.Now;
						entry.UpdatedOn = DateTime.Now;
						iBatisMappingService.Mapper.Insert(iBatisOptions.InsertStatementId, parameters);
					}
				}
				else if (options is CatalogTypeOptionsEntityFramework<T>)
				{
					var efOptions = options as CatalogTypeOptionsEntityFramework<T>;
					using (var unitOfWork = new UnitOfWork(OrMappingService.GetNewDataContext()))
					{
						if (string.IsNullOrEmpty(entry.Id))
						{
							entry.CreatedOn = DateTime.Now;
							entry.UpdatedOn = DateTime.Now;

							entry.Initialize();
						}
						else
						{
							entry.UpdatedOn = DateTime.Now;
						}
						var context = unitOfWork.Repository<T>().GetLocalContext() as DbContext;
						// GraphDiff merges the entry and the related objects named in
						// UpdateConfiguration into the new context, deciding per object whether to
						// add or update, before the save.
						context.UpdateGraph(entry, efOptions.UpdateConfiguration);

						unitOfWork.Save(false);
					}
				}
			}
		}

		/// <summary>
		/// EF types with a CustomDeleteAction use that action. Every other type, EF types without
		/// an action included, goes through the shared iBatis statement with the table name and id.
		/// </summary>
		public void Delete<T>(T entry) where T : CommonCatalogEntry
		{
			if (entry == null || string.IsNullOrEmpty(entry.Id))
				throw new NoNullAllowedException("Catalog Entry id can not be null");

			CatalogTypeOptions<T> options = GetCatalogEntryQueryOptions<T>();
			{
				if (options is CatalogTypeOptionsEntityFramework<T> &&
					(options as CatalogTypeOptionsEntityFramework<T>).CustomDeleteAction != null)
				{
					using (var unitOfWork = new UnitOfWork(OrMappingService.GetNewDataContext()))
					{
						(options as CatalogTypeOptionsEntityFramework<T>).CustomDeleteAction(unitOfWork.Repository<T>(),
							entry.Id);
					}
				}
				else
				{
					IDictionary<string, object> parameters = new Dictionary<string, object>();
					parameters.Add("targetTableName", options.CatalogTableName);
					parameters.Add("id", entry.Id);
					iBatisMappingService.Mapper.Delete("deleteCatalogEntryDefault", parameters);
				}
			}
		}

		#region specific catalog queries

		/// <summary>
		/// These type-specific queries go straight to named iBatis statements, bypassing the
		/// options and the cache.
		/// </summary>
		public IList<AuszeichnungenCatalogEntry> FindAllAuszeichnungenByProbenahme(ProbenahmeBase probenahme)
		{
			IDictionary<string, object> parameters = new Dictionary<string, object>();
			parameters.Add("probenahmeId", probenahme.Id);
			return iBatisMappingService.Mapper.QueryForList<AuszeichnungenCatalogEntry>("getAllAuzeichnungenForProbenahme",
				parameters);
		}

		public IList<UntersuchungsZieleCatalogEntry> FindAllUntersuchungsZieleByProbenahme(ProbenahmeBase probenahme)
		{
			IDictionary<string, object> parameters = new Dictionary<string, object>();
			parameters.Add("probenahmeId", probenahme.Id);
			return iBatisMappingService.Mapper.QueryForList<UntersuchungsZieleCatalogEntry>(
				"getAllUntersuchungsZieleForProbenahme",
				parameters);
		}

		/// <summary>
		/// A missing profile is queried and stored while the lock is held. The caller gets the
		/// queried list and the cache keeps its own copy. A null profile name becomes an empty
		/// suffix in the key.
		/// </summary>
		public IList<UntersuchungsAuftragCatalogEntry> FindAllUntersuchungsAuftraegeByProfil(string profilName)
		{
			IList<UntersuchungsAuftragCatalogEntry> list = null;
			IList<CommonCatalogEntry> cacheList;

			// Profile lists are cached under their own key prefix, so ClearCache and
			// PreloadCatalogs also drop them; this path takes the cache lock.
			lock (cachedCatalogs)
			{
			if (cachedCatalogs.TryGetValue("UntersuchungsAuftragCatalogEntry-Profil_" + profilName, out cacheList))
			{
				list = cacheList.Cast<UntersuchungsAuftragCatalogEntry>().ToList();
			}
			else
			{
				IDictionary<string, object> parameters = new Dictionary<string, object>();
				parameters.Add("profilName", profilName);
				list =
					iBatisMappingService.Mapper.QueryForList<UntersuchungsAuftragCatalogEntry>(
						"getAllUntersuchungsAuftraegeForProfil", parameters);

				// The lock keeps another thread from storing the same profile key between the
				// lookup and this call.
				cachedCatalogs.Add("UntersuchungsAuftragCatalogEntry-Profil_" + profilName,
					list.Cast<CommonCatalogEntry>().ToList());
			}
			}

			return list;
		}

		public IList<UntersuchungsAuftragsProfil> ListAllUntersuchungsAuftragsProfile()
		{
			return iBatisMappingService.Mapper.QueryForList<UntersuchungsAuftragsProfil>(
				"getDistinctUntersuchungsAuftragsProfile", null);
		}

		/// <summary>
		/// Each non-null profile inserts one row; existing rows are not removed here, and the
		/// delete method below removes rows by external id.
		/// </summary>
		public void StoreUntersuchungsAuftragsProfile(long untersuchungsAuftragExternalId, List<UntersuchungsAuftragsProfil> untersuchungsAuftragProfilList)
		{
			if (untersuchungsAuftragProfilList == null)
				return;

			foreach (var q in untersuchungsAuftragProfilList)
			{
				if (q != null)
				{
					IDictionary<string, object> parameters = new Dictionary<string, object>();
					parameters.Add("untersuchungsauftragExternalId", untersuchungsAuftragExternalId);
					parameters.Add("profilName", q.Name);
					parameters.Add("allEntriesRequired", q.AllEntriesRequired);

					iBatisMappingService.Mapper.Insert("insertUntersuchungsAuftragProfil", parameters);
				}
			}
		}

		public void DeleteUntersuchungsAuftragsProfilByCatUAuftragExternalId(long untersuchungsAuftragExternalId)
		{
			iBatisMappingService.Mapper.Delete("deleteUntersuchungsAuftragProfil", untersuchungsAuftragExternalId);
		}

		private IList<RisikoKlassenCatalogEntry> FindAllRisikoKlassenByRisikoBeurteilungsart(RisikoBeurteilungsartenCatalogEntry entry)
		{
			IDictionary<string, object> parameters = new Dictionary<string, object>();
			parameters.Add("risikoBeurteilungsartId", entry.Id);
			return
				iBatisMappingService.Mapper.QueryForList<RisikoKlassenCatalogEntry>(
					"getRisikoKlassenCatalogEntriesByRisikoBeurteilungsartId",
					parameters);
		}

		/// <summary>
		/// Called once per mapped row. It loads that entry's risk classes, groups them by
		/// calculation method in query order, and gives each class a RangeStart just past the
		/// previous class's RangeEnd, starting at 0. Example: RangeEnd values 10 and 20 give starts
		/// 0 and 10 + Double.Epsilon.
		/// </summary>
		private void RisikoBeurteilungsartenCatalogEntryRowDelegate<T>(object o,
			object parameterObject,
			IList<T> l) where T : CommonCatalogEntry
		{
			var riskCatalogEntry = o as RisikoBeurteilungsartenCatalogEntry;

			riskCatalogEntry.RisikoKlassen =
				new List<Tuple<RiskCalculationMethod, List<RisikoKlassenCatalogEntry>>>();
			foreach (var x in
				FindAllRisikoKlassenByRisikoBeurteilungsart(riskCatalogEntry).GroupBy(rk => rk.RiskCalualaionMethod).
					Select(g => new Tuple<RiskCalculationMethod, List<RisikoKlassenCatalogEntry>>(g.Key, g.ToList())))
			{
				double val = 0;
				foreach (var klasse in x.Item2)
				{
					klasse.RangeStart = val;
					val = klasse.RangeEnd + Double.Epsilon;
				}
				riskCatalogEntry.RisikoKlassen.Add(x);
			}

			// Swaps the partly mapped check-list reference for the full entry through FindById,
			// which runs one more query per row.
			riskCatalogEntry.CheckListCatalogEntry =
				FindById<CheckListCatalogEntry>(riskCatalogEntry.CheckListCatalogEntry.Id);
			l.Add(riskCatalogEntry as T);
		}

		/// <summary>
		/// Fills the two fixed placeholders from the user's authority settings, then hands the
		/// content to SimpleTemplateEngine with the account object.
		/// </summary>
		private void TextElementCatalogEntryRowDelegate<T>(object obj,
			object parameterobject,
			IList<T> list) where T : CommonCatalogEntry
		{
			var textCatalogEntry = obj as TextElementCatalogEntry;

			string varwaltungsgericht = configurationService.GetFbUserSettings().Account.Behoerde.Verwaltungsgericht;
			string internet = configurationService.GetFbUserSettings().Account.Behoerde.Internet;


			if (textCatalogEntry != null && textCatalogEntry.Content != null)
			{
				textCatalogEntry.Content = textCatalogEntry.Content.Replace("{VERWALTUNGSGERICHT}", varwaltungsgericht);
				textCatalogEntry.Content = textCatalogEntry.Content.Replace("{INTERNET}", internet);
			}

			var pt = new SimpleTemplateEngine(textCatalogEntry.Content);
			textCatalogEntry.Content = pt.ProcessTemplate(configurationService.GetFbUserSettings().Account);

			list.Add(textCatalogEntry as T);
		}

		/// <summary>
		/// Maps each external identifier string to the entry Id. Example: a row with ExternalId 42
		/// and Id "a" gives "42" to "a". With efCode, Code is the key instead.
		/// </summary>
		public IDictionary<string, string> ListAllExternalIds<T>() where T : CommonCatalogEntry
		{
			IDictionary<string, string> dict = null;

			CatalogTypeOptions<T> options = GetCatalogEntryQueryOptions<T>();

			try
			{
				IDictionary<string, object> parameters = new Dictionary<string, object>();
				parameters.Add("targetTableName", options.CatalogTableName);

				switch (options.FieldForExternalIdentification)
				{
					case FieldForExternalIdentificationType.efExternalId:
						IList<CommonCatalogEntry> externalIdList =
							iBatisMappingService.Mapper.QueryForList<CommonCatalogEntry>("getExternalIds", parameters);
						// ToDictionary throws on a duplicate key, and the catch below then logs
						// the table and returns null. Any other failure ends the same way, and an
						// unhandled identification type also returns null.
						dict = externalIdList.ToDictionary(k => k.ExternalId.ToString(), k => k.Id);
						break;
					case FieldForExternalIdentificationType.efCode:
						parameters.Add("useCodeField", true);
						IList<CommonCatalogEntry> codeList =
							iBatisMappingService.Mapper.QueryForList<CommonCatalogEntry>("getExternalIds", parameters);
						dict = codeList.ToDictionary(k => k.Code, k => k.Id);
						break;
				}
			}
			catch (Exception ex)
			{
				logger.Error(string.Format(
					"Multiple Catalogentires with same Extrernal-ID/Code in table: [{0}] error: [{1}]",
					options.CatalogTableName, ex.Message));
				dict = null;
			}
			return dict;
		}

		public FieldForExternalIdentificationType GetFieldForExternalIdentification<T>() where T : CommonCatalogEntry
		{
			CatalogTypeOptions<T> options = GetCatalogEntryQueryOptions<T>();

			return options.FieldForExternalIdentification;
		}

		#endregion

		#region migration sql

		/// <summary>
		/// Runs the five delete statements in this fixed order, each as its own mapper call.
		/// </summary>
		public void CleanKpaTables()
		{
			iBatisMappingService.Mapper.Delete("deleteAllKpaTables1", null);
			iBatisMappingService.Mapper.Delete("deleteAllKpaTables2", null);
			iBatisMappingService.Mapper.Delete("deleteAllKpaTables3", null);
			iBatisMappingService.Mapper.Delete("deleteAllKpaTables4", null);
			iBatisMappingService.Mapper.Delete("deleteAllKpaTables5", null);
		}

		#endregion
	}
}
