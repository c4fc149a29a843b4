/*
 * Maps NrkpMaterialCatalogEntry to table CAT_NRKP_MATERIAL, which also holds the inherited
 * properties, then applies the shared domain and catalog-entry mappings flagged as external.
 */
using System.Data.Entity.ModelConfiguration;
using MobileClientXT.Domain.Catalogs;

namespace MobileClientXT.Persistence.EntityFramework.Mappings.Catalogs
{
    public class NrkpMaterialCatalogEntryMapping : EntityTypeConfiguration<NrkpMaterialCatalogEntry>
    {
        public NrkpMaterialCatalogEntryMapping()
        {
            this.Map(m => m.MapInheritedProperties());

            this.ToTable("CAT_NRKP_MATERIAL");

            this.AddDefaultDomainTypeMappings(isExternalCatalog: true);
            this.AddDefaultCatalogEntryMappings(isExternalCatalog: true);
        }
    }
}
