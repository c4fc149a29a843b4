/*
 * Catalog entry for Laender; LmProbenahme.Herkunfsland holds one of these.
 */
namespace MobileClientXT.Domain.Catalogs
{
    public class LaenderCatalogEntry : CommonCatalogEntry
    {

    }
}
