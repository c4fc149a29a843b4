/*
 * Catalog entry whose Name LmProbenahme.ProduktartBezeichnung prefers over stored text.
 */
namespace MobileClientXT.Domain.Catalogs
{
    public class ProduktartenCatalogEntry : CommonCatalogEntry
    {

    }
}
