/*
 * Maps TierartenCatalogEntry to table CAT_TIERARTEN, which also holds the inherited properties,
 * then applies the shared domain and catalog-entry mappings.
 */
using System.Data.Entity.ModelConfiguration;
using MobileClientXT.Domain.Catalogs;

namespace MobileClientXT.Persistence.EntityFramework.Mappings.Catalogs
{
    public class TierartenCatalogEntryMapping : EntityTypeConfiguration<TierartenCatalogEntry>
    {
        public TierartenCatalogEntryMapping()
        {
            this.Map(m => m.MapInheritedProperties());

            this.ToTable("CAT_TIERARTEN");

            // простые данные справочника, остальные - в базовом типе
            this.AddDefaultDomainTypeMappings(isExternalCatalog: true);
            // Unlike the domain-type call above, this passes false for isExternalCatalog.
            this.AddDefaultCatalogEntryMappings(isExternalCatalog: false);
        }
    }
}
