/*
 * Extension methods on the generic EF repository for FmKennzeichnungsKontrollPosition: a delete by
 * Kontrolle through a stored procedure, and an insert-or-update that merges a position's graph
 * into the repository's local context.
 */
using System;
using System.Data.Entity;
using MobileClientXT.Domain;
using MobileClientXT.Persistence.EntityFramework;
using MobileClientXT.Persistence.Repositories.Ibatis;
using RefactorThis.GraphDiff;

namespace MobileClientXT.Persistence.Repositories.EntityFramework
{
    public static class FmKennzeichnungsKontrollPositionRepositoryEf
    {
        /// <summary>
        /// A null or empty kontrolleId skips the database and returns 0. Otherwise the value of
        /// ExecuteSql for DELETE_KK_POSITIONEN_BY_FMK is returned.
        /// </summary>
        public static int DeleteAllKennzeichnungsKontrollPositionenByKontrolle(this IRepository<FmKennzeichnungsKontrollPosition> repo, string kontrolleId)
        {
            if (!string.IsNullOrEmpty(kontrolleId))
            {
                return repo.ExecuteSql("EXECUTE PROCEDURE DELETE_KK_POSITIONEN_BY_FMK @p0;", kontrolleId);
            }
            return 0;
        }

        /// <summary>
        /// Puts the position into the repository's context (added if it is not stored yet, else updated); its
        /// catalog entries, Sortiments position and Probenahme are only linked. The caller saves.
        /// </summary>
        public static void InsertOrUpdate(this IRepository<FmKennzeichnungsKontrollPosition> repo, FmKennzeichnungsKontrollPosition position)
        {
            // An empty Id marks a new position, so Initialize runs and CreatedOn is set once.
            // UpdatedOn is refreshed on every call, both in local time.
            if (string.IsNullOrEmpty(position.Id))
            {
                position.Initialize();
                position.CreatedOn = DateTime.Now;
            }
            position.UpdatedOn = DateTime.Now;
            ((DbContext)repo.GetLocalContext()).UpdateGraph(position,
                map => map.AssociatedEntity(p => p.FuttermittelArt).AssociatedEntity(p => p.Hersteller).AssociatedEntity(p => p.HerkunftsLand)
                    .AssociatedEntity(p => p.InverkehrbringerArt).AssociatedEntity(p => p.FmSortimentsPosition).AssociatedEntity(p => p.FmProbenahme));
        }
    }
}
