using MobileClientXT.Domain;
using MobileClientXT.Persistence.EntityFramework;
using MobileClientXT.Persistence.Repositories.Ibatis;

namespace MobileClientXT.Persistence.Repositories.EntityFramework
{
    public static class FmKennzeichnungsKontrollPositionRepositoryEf
    {
        /// <summary>
        /// Returns the count reported by ExecuteSql for the procedure; a null or empty kontrolleId
        /// skips the database and returns 0.
        /// </summary>
        public static int DeleteAllKennzeichnungsKontrollPositionenByKontrolle(this IRepository<FmKennzeichnungsKontrollPosition> repo, string kontrolleId)
        {
            if (!string.IsNullOrEmpty(kontrolleId))
            {
                return repo.ExecuteSql("EXECUTE PROCEDURE DELETE_KK_POSITIONEN_BY_FMK @p0;", kontrolleId);
            }
            return 0;
        }
    }
}
