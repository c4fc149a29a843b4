/*
 * Adds a 32-character BETRIEBSARTEN_ID and a 256-character BETRIEBSART_BEZ column to
 * LM_PROBENAHMEN and indexes the ID column. Existing rows get null in both.
 */
using FluentMigrator;

namespace MobileClientXT.Migration
{
    [Migration(20150123102023)]
    public class Migration20150123102023 : FluentMigrator.Migration
    {
        public override void Up()
        {
            Alter.Table("LM_PROBENAHMEN").AddColumn("BETRIEBSARTEN_ID").AsString(32);
            Alter.Table("LM_PROBENAHMEN").AddColumn("BETRIEBSART_BEZ").AsString(256);
			Create.Index("IX_LM_P_BETRIEBSARTEN_ID").OnTable("LM_PROBENAHMEN").OnColumn("BETRIEBSARTEN_ID");
		}

        public override void Down()
        {
        }
    }
}
