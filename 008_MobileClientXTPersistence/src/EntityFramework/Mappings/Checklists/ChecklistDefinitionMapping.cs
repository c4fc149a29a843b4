/*
 * Tells Entity Framework how to store ChecklistDefinition in its own CHECKLIST_DEFINITIONS table,
 * with inherited properties as columns, sized text columns and the shared default mappings applied
 * last.
 */
using System.Collections.Generic;
using System.Data.Entity.ModelConfiguration;
using MobileClientXT.Domain.Checklists;

namespace MobileClientXT.Persistence.EntityFramework.Mappings.Checklists
{
	public class ChecklistDefinitionMapping : EntityTypeConfiguration<ChecklistDefinition>
	{
        public ChecklistDefinitionMapping()
		{
            this.Map(m => {
                m.MapInheritedProperties();
            });

            this.ToTable("CHECKLIST_DEFINITIONS");

            this.Property(e => e.Name).HasMaxLength(128);
            this.Property(e => e.QmNummer).HasMaxLength(30);
            this.Property(e => e.GroupName).HasMaxLength(30);

            // EntryTree gets no column, so Entity Framework never saves or loads its contents.
            this.Ignore<List<ChecklistEntryDefintion>>(p => p.EntryTree);

			DefaultEntityMappings.AddDefaultDomainTypeMappings(this, cascadeDelete: true);
		}
	}
}
