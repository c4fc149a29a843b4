/*
 * Catalog entry referenced by LmProbenahme.GegenZweitprobeArt; it has no own members.
 */
namespace MobileClientXT.Domain.Catalogs
{
    public class GzpCatalogEntry : CommonCatalogEntry
    {

    }
}
