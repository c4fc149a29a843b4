/*
 * Catalog entry for BezugsquellenArten that declares no members of its own.
 */
namespace MobileClientXT.Domain.Catalogs
{
    public class BezugsquellenArtenCatalogEntry : CommonCatalogEntry
    {

    }
}
