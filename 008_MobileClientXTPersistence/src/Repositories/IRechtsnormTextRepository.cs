/*
 * The RechtsnormText repository adds lookup by Rechtsnorm, parent-child queries and search by
 * criteria. It also manages two link types, RechtsnormTextVerstoss, which can be found by
 * KontrollPunkte catalog entry, and RechtsnormTextVerweis. Each link type can be stored, deleted,
 * and found by external id or by key with optional children.
 */
using System.Collections.Generic;

namespace MobileClientXT.Persistence.Repositories
{
    using MobileClientXT.Domain.Rechtsnormen;
    using MobileClientXT.Domain.Catalogs;
    using MobileClientXT.Persistence.Repositories.EntityFramework;

    /// <summary>
    /// Passed as keyField to FindRechtsnormTextVerweisByKey, selecting the vkSource or vkDest side
    /// of a Verweis.
    /// </summary>
    public enum VerweisKeyField { vkSource, vkDest }


    public interface IRechtsnormTextRepository : IBasicRepository<RechtsnormText>, IExternalAssoicatedDomainTypeRepository<RechtsnormText>
    {
        List<RechtsnormText> FindByRechtsnorm(Rechtsnorm rn);
        List<RechtsnormText> FindChildren(RechtsnormText rnt);
        bool HasChildren(RechtsnormText rnt);
        List<RechtsnormText> FindBySearchCriteria(RechtsnormTextSearchCriteria criteria);

        void StoreRechtsnormTextVerstoss(RechtsnormTextVerstoss rntv);
        string GetRechtsnormTextIdByKey(string rechtsnormTextKey);
        void DeleteRechtsnormTextVerstoss(RechtsnormTextVerstoss rntv);
        RechtsnormTextVerstoss FindRechtsnormTextVerstossByExternalId(string id);
        List<RechtsnormTextVerstoss> FindRechtsnormTextVerstossByKey(string key, bool includeChilds);
        List<RechtsnormTextVerstoss> FindRechtsnormTextVerstossByVerstosses(KontrollPunkteCatalogEntry catEntry);

        void StoreRechtsnormTextVerweis(RechtsnormTextVerweis rntv);
        void DeleteRechtsnormTextVerweis(RechtsnormTextVerweis rntv);
        RechtsnormTextVerweis FindRechtsnormTextVerweisByExternalId(string id);
        /// <summary>
        /// missingLinks is an out parameter, so every implementation must assign it before
        /// returning, even when no links are found.
        /// </summary>
        List<RechtsnormTextVerweis> FindRechtsnormTextVerweisByKey(string key, bool includeChilds, out List<string> missingLinks,
            VerweisKeyField keyField);
    }
}
