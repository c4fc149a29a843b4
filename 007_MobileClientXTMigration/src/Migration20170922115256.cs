/*
 * Adds an Int16 flag column, IS_DEFAULT_FOR_KENNZEICHNUNG, to CAT_KONTROLLPUNKTE; it gets 0
 * whenever an insert supplies no value.
 */
using FluentMigrator;

namespace MobileClientXT.Migration
{
    [Migration(20170922115256)]
    public class Migration20170922115256 : global::FluentMigrator.Migration
    {
		public override void Up()
		{
            Alter.Table("CAT_KONTROLLPUNKTE").AddColumn("IS_DEFAULT_FOR_KENNZEICHNUNG").AsInt16().WithDefaultValue(0);
        }

		public override void Down()
		{
		}
	}
}
