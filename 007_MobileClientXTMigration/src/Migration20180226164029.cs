/*
 * Adds ANMELDEDATUM as a datetime and TEILORT as a 128-character string to BETRIEBE through one
 * chained Alter.Table expression.
 */
using FluentMigrator;

namespace MobileClientXT.Migration
{
    [Migration(20180226164029)]
    public class Migration20180226164029 : global::FluentMigrator.Migration
    {
		public override void Up()
		{
            Alter.Table("BETRIEBE").AddColumn("ANMELDEDATUM").AsDateTime().AddColumn("TEILORT").AsString(128);
        }

		public override void Down()
		{
		}
	}
}
