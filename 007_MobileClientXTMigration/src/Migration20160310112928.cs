/*
 * Converts the UEBERWACHER column of LM_PROBENPLAN_POSITIONEN and FM_PROBENPLAN_POSITIONEN to a
 * text blob by copy and swap, not by changing its type in place. For each table, Up adds a
 * temporary blob column, copies the values into it, drops the old column and renames the temporary
 * one to the old name.
 */
using FluentMigrator;

namespace MobileClientXT.Migration
{
    /// <summary>
    /// Tauscht die Datenbank Spalte LM_PROBENPLAN_POSITIONEN.UEBERWACHER/FM_PROBENPLAN_POSITIONEN.UEBERWACHER auf Blob 
    /// </summary>
    [FluentMigrator.Migration(20160310112928)]
    public class Migration20160310112928 : FluentMigrator.Migration
    {
        /// <summary>
        /// Spielt die Migration aus.
        /// </summary>
        public override void Up()
        {
            
            this.Alter.Table("LM_PROBENPLAN_POSITIONEN")
                .AddColumn("UEBERWACHER_TMP").AsCustom("BLOB SUB_TYPE TEXT SEGMENT SIZE 20");
            // The copy has to run before the delete on the next line, or the existing values are
            // dropped along with the old column.
            this.Execute.Sql("UPDATE LM_PROBENPLAN_POSITIONEN SET UEBERWACHER_TMP = UEBERWACHER");
            this.Delete.Column("UEBERWACHER").FromTable("LM_PROBENPLAN_POSITIONEN");
            // After the rename, queries on UEBERWACHER find the same column name, now with the
            // blob type.
            this.Rename.Column("UEBERWACHER_TMP").OnTable("LM_PROBENPLAN_POSITIONEN").To("UEBERWACHER");

            // The same four steps, in the same order, for the FM table.
            this.Alter.Table("FM_PROBENPLAN_POSITIONEN")
                .AddColumn("UEBERWACHER_TMP").AsCustom("BLOB SUB_TYPE TEXT SEGMENT SIZE 20");
            this.Execute.Sql("UPDATE FM_PROBENPLAN_POSITIONEN SET UEBERWACHER_TMP = UEBERWACHER");
            this.Delete.Column("UEBERWACHER").FromTable("FM_PROBENPLAN_POSITIONEN");
            this.Rename.Column("UEBERWACHER_TMP").OnTable("FM_PROBENPLAN_POSITIONEN").To("UEBERWACHER");

        }

        public override void Down()
        {

        }
    }
}
