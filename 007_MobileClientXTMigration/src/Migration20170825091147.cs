/*
 * Adds the flag IS_NICHT_PRODUKTBEGLEITEND to KENNZ_KONTROLL_POSITIONEN, defaulting to 0.
 */
using FluentMigrator;

namespace MobileClientXT.Migration
{
    [Migration(20170825091147)]
    public class Migration20170825091147 : global::FluentMigrator.Migration
    {
        public override void Up()
        {
            Alter.Table("KENNZ_KONTROLL_POSITIONEN")
                .AddColumn("IS_NICHT_PRODUKTBEGLEITEND").AsInt16().WithDefaultValue(0);
            // Writes 0 into every existing row, so rows older than the column hold the same value
            // that new rows get by default.
            Execute.Sql("UPDATE KENNZ_KONTROLL_POSITIONEN SET IS_NICHT_PRODUKTBEGLEITEND = 0");
        }

        public override void Down()
        {
        }
    }
}
