/*
 * Catalog entry for HaltbarkeitsArten that declares no members of its own.
 */
namespace MobileClientXT.Domain.Catalogs
{
    public class HaltbarkeitsArtenCatalogEntry : CommonCatalogEntry
    {

    }
}
