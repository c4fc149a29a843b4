/*
 * Runs DELETE_FM_PROBENAHME_TIERARTEN for a Probenahme id and returns ExecuteSql's value. A null
 * or empty id returns 0 without a database call.
 */
using MobileClientXT.Domain;
using MobileClientXT.Persistence.EntityFramework;
using MobileClientXT.Persistence.Repositories.Ibatis;

namespace MobileClientXT.Persistence.Repositories.EntityFramework
{
    public static class FmProbenahmeTierartRepositoryEf
    {
        public static int DeleteAllFmProbenahmeTierartenByProbenahme(this IRepository<FmProbenahmeTierart> repo, string probenahmeId)
        {
            if (!string.IsNullOrEmpty(probenahmeId))
            {
                return repo.ExecuteSql("EXECUTE PROCEDURE DELETE_FM_PROBENAHME_TIERARTEN @p0;", probenahmeId);
            }
            return 0;
        }
    }
}
