using FluentMigrator;
using MobileClientXT.Foundation;

namespace MobileClientXT.Migration
{
    /// <summary>
    /// This runs after 20110815120830 and assumes the column and index it created are present.
    /// </summary>
    [FluentMigrator.Migration(20110816173040)]
    public class Migration_20110816173040 : FluentMigrator.Migration
    {
        public override void Up()
        {
            /* -----------------------------------
             * 1. Neue Tabellen
             * -----------------------------------
             */

            // M:N
            //
            this.Create.Table("PPLAN_POS_LM_PROBENAHMEN").
                WithColumn("PROBENPLAN_POSITIONEN_ID").AsString(32).
                WithColumn("LM_PROBENAHMEN_ID").AsString(32);

            // Plan-item links stored in the single-link column are copied into
            // PPLAN_POS_LM_PROBENAHMEN before the column is removed.
            this.Execute.Sql("INSERT INTO PPLAN_POS_LM_PROBENAHMEN (PROBENPLAN_POSITIONEN_ID, LM_PROBENAHMEN_ID) SELECT PROBENPLAN_POSITIONEN_ID, ID FROM LM_PROBENAHMEN WHERE PROBENPLAN_POSITIONEN_ID IS NOT NULL");

            // 1:N wird nicht mehr benötigt
            //
            this.Delete.Index("IX_LM_PROBENAHMEN_PPOS_ID").OnTable("LM_PROBENAHMEN");
            this.Delete.Column("PROBENPLAN_POSITIONEN_ID").FromTable("LM_PROBENAHMEN");

            // One index per side, as on the other plan-item link tables, so a sample can have
            // several plan items and a plan item several samples.
            this.Create.Index("IX_PPLANPOS_LMPROB_1").OnTable("PPLAN_POS_LM_PROBENAHMEN").OnColumn("PROBENPLAN_POSITIONEN_ID");
            this.Create.Index("IX_PPLANPOS_LMPROB_2").OnTable("PPLAN_POS_LM_PROBENAHMEN").OnColumn("LM_PROBENAHMEN_ID");

            // Table: LM_PROBENAHMEN
            //
            this.Alter.Table("LM_PROBENAHMEN").AddColumn("GZP_ENTSIEGEL_DATUM").AsDateTime();
        }

        public override void Down()
        {
            // The column is removed, the single-link column and its index deleted in Up are
            // recreated, and the link table is dropped.
            this.Delete.Column("GZP_ENTSIEGEL_DATUM").FromTable("LM_PROBENAHMEN");
            this.Alter.Table("LM_PROBENAHMEN").AddColumn("PROBENPLAN_POSITIONEN_ID").AsString(32).Nullable();
            this.Create.Index("IX_LM_PROBENAHMEN_PPOS_ID").OnTable("LM_PROBENAHMEN").OnColumn("PROBENPLAN_POSITIONEN_ID");
            this.Delete.Table("PPLAN_POS_LM_PROBENAHMEN");
        }

    }

}
