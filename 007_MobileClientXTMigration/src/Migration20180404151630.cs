/*
 * Sets PROJEKT_BEZ to a 255-character string on four PROBENPLAN_POSITIONEN tables, including FM,
 * which the earlier 128-character change did not touch.
 */
using FluentMigrator;

namespace MobileClientXT.Migration
{
    [Migration(20180404151630)]
    public class Migration20180404151630 : global::FluentMigrator.Migration
    {
		public override void Up()
		{
            // This migration runs after the 128-character change by version number, so 255 is the
            // length that remains.
            Alter.Table("LM_PROBENPLAN_POSITIONEN").AlterColumn("PROJEKT_BEZ").AsString(255);
            Alter.Table("FM_PROBENPLAN_POSITIONEN").AlterColumn("PROJEKT_BEZ").AsString(255);
            Alter.Table("HYG_PROBENPLAN_POSITIONEN").AlterColumn("PROJEKT_BEZ").AsString(255);
            Alter.Table("NRKP_PROBENPLAN_POSITIONEN").AlterColumn("PROJEKT_BEZ").AsString(255);
        }

		public override void Down()
		{
		}
	}
}
