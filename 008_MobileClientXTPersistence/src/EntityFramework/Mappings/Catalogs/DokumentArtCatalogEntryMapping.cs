/*
 * Maps DokumentArtCatalogEntry, with its inherited properties, to the table CAT_DOKUMENTARTEN. It
 * then applies the shared domain-type and catalog-entry settings, passing true to both.
 */
using System.Data.Entity.ModelConfiguration;
using MobileClientXT.Domain.Catalogs;

namespace MobileClientXT.Persistence.EntityFramework.Mappings.Catalogs
{
    public class DokumentArtCatalogEntryMapping : EntityTypeConfiguration<DokumentArtCatalogEntry>
    {
        public DokumentArtCatalogEntryMapping()
        {
            Map(m => m.MapInheritedProperties());
            ToTable("CAT_DOKUMENTARTEN");
            DefaultEntityMappings.AddDefaultDomainTypeMappings<DokumentArtCatalogEntry>(this, true);
            // The generic type argument is left out here and inferred from this.
            DefaultEntityMappings.AddDefaultCatalogEntryMappings(this, true);
        }
    }
}
