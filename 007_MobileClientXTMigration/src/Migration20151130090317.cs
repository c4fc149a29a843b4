/*
 * Creates the KONTROLLEN_PROBENAHMEN link table, which pairs a KONTROLLEN_ID with a PROBENAHMEN_ID
 * and has one index per column for lookups from either side.
 */
using FluentMigrator;

namespace MobileClientXT.Migration
{
    [Migration(20151130090317)]
    public class Migration20151130090317 : FluentMigrator.Migration
    {
        public override void Up()
        {
            // No primary key or unique constraint is declared, so the same pair can be stored more
            // than once.
            Create.Table("KONTROLLEN_PROBENAHMEN")
                .WithColumn("KONTROLLEN_ID").AsString(32).NotNullable()
                .WithColumn("PROBENAHMEN_ID").AsString(32).NotNullable();

            Create.Index("IX_KON_PROB_K_ID").OnTable("KONTROLLEN_PROBENAHMEN").OnColumn("KONTROLLEN_ID");
            Create.Index("IX_KON_PROB_P_ID").OnTable("KONTROLLEN_PROBENAHMEN").OnColumn("PROBENAHMEN_ID");
        }

        public override void Down()
        {
        }
    }
}
