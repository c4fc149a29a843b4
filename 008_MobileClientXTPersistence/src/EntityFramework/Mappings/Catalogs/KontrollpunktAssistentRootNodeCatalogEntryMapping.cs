/*
 * Maps KontrollpunktAssistentRootNodeCatalogEntry to its own table and links each root node to
 * many Entnahmeplatz catalog entries through a join table. It then applies the shared mappings,
 * flagged as external.
 */
using System.Data.Entity.ModelConfiguration;
using MobileClientXT.Domain.Catalogs;

namespace MobileClientXT.Persistence.EntityFramework.Mappings.Catalogs
{
    public class KontrollpunktAssistentRootNodeCatalogEntryMapping : EntityTypeConfiguration<KontrollpunktAssistentRootNodeCatalogEntry>
    {
        public KontrollpunktAssistentRootNodeCatalogEntryMapping()
        {
            this.Map(m => m.MapInheritedProperties());

            this.ToTable("CAT_KPA_ROOT_NODES");

            // WithMany has no argument, so the linked entries have no reference back to the root
            // node; the link exists only as rows in the join table.
            this.HasMany(e => e.EntnahmeplatzCatalogEntries)
                .WithMany()
                .Map(c =>
                    {
                        c.ToTable("CAT_KPA_R_CAT_ENT_P_ARTEN");
                        // The left key holds this root node's key and the right key holds the
                        // linked entry's key.
                        c.MapLeftKey("CAT_KPA_ROOT_NODES_ID");
                        c.MapRightKey("CAT_ENTNAHMEPLATZARTEN_ID");
                    });

            // простые данные справочника, остальные - в базовом типе
            this.AddDefaultDomainTypeMappings(isExternalCatalog: true);
            this.AddDefaultCatalogEntryMappings(isExternalCatalog: true);
        }
    }
}
