/*
 * Declares the catalog repository: generic lookups, listings, storing and deleting for any
 * CommonCatalogEntry subtype, plus cache preloading and clearing. Further members serve specific
 * catalogs, such as examination orders by profile and order profiles keyed by an order's external
 * id.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace MobileClientXT.Persistence.Repositories
{
    /* Interface-Definition für ein Repository zum Katalog.*/
    using MobileClientXT.Domain.Catalogs;
    using MobileClientXT.Domain;
    using MobileClientXT.Persistence.Repositories.Ibatis;

    /// <summary>
    /// A parameterless callback handed to the preload methods; it returns nothing, so any data it
    /// needs must be captured by the caller.
    /// </summary>
    public delegate void CatalogLoadingDelegate();

    public interface ICatalogEntryRepository
    {
        void PreloadCatalogsAsync(params CatalogLoadingDelegate[] backgroundLoadingDelegates);
        void PreloadCatalogs(params CatalogLoadingDelegate[] loadingDelegates);
        void ClearCache();
        List<T> ListAndSortByPosition<T>() where T : CommonCatalogEntry;
        T FindByExternalId<T>(long externalId) where T : CommonCatalogEntry;
        T FindByCode<T>(string code) where T : CommonCatalogEntry;
        T FindById<T>(string id) where T : CommonCatalogEntry;

        /// <summary>
        /// With no arguments, the list is ordered by CatalogOrder.coCode, uses the cache and is
        /// unfiltered. The filter is an expression tree rather than a delegate, so an
        /// implementation can inspect or translate it.
        /// </summary>
        IList<T> ListAll<T>(CatalogOrder order = CatalogOrder.coCode, bool useCache = true,
            Expression<Func<T, bool>> filterExpression = null) where T : CommonCatalogEntry;
        /// <summary>
        /// Same optional cache flag and filter as ListAll, but takes several CatalogOrder values
        /// instead of one.
        /// </summary>
        IList<T> ListAll2<T>(CatalogOrder[] orders, bool useCache = true,
            Expression<Func<T, bool>> filterExpression = null) where T : CommonCatalogEntry;

        /// <summary>
        /// Unlike Delete, Store also requires T to have a public parameterless constructor.
        /// </summary>
        void Store<T>(T entry) where T : CommonCatalogEntry, new();
        void Delete<T>(T entry) where T : CommonCatalogEntry;

        IList<AuszeichnungenCatalogEntry> FindAllAuszeichnungenByProbenahme(ProbenahmeBase probenahme);
        IList<UntersuchungsZieleCatalogEntry> FindAllUntersuchungsZieleByProbenahme(ProbenahmeBase probenahme);
        IList<UntersuchungsAuftragCatalogEntry> FindAllUntersuchungsAuftraegeByProfil(string profilName);
        IList<UntersuchungsAuftragsProfil> ListAllUntersuchungsAuftragsProfile();
        void StoreUntersuchungsAuftragsProfile(long untersuchungsAuftragExternalId, List<UntersuchungsAuftragsProfil> untersuchungsAuftragProfilList);
        void DeleteUntersuchungsAuftragsProfilByCatUAuftragExternalId(long untersuchungsAuftragExternalId);
        IDictionary<string, string> ListAllExternalIds<T>() where T : CommonCatalogEntry;
        /// <summary>
        /// Tells whether entries of T are identified externally by their ExternalId field or by
        /// their Code field.
        /// </summary>
        FieldForExternalIdentificationType GetFieldForExternalIdentification<T>() where T : CommonCatalogEntry;
        void CleanKpaTables();
    }
}
