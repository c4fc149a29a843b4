/*
 * Sets BEZEICHNUNG and ZUSATZ_BEZ to 255-character strings on four PROBENPLAN_POSITIONEN tables:
 * LM, FM, HYG and NRKP.
 */
using FluentMigrator;

namespace MobileClientXT.Migration
{
    [Migration(20180404092452)]
    public class Migration20180404092452 : global::FluentMigrator.Migration
    {
		public override void Up()
		{
            // Both AlterColumn calls hang off one Alter.Table expression, and each restates the
            // full type, so both columns must already exist in the table.
            Alter.Table("LM_PROBENPLAN_POSITIONEN").AlterColumn("BEZEICHNUNG").AsString(255).AlterColumn("ZUSATZ_BEZ").AsString(255);
            Alter.Table("FM_PROBENPLAN_POSITIONEN").AlterColumn("BEZEICHNUNG").AsString(255).AlterColumn("ZUSATZ_BEZ").AsString(255);
            Alter.Table("HYG_PROBENPLAN_POSITIONEN").AlterColumn("BEZEICHNUNG").AsString(255).AlterColumn("ZUSATZ_BEZ").AsString(255);
            Alter.Table("NRKP_PROBENPLAN_POSITIONEN").AlterColumn("BEZEICHNUNG").AsString(255).AlterColumn("ZUSATZ_BEZ").AsString(255);
        }

		public override void Down()
		{
		}
	}
}
