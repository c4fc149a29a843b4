/*
 * Adds a small-integer IS_UNTERSCHRIEBEN column to WEITERE_TAETIGKEITEN and sets it to 0 on every
 * existing row.
 */
using FluentMigrator;

namespace MobileClientXT.Migration
{
	[Migration(20160921140206)]
    public class Migration20160921140206 : FluentMigrator.Migration
	{
		public override void Up()
		{
			Alter.Table("WEITERE_TAETIGKEITEN")
			     .AddColumn("IS_UNTERSCHRIEBEN").AsInt16().WithDefaultValue(0);

            // This UPDATE gives every existing row 0, however the database treats the default for
            // rows already present when the column is added.
            Execute.Sql("UPDATE WEITERE_TAETIGKEITEN SET IS_UNTERSCHRIEBEN = 0");
		}

		public override void Down()
		{
		}
	}
}
