/*
 * Adds a nullable 16-bit REP_OHNE_UNTERSCHRIFT_GUELTIG column to the LM_, FM_ and TAM_KONTROLLEN
 * tables. Since no default is set, existing rows hold null.
 */
using FluentMigrator;

namespace MobileClientXT.Migration
{
    [Migration(20150126144956)]
    public class Migration20150126144956 : FluentMigrator.Migration
    {
        public override void Up()
        {
            Alter.Table("LM_KONTROLLEN")
                .AddColumn("REP_OHNE_UNTERSCHRIFT_GUELTIG").AsInt16();

            Alter.Table("FM_KONTROLLEN")
                .AddColumn("REP_OHNE_UNTERSCHRIFT_GUELTIG").AsInt16();

            Alter.Table("TAM_KONTROLLEN")
                .AddColumn("REP_OHNE_UNTERSCHRIFT_GUELTIG").AsInt16();
        }

        public override void Down()
        {
        }
    }
}
