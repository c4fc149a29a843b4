/*
 * Creates the link table PROBENAHMEN_CAT_P_SCHWERPUNKTE between PROBENAHMEN and CAT_P_SCHWERPUNKTE
 * ids, with an index on each of its two columns.
 */
using FluentMigrator;
using System;
using System.Linq;

namespace MobileClientXT.Migration
{
    [Migration(20150622114445)]
    public class Migration20150622114445 : FluentMigrator.Migration
    {
        public override void Up()
        {
            // Marking both columns as PrimaryKey makes a composite key, so each id pair can be
            // stored only once.
            Create.Table("PROBENAHMEN_CAT_P_SCHWERPUNKTE")
                .WithColumn("PROBENAHMEN_ID").AsString(32).NotNullable().PrimaryKey()
                .WithColumn("CAT_P_SCHWERPUNKTE_ID").AsString(32).NotNullable().PrimaryKey()
                ;

            // Separate single-column indexes support lookups from either side of the link.
            Create.Index("IX_PROB_CAT_PSCHWPKT_PROBEN_ID")
                .OnTable("PROBENAHMEN_CAT_P_SCHWERPUNKTE")
                .OnColumn("PROBENAHMEN_ID");

            Create.Index("IX_PROB_CAT_PSCHWPKT_SCHWPK_ID")
                .OnTable("PROBENAHMEN_CAT_P_SCHWERPUNKTE")
                .OnColumn("CAT_P_SCHWERPUNKTE_ID");
        }

        public override void Down()
        {
        }
    }
}
