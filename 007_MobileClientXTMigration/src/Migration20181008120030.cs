/*
 * Adds TITLE, IPEINHEIT and VERIFY_FOR_CHANGES to CAT_KONTROLLPUNKTE, then sets VALUE_DATETIME of
 * seven a020201 config rows to a fixed early datetime, with one UPDATE per IDENT.
 */
using FluentMigrator;

namespace MobileClientXT.Migration
{
    [Migration(20181008120030)]
    public class Migration20181008120030 : global::FluentMigrator.Migration
    {
		public override void Up()
		{
            // IPEINHEIT and VERIFY_FOR_CHANGES get a default of 0, so inserts that omit them store
            // 0; TITLE has no default.
            Alter.Table("CAT_KONTROLLPUNKTE").AddColumn("TITLE").AsString(255).AddColumn("IPEINHEIT").AsInt32().WithDefaultValue(0);
            Alter.Table("CAT_KONTROLLPUNKTE").AddColumn("VERIFY_FOR_CHANGES").AsInt16().WithDefaultValue(0);

            // The column changes run first; each UPDATE touches only rows with its own IDENT, and
            // the numbers run 07 to 12 plus 15, so 13 and 14 are skipped.
            Execute.Sql("UPDATE CENTRAL_CONFIG_ITEMS SET VALUE_DATETIME = '1900-01-01' WHERE IDENT='a020201_07_E'");
            Execute.Sql("UPDATE CENTRAL_CONFIG_ITEMS SET VALUE_DATETIME = '1900-01-01' WHERE IDENT='a020201_08_E'");
            Execute.Sql("UPDATE CENTRAL_CONFIG_ITEMS SET VALUE_DATETIME = '1900-01-01' WHERE IDENT='a020201_09_E'");
            Execute.Sql("UPDATE CENTRAL_CONFIG_ITEMS SET VALUE_DATETIME = '1900-01-01' WHERE IDENT='a020201_10_E'");
            Execute.Sql("UPDATE CENTRAL_CONFIG_ITEMS SET VALUE_DATETIME = '1900-01-01' WHERE IDENT='a020201_11_E'");
            Execute.Sql("UPDATE CENTRAL_CONFIG_ITEMS SET VALUE_DATETIME = '1900-01-01' WHERE IDENT='a020201_12_E'");
            Execute.Sql("UPDATE CENTRAL_CONFIG_ITEMS SET VALUE_DATETIME = '1900-01-01' WHERE IDENT='a020201_15_E'");
        }

		public override void Down()
		{
		}
	}
}
