/*
 * Catalog entry for the kinds of external sample identifiers, with no own members.
 */
namespace MobileClientXT.Domain.Catalogs
{
    public class ExterneProbenkennungsArtenCatalogEntry : CommonCatalogEntry
    {

    }
}
