/*
 * Address catalog entry that adds a TierhalterNr to the inherited address fields.
 */
namespace MobileClientXT.Domain.Catalogs
{
    public class TierhalterCatalogEntry : CatalogEntryWithAddress
    {
        public string TierhalterNr { get; set; }
    }
}
