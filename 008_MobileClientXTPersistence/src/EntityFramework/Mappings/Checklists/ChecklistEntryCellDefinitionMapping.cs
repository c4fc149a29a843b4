/*
 * Maps checklist cell definitions to CHECKLIST_CELL_DEFINITIONS, tagging rows of this type with
 * CELL_TYPE BASE, and ties each cell to its entry definition.
 */
using System.Data.Entity;
using System.Data.Entity.ModelConfiguration;
using MobileClientXT.Domain.Checklists;
using MobileClientXT.Domain.Checklists.CellTypes;

namespace MobileClientXT.Persistence.EntityFramework.Mappings.Checklists
{
    public class ChecklistEntryCellDefinitionMapping : EntityTypeConfiguration<ChecklistEntryCellDefinition>
    {
        public ChecklistEntryCellDefinitionMapping()
        {
            Map(m =>
            {
                m.MapInheritedProperties();
                // The CELL_TYPE discriminator column is limited to 16 characters.
                m.Requires("CELL_TYPE").HasValue("BASE").HasMaxLength(16);
                m.ToTable("CHECKLIST_CELL_DEFINITIONS");
            });

            HasRequired<ChecklistEntryDefintion>(t => t.Entry)
                .WithMany(e => e.Cells)
                .Map(m =>
                {
                    m.MapKey("CHECKLIST_ENTRY_DEFINITIONS_ID");
                });

            Property(p => p.InputMask)
                .HasMaxLength(64);

            // The explicit name replaces IS_MANDATORY_ON_PARENT_CELL_SELECTION, which
            // DataContext.CreateName would derive from the property name.
            Property(p => p.IsMandatoryOnParentCellSelection)
                .HasColumnName("MANDATORY_ON_PARENT_SEL");

            // Stored as CAPTION rather than the derived LABEL_CAPTION.
            Property(p => p.LabelCaption)
                .HasColumnName("CAPTION")
                .HasMaxLength(256);

            DefaultEntityMappings.AddDefaultDomainTypeMappings(this, updateMetaFields: true);
        }
    }
}
