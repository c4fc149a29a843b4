/*
 * Catalog entry for ZusatzMatrixCode-Angaben that declares no members of its own.
 */
namespace MobileClientXT.Domain.Catalogs
{
    public class ZusatzMatrixCodeAngabenCatalogEntry : CommonCatalogEntry
    {

    }
}
