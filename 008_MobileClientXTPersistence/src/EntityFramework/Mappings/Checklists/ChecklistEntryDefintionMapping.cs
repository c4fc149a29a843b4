/*
 * Maps entry definitions to CHECKLIST_ENTRY_DEFINITIONS with foreign-key-only links to the owning
 * checklist, an optional KontrollPunkteCatalogEntry and an optional parent entry.
 */
using System.Data.Entity;
using System.Data.Entity.ModelConfiguration;
using MobileClientXT.Domain.Catalogs;
using MobileClientXT.Domain.Checklists;

namespace MobileClientXT.Persistence.EntityFramework.Mappings.Checklists
{
    public class ChecklistEntryDefintionMapping : EntityTypeConfiguration<ChecklistEntryDefintion>
    {
        public ChecklistEntryDefintionMapping()
        {
            Map(m => m.MapInheritedProperties());

            ToTable("CHECKLIST_ENTRY_DEFINITIONS");

            // Children is neither stored nor loaded; the parent link below has no inverse, so EF
            // never fills it.
            Ignore(e => e.Children);

            HasRequired<ChecklistDefinition>(ce => ce.ChecklistDefinition)
                .WithMany(dm => dm.Entries)
                .Map(m =>
                {
                    m.MapKey("CHECKLIST_DEFINITIONS_ID");
                });

            Property(e => e.Name)
                .HasMaxLength(256);

            // CAT_KONTROLLPUNKTE_ID is nullable, and the catalog entry gets no collection back to
            // its checklist entries.
            HasOptional<KontrollPunkteCatalogEntry>(e => e.KontrollPunktTyp)
                .WithMany()
                .Map(m =>
                {
                    m.MapKey("CAT_KONTROLLPUNKTE_ID");
                });

            // Self-reference: an entry without a parent has a null PARENT_ENTRY_ID.
            HasOptional<ChecklistEntryDefintion>(e => e.ParentEntry)
                .WithMany()
                .Map(m =>
                {
                    m.MapKey("PARENT_ENTRY_ID");
                });

            DefaultEntityMappings.AddDefaultDomainTypeMappings(this, updateMetaFields: true);
        }
    }
}
