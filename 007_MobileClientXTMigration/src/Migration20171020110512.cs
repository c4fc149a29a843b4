/*
 * Adds PARENT_EXTERNAL_ID, up to 32 characters, to CAT_FUTTERMITTELARTEN, then sets VALUE_DATETIME
 * of the config row a011303_20_FM to a fixed early datetime.
 */
using FluentMigrator;

namespace MobileClientXT.Migration
{
    [Migration(20171020110512)]
    public class Migration20171020110512 : global::FluentMigrator.Migration
    {
		public override void Up()
		{
            Alter.Table("CAT_FUTTERMITTELARTEN").AddColumn("PARENT_EXTERNAL_ID").AsString(32);
            Execute.Sql("UPDATE CENTRAL_CONFIG_ITEMS SET VALUE_DATETIME = '1900-01-01' WHERE IDENT='a011303_20_FM'");
        }

		public override void Down()
		{
		}
	}
}
