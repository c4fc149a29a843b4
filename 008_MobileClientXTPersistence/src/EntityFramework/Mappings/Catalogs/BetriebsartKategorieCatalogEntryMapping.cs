/*
 * Maps BetriebsartKategorieCatalogEntry, with its inherited properties, to the table
 * CAT_BETRIEBSARTEN_KATEGORIE. It then applies the shared domain-type settings and the
 * catalog-entry settings, in that order, passing true as second argument to each.
 */
using System.Data.Entity.ModelConfiguration;
using MobileClientXT.Domain.Catalogs;

namespace MobileClientXT.Persistence.EntityFramework.Mappings.Catalogs
{
    public class BetriebsartKategorieCatalogEntryMapping : EntityTypeConfiguration<BetriebsartKategorieCatalogEntry>
    {
        public BetriebsartKategorieCatalogEntryMapping()
        {
            Map(m => m.MapInheritedProperties());
            ToTable("CAT_BETRIEBSARTEN_KATEGORIE");
            DefaultEntityMappings.AddDefaultDomainTypeMappings<BetriebsartKategorieCatalogEntry>(this, true);
            DefaultEntityMappings.AddDefaultCatalogEntryMappings<BetriebsartKategorieCatalogEntry>(this, true);
        }
    }
}
