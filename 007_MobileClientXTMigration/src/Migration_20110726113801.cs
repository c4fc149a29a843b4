/*
 * Adds a 128-character KONTROLLPUNKT_BEZ text column to LMK_KONTROLLPUNKTE, and Down drops it
 * again.
 */
using FluentMigrator;

namespace MobileClientXT.Migration
{
    [Migration(20110726113801)]
    public class Migration_20110726113801 : FluentMigrator.Migration
    {
        public override void Up()
        {
            Alter.Table("LMK_KONTROLLPUNKTE")
                .AddColumn("KONTROLLPUNKT_BEZ").AsString(128);
        }

        public override void Down()
        {
            Delete.Column("KONTROLLPUNKT_BEZ").FromTable("LMK_KONTROLLPUNKTE");
        }
    }
}
