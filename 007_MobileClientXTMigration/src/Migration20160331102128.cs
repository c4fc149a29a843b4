using FluentMigrator;

namespace MobileClientXT.Migration
{
    /// <summary>
    /// Fügt bestimmenden Spalten von "Kennz_Kontrolle_Pos." die Feldbreite 128 hinzu.
    /// </summary>
    [FluentMigrator.Migration(20160331102128)]
    public class Migration20160331102128 : FluentMigrator.Migration
    {
        /// <summary>
        /// Spielt die Migration aus.
        /// </summary>
        public override void Up()
        {
            // Both columns hold free text of up to 128 characters and start as null on existing
            // rows.
            this.Alter.Table("KENNZ_KONTROLL_POSITIONEN")
                .AddColumn("HERSTELLER_CUSTOM_TEXT").AsString(128);

            this.Alter.Table("KENNZ_KONTROLL_POSITIONEN")
                .AddColumn("INVERKEHRBRINGER_CUSTOM_TEXT").AsString(128);
        }

        /// <summary>
        /// Down is empty, so the columns stay after a rollback.
        /// </summary>
        public override void Down()
        {

        }
    }
}
