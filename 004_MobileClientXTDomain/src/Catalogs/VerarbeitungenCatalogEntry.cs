/*
 * Catalog entry for Verarbeitungen that declares no members of its own.
 */
namespace MobileClientXT.Domain.Catalogs
{
    public class VerarbeitungenCatalogEntry : CommonCatalogEntry
    {

    }
}
