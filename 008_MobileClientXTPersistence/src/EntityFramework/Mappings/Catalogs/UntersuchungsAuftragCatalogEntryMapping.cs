/*
 * Maps UntersuchungsAuftragCatalogEntry to its own table and excludes two unit references. It
 * applies the shared mappings flagged as external, plus the hierarchical catalog-entry mappings.
 */
using System.Data.Entity.ModelConfiguration;
using MobileClientXT.Domain.Catalogs;

namespace MobileClientXT.Persistence.EntityFramework.Mappings.Catalogs
{
    public class UntersuchungsAuftragCatalogEntryMapping : EntityTypeConfiguration<UntersuchungsAuftragCatalogEntry>
    {
        public UntersuchungsAuftragCatalogEntryMapping()
        {
            this.Map(m => m.MapInheritedProperties());

            this.ToTable("CAT_UNTERSUCHUNGSAUFTRAEGE");

            // Both unit references are excluded, so no relationship or column is built for them.
            this.Ignore(e => e.BezugsMasseinheitCatalogEntry);
            this.Ignore(e => e.EinheitenCatalogEntry);

            this.AddDefaultDomainTypeMappings(isExternalCatalog: true);
            this.AddDefaultCatalogEntryMappings(isExternalCatalog: true);
            // Only this mapping adds the hierarchical catalog-entry mappings on top of the plain
            // ones.
            this.AddDefaultHierarchicalCatalogEntryMappings();
        }
    }
}
