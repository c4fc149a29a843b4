/*
 * Sets LABOR_AZGZ to 64 characters and PROJEKT_BEZ to 128 characters on the LM, HYG and NRKP
 * PROBENPLAN_POSITIONEN tables, with one AlterColumn per table and column.
 */
using FluentMigrator;

namespace MobileClientXT.Migration
{
    [Migration(20171009120710)]
    public class Migration20171009120710 : global::FluentMigrator.Migration
    {
		public override void Up()
		{
            // Labor AZ AGZ vergrößern
            Alter.Table("LM_PROBENPLAN_POSITIONEN").AlterColumn("LABOR_AZGZ").AsString(64);
            // AlterColumn restates the column type, so each table must already have LABOR_AZGZ or
            // the statement fails.
            Alter.Table("HYG_PROBENPLAN_POSITIONEN").AlterColumn("LABOR_AZGZ").AsString(64);
            Alter.Table("NRKP_PROBENPLAN_POSITIONEN").AlterColumn("LABOR_AZGZ").AsString(64);

            // PROJEKT_BEZ vergrößern
            Alter.Table("LM_PROBENPLAN_POSITIONEN").AlterColumn("PROJEKT_BEZ").AsString(128);
            Alter.Table("HYG_PROBENPLAN_POSITIONEN").AlterColumn("PROJEKT_BEZ").AsString(128);
            Alter.Table("NRKP_PROBENPLAN_POSITIONEN").AlterColumn("PROJEKT_BEZ").AsString(128);
        }

		public override void Down()
		{
		}
	}
}
