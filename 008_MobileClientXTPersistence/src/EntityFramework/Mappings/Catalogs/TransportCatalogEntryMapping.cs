/*
 * Maps the TransportCatalogEntry catalog type to CAT_TRANSPORT, including inherited properties,
 * then applies the shared domain defaults and the catalog-entry defaults.
 */
using MobileClientXT.Domain.Catalogs;
using System;
using System.Data.Entity.ModelConfiguration;

namespace MobileClientXT.Persistence.EntityFramework.Mappings.Catalogs
{
  public class TransportCatalogEntryMapping : EntityTypeConfiguration<TransportCatalogEntry>
  {
    public TransportCatalogEntryMapping()
    {
      // Only inherited properties are configured inside Map. The table name is set separately on
      // the next line.
      this.Map((Action<System.Data.Entity.ModelConfiguration.Configuration.EntityMappingConfiguration<TransportCatalogEntry>>) (m => m.MapInheritedProperties()));
      this.ToTable("CAT_TRANSPORT");
      DefaultEntityMappings.AddDefaultDomainTypeMappings<TransportCatalogEntry>((EntityTypeConfiguration<TransportCatalogEntry>) this, true);
      DefaultEntityMappings.AddDefaultCatalogEntryMappings<TransportCatalogEntry>((EntityTypeConfiguration<TransportCatalogEntry>) this, true);
    }
  }
}
