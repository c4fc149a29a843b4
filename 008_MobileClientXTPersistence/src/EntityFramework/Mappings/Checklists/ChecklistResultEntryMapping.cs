/*
 * Maps ChecklistResultEntry to CHECKLIST_RESULT_ENTRIES and links each entry to two required
 * parents, its entry definition and its ChecklistResult, by named foreign key columns.
 */
using System.Data.Entity.ModelConfiguration;
using MobileClientXT.Domain.Checklists;

namespace MobileClientXT.Persistence.EntityFramework.Mappings.Checklists
{
	public class ChecklistResultEntryMapping : EntityTypeConfiguration<ChecklistResultEntry>
	{
        public ChecklistResultEntryMapping()
		{
            this.Map(m => {
                m.MapInheritedProperties();
                m.ToTable("CHECKLIST_RESULT_ENTRIES");
            });


            // WithMany() with no navigation means the definition side keeps no list of result
            // entries, and only the key column links them.
            this.HasRequired(e => e.ChecklistEntryDefintion).WithMany().Map(m => {
                m.MapKey("CHECKLIST_ENTRY_DEFINITION_ID");
            });

            this.HasRequired(r => r.Result).WithMany(e => e.ResultEntries).Map(m => {
                m.MapKey("CHECKLIST_RESULT_ID");
            });

			DefaultEntityMappings.AddDefaultDomainTypeMappings(this, cascadeDelete: true);
		}
	}
}
