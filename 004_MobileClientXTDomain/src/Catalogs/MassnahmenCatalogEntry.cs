/*
 * Catalog entry that adds a MassnahmenSchwereGradCatalogEntry link plus the IsVerwarnGeld and
 * IsFormell flags.
 */
namespace MobileClientXT.Domain.Catalogs
{
    public class MassnahmenCatalogEntry : CommonCatalogEntry
    {
        public MassnahmenSchwereGradCatalogEntry SchwereGrad { get; set; }
        public bool IsVerwarnGeld { get; set; }
        public bool IsFormell { get; set; }
    }
}
