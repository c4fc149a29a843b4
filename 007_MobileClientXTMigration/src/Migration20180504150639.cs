/*
 * Adds an Int32 SORT column to each of the four KONTROLLPUNKTE tables (LMK, FMK, DMK, TAMK). All
 * four tables must exist, and the alters run in the order written.
 */
namespace MobileClientXT.Migration
{
    using FluentMigrator;

    [Migration(20180504150639)]
    public class Migration20180504150639 : Migration
    {
        public override void Up()
        {
            // SORT defaults to 0, so inserts that leave it out get 0 in all four tables.
            Alter.Table("LMK_KONTROLLPUNKTE")
            .AddColumn("SORT").AsInt32().WithDefaultValue(0);

            Alter.Table("FMK_KONTROLLPUNKTE")
            .AddColumn("SORT").AsInt32().WithDefaultValue(0);

            Alter.Table("DMK_KONTROLLPUNKTE")
            .AddColumn("SORT").AsInt32().WithDefaultValue(0);

            Alter.Table("TAMK_KONTROLLPUNKTE")
            .AddColumn("SORT").AsInt32().WithDefaultValue(0);
        }

        public override void Down()
        {
        }
    }
}
