/*
 * Catalog entry for Angebotsformen that declares no members beyond CommonCatalogEntry.
 */
namespace MobileClientXT.Domain.Catalogs
{
    public class AngebotsformenCatalogEntry : CommonCatalogEntry
    {

    }
}
