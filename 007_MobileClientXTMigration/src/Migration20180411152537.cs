/*
 * Adds a KPA_NODE column of Firebird text-blob type to the LMK, FMK and TAMK KONTROLLPUNKTE
 * tables, the same three tables whose TEXT column was converted to a blob earlier.
 */
using FluentMigrator;

namespace MobileClientXT.Migration
{
    [Migration(20180411152537)]
    public class Migration20180411152537 : global::FluentMigrator.Migration
    {
		public override void Up()
		{
            Alter.Table("LMK_KONTROLLPUNKTE").AddColumn("KPA_NODE").AsCustom("BLOB SUB_TYPE TEXT SEGMENT SIZE 20");
            Alter.Table("FMK_KONTROLLPUNKTE").AddColumn("KPA_NODE").AsCustom("BLOB SUB_TYPE TEXT SEGMENT SIZE 20");
            Alter.Table("TAMK_KONTROLLPUNKTE").AddColumn("KPA_NODE").AsCustom("BLOB SUB_TYPE TEXT SEGMENT SIZE 20");
        }

		public override void Down()
		{
		}
	}
}
