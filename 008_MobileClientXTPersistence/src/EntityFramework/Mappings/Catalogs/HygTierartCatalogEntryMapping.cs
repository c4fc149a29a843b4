/*
 * Maps the HygTierart catalog entry to its own table CAT_HYG_TIERART, copies inherited properties
 * into it and adds only the shared domain and catalog mappings, with no entity-specific columns.
 */
using System.Data.Entity.ModelConfiguration;
using MobileClientXT.Domain.Catalogs;

namespace MobileClientXT.Persistence.EntityFramework.Mappings.Catalogs
{
    public class HygTierartCatalogEntryMapping : EntityTypeConfiguration<HygTierartCatalogEntry>
    {
        public HygTierartCatalogEntryMapping()
        {
            Map(m => { m.MapInheritedProperties(); });

            ToTable("CAT_HYG_TIERART");

            DefaultEntityMappings.AddDefaultDomainTypeMappings(this);
            DefaultEntityMappings.AddDefaultCatalogEntryMappings(this);
        }
    }
}
