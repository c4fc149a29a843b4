/*
 * Hierarchical entry, so it takes part in parent resolution, that also carries unit entries and
 * LaborBezeichnung and LaborAdvCode text.
 */
namespace MobileClientXT.Domain.Catalogs
{
    public class UntersuchungsAuftragCatalogEntry : HierarchicalCatalogEntry
    {
        public BezugsMasseinheitCatalogEntry BezugsMasseinheitCatalogEntry { get; set; }
        public EinheitenCatalogEntry EinheitenCatalogEntry { get; set; }
        public string LaborBezeichnung { get; set; }
        public string LaborAdvCode { get; set; }
    }
}
