/*
 * Adds three nullable columns to DM_PROBENAHMEN: a small-integer PROBEN_KENNZ_PRUEFUNG_TYP, a
 * 128-character text and a 32-character CAT_DUENGEMITTEL_ART_ID. Existing rows get null in all of
 * them.
 */
using FluentMigrator;

namespace MobileClientXT.Migration
{
    [Migration(20160119121813, TransactionBehavior.Default)]
    public class Migration20160119121813 : FluentMigrator.Migration
    {
        public override void Up()
        {
            Alter.Table("DM_PROBENAHMEN")
                .AddColumn("PROBEN_KENNZ_PRUEFUNG_TYP").AsInt16()
                .AddColumn("PROBEN_KENNZ_PRUEFUNG_TEXT").AsString(128)
                .AddColumn("CAT_DUENGEMITTEL_ART_ID").AsString(32);
        }

        public override void Down()
        {
            ;
        }
    }
}
