/*
 * Catalog entry for Einheiten; LmProbenahme uses it for quantity units.
 */
namespace MobileClientXT.Domain.Catalogs
{
    public class EinheitenCatalogEntry : CommonCatalogEntry
    {

    }
}
