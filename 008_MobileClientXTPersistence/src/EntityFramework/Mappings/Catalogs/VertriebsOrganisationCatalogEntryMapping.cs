/*
 * Maps VertriebsOrganisationCatalogEntry to table CAT_VERTRIEBSORGANISATION, which also holds the
 * inherited properties, then applies the shared domain and catalog-entry mappings with the
 * external-catalog flag set.
 */
using System.Data.Entity.ModelConfiguration;
using MobileClientXT.Domain.Catalogs;

namespace MobileClientXT.Persistence.EntityFramework.Mappings.Catalogs
{
    public class VertriebsOrganisationCatalogEntryMapping : EntityTypeConfiguration<VertriebsOrganisationCatalogEntry>
    {
        public VertriebsOrganisationCatalogEntryMapping()
        {
            this.Map(m => m.MapInheritedProperties());

            this.ToTable("CAT_VERTRIEBSORGANISATION");

            // простые данные справочника, остальные - в базовом типе
            this.AddDefaultDomainTypeMappings(isExternalCatalog: true);
            this.AddDefaultCatalogEntryMappings(isExternalCatalog: true);
        }
    }
}
