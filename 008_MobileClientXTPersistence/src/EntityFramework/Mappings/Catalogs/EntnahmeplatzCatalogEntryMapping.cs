/*
 * Maps EntnahmeplatzCatalogEntry, with its inherited properties, to the table
 * CAT_ENTNAHMEPLATZARTEN. It then applies the shared domain-type settings and the catalog-entry
 * settings, in that order, passing true as second argument to each.
 */
using System.Data.Entity.ModelConfiguration;
using MobileClientXT.Domain.Catalogs;

namespace MobileClientXT.Persistence.EntityFramework.Mappings.Catalogs
{
    public class EntnahmeplatzCatalogEntryMapping : EntityTypeConfiguration<EntnahmeplatzCatalogEntry>
    {
        public EntnahmeplatzCatalogEntryMapping()
        {
            Map(m => m.MapInheritedProperties());
            ToTable("CAT_ENTNAHMEPLATZARTEN");
            DefaultEntityMappings.AddDefaultDomainTypeMappings<EntnahmeplatzCatalogEntry>(this, true);
            DefaultEntityMappings.AddDefaultCatalogEntryMappings<EntnahmeplatzCatalogEntry>(this, true);
        }
    }
}
