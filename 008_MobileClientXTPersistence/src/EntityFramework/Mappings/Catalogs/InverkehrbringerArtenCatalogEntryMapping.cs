/*
 * Maps InverkehrbringerArtenCatalogEntry to its own table CAT_INVERKEHRBRINGERARTEN, then applies
 * the shared domain and catalog-entry mappings with the external-catalog flag set.
 */
using System.Data.Entity.ModelConfiguration;
using MobileClientXT.Domain.Catalogs;

namespace MobileClientXT.Persistence.EntityFramework.Mappings.Catalogs
{
    public class InverkehrbringerArtenCatalogEntryMapping : EntityTypeConfiguration<InverkehrbringerArtenCatalogEntry>
    {
        public InverkehrbringerArtenCatalogEntryMapping()
        {
            // Inherited properties are stored as columns of this entity's own table, not in a
            // separate table for the base type.
            this.Map(m => m.MapInheritedProperties());

            this.ToTable("CAT_INVERKEHRBRINGERARTEN");

            // простые данные справочника, остальные - в базовом типе
            this.AddDefaultDomainTypeMappings(isExternalCatalog: true);
            this.AddDefaultCatalogEntryMappings(isExternalCatalog: true);
        }
    }
}
