/*
 * Lookup by string external id with an optional ids-only load, plus calls that switch an
 * external-id cache on and off.
 */
namespace MobileClientXT.Persistence.Repositories
{
    using MobileClientXT.Domain;

    public interface IExternalAssoicatedDomainTypeRepository<T>
    {
        void EnableExternalIdCache();
        void DisableExternalIdCache();
        T FindByExternalId(string id, bool loadIdsOnly = false);
    }
}
