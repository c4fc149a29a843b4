/*
 * Adds the same Int16 REP_VERTEILWEG_DRUCK column to LM_KONTROLLEN, FM_KONTROLLEN and
 * TAM_KONTROLLEN, one Alter per table, with no default value for existing rows.
 */
using FluentMigrator;

namespace MobileClientXT.Migration
{
    [Migration(20150213091720)]
    public class Migration20150213091720 : FluentMigrator.Migration {
        public override void Up()
        {
            Alter.Table("LM_KONTROLLEN")
                .AddColumn("REP_VERTEILWEG_DRUCK").AsInt16();

            Alter.Table("FM_KONTROLLEN")
                .AddColumn("REP_VERTEILWEG_DRUCK").AsInt16();

            Alter.Table("TAM_KONTROLLEN")
                .AddColumn("REP_VERTEILWEG_DRUCK").AsInt16();
        }

        public override void Down()
        {
                
        }
    }
}
