/*
 * Sets LABOR_SAMML_ID to a 64-character string on the HYG, NRKP and LM PROBENPLAN_POSITIONEN
 * tables, the same width LABOR_AZGZ got on these three tables.
 */
using FluentMigrator;

namespace MobileClientXT.Migration
{
	[Migration(20180921100300)]
	public class Migration20180921100300 : global::FluentMigrator.Migration
	{
        public override void Up()
        {
            Alter.Table("HYG_PROBENPLAN_POSITIONEN").AlterColumn("LABOR_SAMML_ID").AsString(64);
            Alter.Table("NRKP_PROBENPLAN_POSITIONEN").AlterColumn("LABOR_SAMML_ID").AsString(64);
            Alter.Table("LM_PROBENPLAN_POSITIONEN").AlterColumn("LABOR_SAMML_ID").AsString(64);
        }

        public override void Down()
        {
        }
    }
}
