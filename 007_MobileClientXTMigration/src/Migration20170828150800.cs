/*
 * Turns the TEXT column of three KONTROLLPUNKTE tables into a Firebird text blob while keeping
 * each row's contents. It does this table by table: build a new column, copy into it, drop the old
 * column, then rename the new one.
 */
using FluentMigrator;

namespace MobileClientXT.Migration
{
    [Migration(20170828150800)]
    public class Migration20170828150800 : global::FluentMigrator.Migration
    {
		public override void Up()
		{
            // A second column is created first, so the old values still exist when they are
            // copied.
            Alter.Table("LMK_KONTROLLPUNKTE").AddColumn("TEXT_TMP").AsCustom("BLOB SUB_TYPE TEXT SEGMENT SIZE 20");
            // The copy must run before the delete below; in the reverse order every row's text
            // would be lost.
            Execute.Sql("UPDATE LMK_KONTROLLPUNKTE SET TEXT_TMP = TEXT");
            Delete.Column("TEXT").FromTable("LMK_KONTROLLPUNKTE");
            // Rename only after the delete, since the name TEXT is taken until then.
            Rename.Column("TEXT_TMP").OnTable("LMK_KONTROLLPUNKTE").To("TEXT");

            Alter.Table("FMK_KONTROLLPUNKTE").AddColumn("TEXT_TMP").AsCustom("BLOB SUB_TYPE TEXT SEGMENT SIZE 20");
            Execute.Sql("UPDATE FMK_KONTROLLPUNKTE SET TEXT_TMP = TEXT");
            Delete.Column("TEXT").FromTable("FMK_KONTROLLPUNKTE");
            Rename.Column("TEXT_TMP").OnTable("FMK_KONTROLLPUNKTE").To("TEXT");

            Alter.Table("TAMK_KONTROLLPUNKTE").AddColumn("TEXT_TMP").AsCustom("BLOB SUB_TYPE TEXT SEGMENT SIZE 20");
            Execute.Sql("UPDATE TAMK_KONTROLLPUNKTE SET TEXT_TMP = TEXT");
            Delete.Column("TEXT").FromTable("TAMK_KONTROLLPUNKTE");
            Rename.Column("TEXT_TMP").OnTable("TAMK_KONTROLLPUNKTE").To("TEXT");

        }

		public override void Down()
		{
		}
	}
}
