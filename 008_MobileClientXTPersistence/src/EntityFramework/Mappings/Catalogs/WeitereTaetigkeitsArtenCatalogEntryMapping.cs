/*
 * Maps WeitereTaetigkeitsArtenCatalogEntry to table CAT_WT_ARTEN, which also holds the inherited
 * properties, then applies the shared domain and catalog-entry mappings with the external-catalog
 * flag set.
 */
using System.Data.Entity.ModelConfiguration;
using MobileClientXT.Domain.Catalogs;

namespace MobileClientXT.Persistence.EntityFramework.Mappings.Catalogs
{
    public class WeitereTaetigkeitsArtenCatalogEntryMapping : EntityTypeConfiguration<WeitereTaetigkeitsArtenCatalogEntry>
    {
        public WeitereTaetigkeitsArtenCatalogEntryMapping()
        {
            this.Map(m => m.MapInheritedProperties());

            this.ToTable("CAT_WT_ARTEN");

            // простые данные справочника, остальные - в базовом типе
            this.AddDefaultDomainTypeMappings(isExternalCatalog: true);
            this.AddDefaultCatalogEntryMappings(isExternalCatalog: true);
        }
    }
}
