/*
 * Maps BezugsMasseinheitCatalogEntry, with its inherited properties, to the table
 * CAT_BEZUGSMASSEINHEITEN. It then applies the shared domain-type settings and the catalog-entry
 * settings, in that order, passing true as second argument to each.
 */
using System.Data.Entity.ModelConfiguration;
using MobileClientXT.Domain.Catalogs;

namespace MobileClientXT.Persistence.EntityFramework.Mappings.Catalogs
{
    public class BezugsMasseinheitCatalogEntryMapping : EntityTypeConfiguration<BezugsMasseinheitCatalogEntry>
    {
        public BezugsMasseinheitCatalogEntryMapping()
        {
            Map(m => m.MapInheritedProperties());
            ToTable("CAT_BEZUGSMASSEINHEITEN");
            DefaultEntityMappings.AddDefaultDomainTypeMappings<BezugsMasseinheitCatalogEntry>(this, true);
            DefaultEntityMappings.AddDefaultCatalogEntryMappings<BezugsMasseinheitCatalogEntry>(this, true);
        }
    }
}
