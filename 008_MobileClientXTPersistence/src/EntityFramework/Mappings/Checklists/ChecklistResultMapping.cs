/*
 * Maps ChecklistResult to CHECKLIST_RESULTS, requires a KontrolleId of at most 32 characters, and
 * links each result to one ChecklistDefinition by the CHECKLIST_DEFINITION_ID column.
 */
using System.Data.Entity.ModelConfiguration;
using MobileClientXT.Domain.Checklists;

namespace MobileClientXT.Persistence.EntityFramework.Mappings.Checklists
{
	public class ChecklistResultMapping : EntityTypeConfiguration<ChecklistResult>
	{
        public ChecklistResultMapping()
		{
            this.Map(m => {
                m.MapInheritedProperties();
                m.ToTable("CHECKLIST_RESULTS");
            });

            this.Property(e => e.KontrolleId).IsRequired().HasMaxLength(32);

            this.HasRequired(e => e.ChecklistDefinition).WithMany().Map(m => {
                m.MapKey("CHECKLIST_DEFINITION_ID");
            });

            // CompleteChecklistDefinition gets no column and is not filled when a result is
            // loaded.
            this.Ignore(e => e.CompleteChecklistDefinition);

            DefaultEntityMappings.AddDefaultDomainTypeMappings(this, cascadeDelete: true);
		}
	}
}
