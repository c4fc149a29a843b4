/*
 * Sets the VALUE column of CENTRAL_CONFIG_ITEMS to 256 characters, then gives four config rows a
 * fixed early VALUE_DATETIME in a single UPDATE.
 */
using FluentMigrator;

namespace MobileClientXT.Migration
{
    [Migration(20181217150930)]
    public class Migration20181217150930 : global::FluentMigrator.Migration
    {
        public override void Up()
        {
            Alter.Table("CENTRAL_CONFIG_ITEMS").AlterColumn("VALUE").AsString(256);

            // The OR chain selects all four IDENTs in one statement.
            Execute.Sql("UPDATE CENTRAL_CONFIG_ITEMS SET VALUE_DATETIME = '1900-01-01' WHERE IDENT='a011201' OR IDENT='a011202' OR IDENT='bez_system' OR IDENT='universal_data'");
        }

        public override void Down()
        {
        }
    }
}
