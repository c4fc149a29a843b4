/*
 * Maps LaenderCatalogEntry to table CAT_LAENDER, which also holds the inherited properties, and
 * applies the shared domain and catalog-entry mappings flagged as external.
 */
using System.Data.Entity.ModelConfiguration;
using MobileClientXT.Domain.Catalogs;

namespace MobileClientXT.Persistence.EntityFramework.Mappings.Catalogs
{
    public class LaenderCatalogEntryMapping : EntityTypeConfiguration<LaenderCatalogEntry>
    {
        public LaenderCatalogEntryMapping()
        {
            this.Map(m => m.MapInheritedProperties());

            this.ToTable("CAT_LAENDER");

            // простые данные справочника, остальные - в базовом типе
            this.AddDefaultDomainTypeMappings(isExternalCatalog: true);
            this.AddDefaultCatalogEntryMappings(isExternalCatalog: true);
        }
    }
}
