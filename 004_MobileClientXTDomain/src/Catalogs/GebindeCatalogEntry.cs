/*
 * Catalog entry for Gebinde; LmProbenahme uses it for count units.
 */
namespace MobileClientXT.Domain.Catalogs
{
    public class GebindeCatalogEntry : CommonCatalogEntry
    {

    }
}
