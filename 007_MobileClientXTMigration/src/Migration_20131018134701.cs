/*
 * Adds four columns to FM_KONTROLLEN and an upper-case expression index on FM_PROBENAHMEN.NR; Down
 * removes the four columns again.
 */
using FluentMigrator;

namespace MobileClientXT.Migration
{
    [Migration(20131018134701)]
    public class Migration_20131018134701 : FluentMigrator.Migration
    {
        public override void Up()
        {
            // Only this flag gets a default of 0; the other three new columns have none and stay
            // NULL unless written.
            Alter.Table("FM_KONTROLLEN")
                .AddColumn("IS_NACHKONTROLLE_OHNE_TERMIN").AsInt16().WithDefaultValue(0);

            Alter.Table("FM_KONTROLLEN")
                .AddColumn("IS_GEBUEHRENRELEVANT").AsInt16();

            Alter.Table("FM_KONTROLLEN")
                .AddColumn("GEBUEHR").AsDouble();

            Alter.Table("FM_KONTROLLEN")
                .AddColumn("IS_GEBUEHR_BEZAHLT").AsInt16();

            // Same expression-index pattern as on LM_PROBENAHMEN, so upper-case NR lookups on this
            // table can use an index too.
            Execute.Sql("CREATE INDEX IX_FM_PROBENAHMEN_UPPERNR ON FM_PROBENAHMEN computed BY (UPPER(NR))");
        }

        /// <summary>
        /// Each column is dropped together with its data, so rolling back loses any stored fee
        /// values.
        /// </summary>
        public override void Down()
        {
            Delete.Column("IS_NACHKONTROLLE_OHNE_TERMIN")
                  .FromTable("FM_KONTROLLEN");

            Delete.Column("IS_GEBUEHRENRELEVANT")
                  .FromTable("FM_KONTROLLEN");

            Delete.Column("GEBUEHR")
                  .FromTable("FM_KONTROLLEN");

            Delete.Column("IS_GEBUEHR_BEZAHLT")
                  .FromTable("FM_KONTROLLEN");
        }
    }
}
