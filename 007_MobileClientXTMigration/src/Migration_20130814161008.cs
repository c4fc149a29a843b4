/*
 * Adds a Firebird expression index on UPPER(NR) of LM_PROBENAHMEN, so queries that compare the
 * upper-cased NR can use an index instead of scanning the table.
 */
using FluentMigrator;

namespace MobileClientXT.Migration
{
    [Migration(20130814161008)]
    public class Migration_20130814161008 : FluentMigrator.Migration
    {
        public override void Up()
        {
            Execute.Sql("CREATE INDEX IX_LM_PROBENAHMEN_UPPERNR ON LM_PROBENAHMEN computed BY (UPPER(NR))");
        }

        public override void Down()
        {
        }
    }
}
