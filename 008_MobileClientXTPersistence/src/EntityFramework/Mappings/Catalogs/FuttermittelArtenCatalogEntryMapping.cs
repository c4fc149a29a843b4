/*
 * Maps the Futtermittelart catalog entry to table CAT_FUTTERMITTELARTEN, copies inherited
 * properties into that table, then applies the shared domain, catalog and hierarchical catalog
 * mappings.
 */
using System.Data.Entity.ModelConfiguration;
using MobileClientXT.Domain.Catalogs;

namespace MobileClientXT.Persistence.EntityFramework.Mappings.Catalogs
{
    public class FuttermittelArtenCatalogEntryMapping : EntityTypeConfiguration<FuttermittelartCatalogEntry>
    {
        public FuttermittelArtenCatalogEntryMapping()
        {
            Map(m => { m.MapInheritedProperties(); });

            ToTable("CAT_FUTTERMITTELARTEN");

            DefaultEntityMappings.AddDefaultDomainTypeMappings(this);
            // Unlike the other catalog mappings shown, this one passes false for user access level
            // validation.
            DefaultEntityMappings.AddDefaultCatalogEntryMappings(this, useUserAccessLevelValidation: false);
            DefaultEntityMappings.AddDefaultHierarchicalCatalogEntryMappings(this);
        }
    }
}
