/*
 * Maps BetriebsartenCatalogEntry, with its inherited properties, to the table CAT_BETRIEBSARTEN.
 * It then applies the shared domain-type settings with true, followed by the catalog-entry
 * settings.
 */
using System.Data.Entity.ModelConfiguration;
using MobileClientXT.Domain.Catalogs;

namespace MobileClientXT.Persistence.EntityFramework.Mappings.Catalogs
{
    public class BetriebsartenCatalogEntryMapping : EntityTypeConfiguration<BetriebsartenCatalogEntry>
    {
        public BetriebsartenCatalogEntryMapping()
        {
            Map(m => m.MapInheritedProperties());
            ToTable("CAT_BETRIEBSARTEN");
            DefaultEntityMappings.AddDefaultDomainTypeMappings<BetriebsartenCatalogEntry>(this, true);
            // Unlike the other catalog mappings, this call passes no true flag and relies on the
            // one-argument form.
            DefaultEntityMappings.AddDefaultCatalogEntryMappings<BetriebsartenCatalogEntry>(this);
        }
    }
}
