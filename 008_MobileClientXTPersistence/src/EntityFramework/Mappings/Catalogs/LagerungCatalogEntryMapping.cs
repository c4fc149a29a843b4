/*
 * Maps the LagerungCatalogEntry catalog type to CAT_LAGERUNG, with inherited properties in that
 * table, then applies the shared domain defaults and the catalog-entry defaults.
 */
using MobileClientXT.Domain.Catalogs;
using System;
using System.Data.Entity.ModelConfiguration;

namespace MobileClientXT.Persistence.EntityFramework.Mappings.Catalogs
{
  public class LagerungCatalogEntryMapping : EntityTypeConfiguration<LagerungCatalogEntry>
  {
    public LagerungCatalogEntryMapping()
    {
      this.Map((Action<System.Data.Entity.ModelConfiguration.Configuration.EntityMappingConfiguration<LagerungCatalogEntry>>) (m => m.MapInheritedProperties()));
      this.ToTable("CAT_LAGERUNG");
      DefaultEntityMappings.AddDefaultDomainTypeMappings<LagerungCatalogEntry>((EntityTypeConfiguration<LagerungCatalogEntry>) this, true);
      // Catalog-entry defaults follow the domain defaults, the same order used by the Handel and
      // Transport mappings.
      DefaultEntityMappings.AddDefaultCatalogEntryMappings<LagerungCatalogEntry>((EntityTypeConfiguration<LagerungCatalogEntry>) this, true);
    }
  }
}
