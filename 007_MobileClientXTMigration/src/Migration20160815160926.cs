/*
 * Adds eight nullable string columns, 32 to 96 characters long, to CAT_TIERHALTER, then sets
 * VALUE_DATETIME to 1900-01-01 on two CENTRAL_CONFIG_ITEMS rows. FluentMigrator runs Up once per
 * database, when version 20160815160926 is not yet recorded. Down is empty, so a rollback leaves
 * both changes in place.
 */
using FluentMigrator;

namespace MobileClientXT.Migration
{
	[Migration(20160815160926)]
	public class Migration20160815160926 : FluentMigrator.Migration
	{
		public override void Up()
		{
			Alter.Table("CAT_TIERHALTER").AddColumn("STRASSE").AsString(64);
			Alter.Table("CAT_TIERHALTER").AddColumn("HAUSNUMMER").AsString(32);
			Alter.Table("CAT_TIERHALTER").AddColumn("ORTSTEIL").AsString(64);
			Alter.Table("CAT_TIERHALTER").AddColumn("ORT").AsString(96);
			Alter.Table("CAT_TIERHALTER").AddColumn("PLZ").AsString(32);
			Alter.Table("CAT_TIERHALTER").AddColumn("LAND").AsString(64);
			Alter.Table("CAT_TIERHALTER").AddColumn("TIERHALTER_NUMMER").AsString(64);
			Alter.Table("CAT_TIERHALTER").AddColumn("EMAIL").AsString(64);

            // Each UPDATE matches rows by IDENT only; if no row has that IDENT, it changes nothing
            // and does not fail.
            Execute.Sql("UPDATE CENTRAL_CONFIG_ITEMS SET VALUE_DATETIME = '1900-01-01' WHERE IDENT='a010804_01_K'");
            Execute.Sql("UPDATE CENTRAL_CONFIG_ITEMS SET VALUE_DATETIME = '1900-01-01' WHERE IDENT='a26'");
		}

		public override void Down()
		{
		}
	}
}
