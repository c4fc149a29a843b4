/*
 * Adds two string columns to four PROBENPLAN_POSITIONEN tables: U_LABOR_ADV_KENNUNG of 32
 * characters and U_LABOR_BEZ of 64 characters.
 */
using FluentMigrator;

namespace MobileClientXT.Migration
{
    [Migration(20171012155858)]
    public class Migration20171012155858 : global::FluentMigrator.Migration
    {
		public override void Up()
		{
            // Labor-ADV-Kennung
            Alter.Table("LM_PROBENPLAN_POSITIONEN").AddColumn("U_LABOR_ADV_KENNUNG").AsString(32).AddColumn("U_LABOR_BEZ").AsString(64);
            // Chaining a second AddColumn onto the same Alter.Table expression adds both columns
            // to one table without repeating the table name.
            Alter.Table("FM_PROBENPLAN_POSITIONEN").AddColumn("U_LABOR_ADV_KENNUNG").AsString(32).AddColumn("U_LABOR_BEZ").AsString(64);
            Alter.Table("HYG_PROBENPLAN_POSITIONEN").AddColumn("U_LABOR_ADV_KENNUNG").AsString(32).AddColumn("U_LABOR_BEZ").AsString(64);
            Alter.Table("NRKP_PROBENPLAN_POSITIONEN").AddColumn("U_LABOR_ADV_KENNUNG").AsString(32).AddColumn("U_LABOR_BEZ").AsString(64);
        }

		public override void Down()
		{
		}
	}
}
