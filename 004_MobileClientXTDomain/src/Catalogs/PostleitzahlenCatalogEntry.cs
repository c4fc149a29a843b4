/*
 * Postal-code catalog entry that adds a single Gkz8 string to CommonCatalogEntry.
 */
namespace MobileClientXT.Domain.Catalogs
{
    public class PostleitzahlenCatalogEntry:CommonCatalogEntry
    {
        public string Gkz8 { get; set; }
    }
}
