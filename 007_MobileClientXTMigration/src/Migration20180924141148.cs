/*
 * Sets ANMELDUNG_PRUEFENER in BETRIEBE to a string of up to 128 characters; the column must
 * already exist.
 */
using FluentMigrator;

namespace MobileClientXT.Migration
{
    [Migration(20180924141148)]
    public class Migration20180924141148 : global::FluentMigrator.Migration
    {
		public override void Up()
		{
            Alter.Table("BETRIEBE").AlterColumn("ANMELDUNG_PRUEFENER").AsString(128);
        }

		public override void Down()
		{
		}
	}
}
