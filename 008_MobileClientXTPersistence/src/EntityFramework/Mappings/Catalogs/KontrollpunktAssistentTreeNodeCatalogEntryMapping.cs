/*
 * Maps control point assistant tree nodes to table CAT_KPA_TREE_NODES. Each node links to many
 * control points through a join table and can reference a parent and a root node in the same
 * table. Children is not stored.
 */
using System.Data.Entity.ModelConfiguration;
using MobileClientXT.Domain.Catalogs;

namespace MobileClientXT.Persistence.EntityFramework.Mappings.Catalogs
{
    public class KontrollpunktAssistentTreeNodeCatalogEntryMapping :
        EntityTypeConfiguration<KontrollpunktAssistentTreeNodeCatalogEntry>
    {
        public KontrollpunktAssistentTreeNodeCatalogEntryMapping()
        {
            Map(m => { m.MapInheritedProperties(); });

            ToTable("CAT_KPA_TREE_NODES");

            // The join table has no navigation back from the control points; its left key refers
            // to the node and its right key refers to the control point.
            HasMany(e => e.KontrollPunkteCatalogEntries)
                .WithMany()
                .Map(c =>
                {
                    c.ToTable("CAT_KPA_T_CAT_KONTROLLPUNKTE");
                    c.MapLeftKey("CAT_KPA_TREE_NODES_ID");
                    c.MapRightKey("CAT_KONTROLLPUNKTE_ID");
                });

            // Both self-references are optional, so PARENT_NODE_ID and ROOT_NODE_ID are nullable
            // foreign keys. WithMany() with no argument adds no inverse collection.
            HasOptional(e => e.ParentNode).WithMany().Map(m => { m.MapKey("PARENT_NODE_ID"); });

            HasOptional(e => e.RootNode).WithMany().Map(m => { m.MapKey("ROOT_NODE_ID"); });

            // Children has no column or relationship, so Entity Framework does not load it from
            // PARENT_NODE_ID.
            Ignore(k => k.Children);

            DefaultEntityMappings.AddDefaultDomainTypeMappings(this);
            DefaultEntityMappings.AddDefaultCatalogEntryMappings(this);
        }
    }
}
