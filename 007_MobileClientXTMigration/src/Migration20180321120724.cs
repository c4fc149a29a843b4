/*
 * Adds a BEMERKUNG column of Firebird text-blob type to MASSNAHMEN, so its length is not capped
 * the way a sized string column would be.
 */
using FluentMigrator;

namespace MobileClientXT.Migration
{
    [Migration(20180321120724)]
    public class Migration20180321120724 : global::FluentMigrator.Migration
    {
		public override void Up()
		{
            Alter.Table("MASSNAHMEN").AddColumn("BEMERKUNG").AsCustom("BLOB SUB_TYPE TEXT SEGMENT SIZE 20");
        }

		public override void Down()
		{
		}
	}
}
