/*
 * Catalog entry that refers to a Kontrollpunkt and a KontrollBereich by their external ids.
 */
namespace MobileClientXT.Domain.Catalogs
{
    public class VeaTopTenCatalogEntry : CommonCatalogEntry
    {
        public long KontrollpunktExternalId { get; set; }
        public long KontrollBereichExternalId { get; set; }
    }
}
