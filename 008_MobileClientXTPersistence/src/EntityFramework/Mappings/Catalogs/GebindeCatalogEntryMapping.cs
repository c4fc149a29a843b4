/*
 * Maps GebindeCatalogEntry, with its inherited properties, to the table CAT_GEBINDE. It then
 * applies the shared domain-type and catalog-entry settings, in that order, passing true to both.
 */
using System.Data.Entity.ModelConfiguration;
using MobileClientXT.Domain.Catalogs;

namespace MobileClientXT.Persistence.EntityFramework.Mappings.Catalogs
{
    public class GebindeCatalogEntryMapping : EntityTypeConfiguration<GebindeCatalogEntry>
    {
        public GebindeCatalogEntryMapping()
        {
            Map(m => m.MapInheritedProperties());
            ToTable("CAT_GEBINDE");
            DefaultEntityMappings.AddDefaultDomainTypeMappings<GebindeCatalogEntry>(this, true);
            DefaultEntityMappings.AddDefaultCatalogEntryMappings<GebindeCatalogEntry>(this, true);
        }
    }
}
