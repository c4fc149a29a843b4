/*
 * Catalog entry for Betriebsarten; Betriebsart.Code reads this entry's Code.
 */
namespace MobileClientXT.Domain.Catalogs
{
    public class BetriebsartenCatalogEntry : CommonCatalogEntry
    {
        
    }
}
