/*
 * Per-EntnahmeplatzCatalogEntry tree contract: InitializeRootLevel sets up a root level under a
 * given name, with an optional showTop10 flag, and two queries report whether that entry's tree is
 * initialised and has entries.
 */
using MobileClientXT.Domain;
using MobileClientXT.Domain.Catalogs;

namespace MobileClientXT.Applications.Controllers.KontrolleControllers
{
    public interface IKontrollPunktAssistentService
    {
        void InitializeRootLevel(EntnahmeplatzCatalogEntry entry, string rootName, bool showTop10 = false);
        bool IsTreeInitializedForEntry(EntnahmeplatzCatalogEntry entry);
        bool HasEntries(EntnahmeplatzCatalogEntry entry);
    }
}
