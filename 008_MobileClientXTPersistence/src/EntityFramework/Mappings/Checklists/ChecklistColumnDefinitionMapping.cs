/*
 * Maps checklist column definitions, including inherited properties, to
 * CHECKLIST_COLUMN_DEFINITIONS and links each to its owning checklist definition.
 */
using System.Data.Entity;
using System.Data.Entity.ModelConfiguration;
using MobileClientXT.Domain.Checklists;

namespace MobileClientXT.Persistence.EntityFramework.Mappings.Checklists
{
    public class ChecklistColumnDefinitionMapping : EntityTypeConfiguration<ChecklistColumnDefinition>
    {
        public ChecklistColumnDefinitionMapping()
        {
            Map(m => m.MapInheritedProperties());

            ToTable("CHECKLIST_COLUMN_DEFINITIONS");

            // The foreign key exists only as the non-nullable CHECKLIST_DEFINITIONS_ID column, not
            // as a class property.
            HasRequired<ChecklistDefinition>(col => col.ChecklistDefinition)
                .WithMany(dm => dm.Columns)
                .Map(m =>
                {
                    m.MapKey("CHECKLIST_DEFINITIONS_ID");
                });

            // Over-long captions are cut to 64 characters by DataContext.ValidateEntity if that is
            // the only validation error.
            Property(col => col.Caption)
                .HasMaxLength(64);

            Property(col => col.ColumnId)
                .HasMaxLength(32);

            DefaultEntityMappings.AddDefaultDomainTypeMappings(this, updateMetaFields: true);
        }
    }
}
