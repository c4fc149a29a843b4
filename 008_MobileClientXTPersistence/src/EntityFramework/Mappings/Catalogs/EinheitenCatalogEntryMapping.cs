/*
 * Maps EinheitenCatalogEntry, with its inherited properties, to the table CAT_EINHEITEN. It then
 * applies the shared domain-type and catalog-entry settings, passing true to both.
 */
using System.Data.Entity.ModelConfiguration;
using MobileClientXT.Domain.Catalogs;

namespace MobileClientXT.Persistence.EntityFramework.Mappings.Catalogs
{
    public class EinheitenCatalogEntryMapping : EntityTypeConfiguration<EinheitenCatalogEntry>
    {
        public EinheitenCatalogEntryMapping()
        {
            Map(m => m.MapInheritedProperties());
            ToTable("CAT_EINHEITEN");
            DefaultEntityMappings.AddDefaultDomainTypeMappings<EinheitenCatalogEntry>(this, true);
            // The generic type argument is left out here and inferred from this.
            DefaultEntityMappings.AddDefaultCatalogEntryMappings(this, true);
        }
    }
}
