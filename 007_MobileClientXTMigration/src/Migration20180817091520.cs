/*
 * Adds a PROBENPLAN_BEZEICHNUNG string column of up to 255 characters to each of five PROBENAHMEN
 * tables: LM, FM, DM, HYG and NRKP.
 */
using FluentMigrator;

namespace MobileClientXT.Migration
{
    [Migration(20180817091520)]
    public class Migration20180817091520 : global::FluentMigrator.Migration
    {
		public override void Up()
		{
            Alter.Table("LM_PROBENAHMEN").AddColumn("PROBENPLAN_BEZEICHNUNG").AsString(255);
            Alter.Table("FM_PROBENAHMEN").AddColumn("PROBENPLAN_BEZEICHNUNG").AsString(255);
            // The 255 length equals the width given to BEZEICHNUNG on the PROBENPLAN_POSITIONEN
            // tables.
            Alter.Table("DM_PROBENAHMEN").AddColumn("PROBENPLAN_BEZEICHNUNG").AsString(255);
            Alter.Table("HYG_PROBENAHMEN").AddColumn("PROBENPLAN_BEZEICHNUNG").AsString(255);
            Alter.Table("NRKP_PROBENAHMEN").AddColumn("PROBENPLAN_BEZEICHNUNG").AsString(255);
        }

		public override void Down()
		{
		}
	}
}
