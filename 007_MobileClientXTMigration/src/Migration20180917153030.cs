/*
 * Sets SACHBEARBEITER to 128 characters on the LM and HYG PROBENPLAN_POSITIONEN tables only; the
 * FM and NRKP tables are left as they are.
 */
using FluentMigrator;

namespace MobileClientXT.Migration
{
    [Migration(20180917153030)]
    public class Migration20180917153030 : global::FluentMigrator.Migration
    {
		public override void Up()
		{
            Alter.Table("LM_PROBENPLAN_POSITIONEN").AlterColumn("SACHBEARBEITER").AsString(128);
            Alter.Table("HYG_PROBENPLAN_POSITIONEN").AlterColumn("SACHBEARBEITER").AsString(128);
        }

		public override void Down()
		{
		}
	}
}
