/*
 * Address catalog entry extended by a TransporteurNr next to the address fields.
 */
namespace MobileClientXT.Domain.Catalogs
{
    public class TransporteurCatalogEntry : CatalogEntryWithAddress
    {
        public string TransporteurNr { get; set; }
    }
}
