/*
 * Maps the HandelCatalogEntry catalog type to CAT_HANDEL, keeping inherited properties in that
 * table. It then applies the shared domain defaults followed by the catalog-entry defaults.
 */
using MobileClientXT.Domain.Catalogs;
using System;
using System.Data.Entity.ModelConfiguration;

namespace MobileClientXT.Persistence.EntityFramework.Mappings.Catalogs
{
  public class HandelCatalogEntryMapping : EntityTypeConfiguration<HandelCatalogEntry>
  {
    public HandelCatalogEntryMapping()
    {
      this.Map((Action<System.Data.Entity.ModelConfiguration.Configuration.EntityMappingConfiguration<HandelCatalogEntry>>) (m => m.MapInheritedProperties()));
      // The table name is set on the configuration itself rather than inside the Map call.
      this.ToTable("CAT_HANDEL");
      DefaultEntityMappings.AddDefaultDomainTypeMappings<HandelCatalogEntry>((EntityTypeConfiguration<HandelCatalogEntry>) this, true);
      DefaultEntityMappings.AddDefaultCatalogEntryMappings<HandelCatalogEntry>((EntityTypeConfiguration<HandelCatalogEntry>) this, true);
    }
  }
}
