/*
 * Maps HygMaterialCatalogEntry, the entity behind this mapping class, to table CAT_HYG_MATERIAL
 * with its inherited properties. It applies the shared domain and catalog-entry mappings flagged
 * as external.
 */
using System.Data.Entity.ModelConfiguration;
using MobileClientXT.Domain.Catalogs;

namespace MobileClientXT.Persistence.EntityFramework.Mappings.Catalogs
{
    public class MaterialCatalogEntryMapping : EntityTypeConfiguration<HygMaterialCatalogEntry>
    {
        public MaterialCatalogEntryMapping()
        {
            this.Map(m => m.MapInheritedProperties());

            this.ToTable("CAT_HYG_MATERIAL");

            // простые данные справочника, остальные - в базовом типе
            this.AddDefaultDomainTypeMappings(isExternalCatalog: true);
            this.AddDefaultCatalogEntryMappings(isExternalCatalog: true);
        }
    }
}
