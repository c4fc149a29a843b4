/*
 * Maps the annual turnover catalog entry to its own table CAT_JAHRESUMSATZ, copies inherited
 * properties into it and applies only the shared domain and catalog mappings.
 */
using System.Data.Entity.ModelConfiguration;
using MobileClientXT.Domain.Catalogs;

namespace MobileClientXT.Persistence.EntityFramework.Mappings.Catalogs
{
    public class JahresUmsatzCatalogEntryMapping : EntityTypeConfiguration<JahresUmsatzCatalogEntry>
    {
        public JahresUmsatzCatalogEntryMapping()
        {
            Map(m => { m.MapInheritedProperties(); });

            ToTable("CAT_JAHRESUMSATZ");

            DefaultEntityMappings.AddDefaultDomainTypeMappings(this);
            DefaultEntityMappings.AddDefaultCatalogEntryMappings(this);
        }
    }
}
