/*
 * Catalog entry for HerkunftAngaben that declares no members of its own.
 */
namespace MobileClientXT.Domain.Catalogs
{
    public class HerkunftAngabenCatalogEntry : CommonCatalogEntry
    {

    }
}
