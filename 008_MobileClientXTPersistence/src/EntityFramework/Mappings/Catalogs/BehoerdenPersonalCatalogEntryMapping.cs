/*
 * Maps BehoerdenPersonalCatalogEntry, with its inherited properties, to the table
 * CAT_BEHOERDEN_PERSONAL. It then applies the shared domain-type settings and the catalog-entry
 * settings, in that order, passing true to both.
 */
using System.Data.Entity.ModelConfiguration;
using MobileClientXT.Domain.Catalogs;

namespace MobileClientXT.Persistence.EntityFramework.Mappings.Catalogs
{
    public class BehoerdenPersonalCatalogEntryMapping : EntityTypeConfiguration<BehoerdenPersonalCatalogEntry>
    {
        public BehoerdenPersonalCatalogEntryMapping()
        {
            Map(m => m.MapInheritedProperties());
            ToTable("CAT_BEHOERDEN_PERSONAL");
            DefaultEntityMappings.AddDefaultDomainTypeMappings<BehoerdenPersonalCatalogEntry>(this, true);
            DefaultEntityMappings.AddDefaultCatalogEntryMappings<BehoerdenPersonalCatalogEntry>(this, true);
        }
    }
}
