/*
 * Catalog entry for Verpackungen that declares no members of its own.
 */
namespace MobileClientXT.Domain.Catalogs
{
    public class VerpackungenCatalogEntry : CommonCatalogEntry
    {

    }
}
