/*
 * Aliases the EntityFramework namespace, used for the contexts this service creates alongside
 * printing a database script.
 */
using EntityFramework = MobileClientXT.Persistence.EntityFramework;

namespace MobileClientXT.Persistence.Services
{
    public interface IORMappingService
    {
        void PrintDbScript();

        EntityFramework.IDbContext GetNewDataContext();
    }
}
