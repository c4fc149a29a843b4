/*
 * Converts five text columns of LM_KONTROLLEN to Firebird text BLOBs and adds a new BLOB column
 * ANMERKUNG_BERICHT. Every conversion repeats the same four steps for its column: add a temporary
 * BLOB column, copy the values with an UPDATE, drop the original, and rename the temporary column
 * to the old name. Down only drops ANMERKUNG_BERICHT, so the converted columns keep their BLOB
 * type after a rollback.
 */
using FluentMigrator;

namespace MobileClientXT.Migration
{
    /// <summary>
    /// Migration: Datentyp für Protokollspalte auf BLOB geändert.
    /// </summary>
    [Migration(20140213104450)]
    public class Migration_20140213104450 : FluentMigrator.Migration
    {
        /// <summary>
        /// The copy has to come before the drop, or the values are gone. The rename only works
        /// after the drop, because the drop frees the original name.
        /// </summary>
        public override void Up()
        {
            // Temporäre Spaltennamen anlegen
            this.Alter.Table("LM_KONTROLLEN").AddColumn("BETRIEBS_PERSONAL_TMP").AsCustom("BLOB SUB_TYPE TEXT SEGMENT SIZE 20");
            // Daten kopieren
            this.Execute.Sql("UPDATE LM_KONTROLLEN SET BETRIEBS_PERSONAL_TMP = BETRIEBS_PERSONAL ");
            // Spalte löschen
            this.Delete.Column("BETRIEBS_PERSONAL").FromTable("LM_KONTROLLEN");
            // Temporäre Spalte umbenennen
            this.Rename.Column("BETRIEBS_PERSONAL_TMP").OnTable("LM_KONTROLLEN").To("BETRIEBS_PERSONAL");

            // Same add, copy, drop, rename sequence as above, here for BEGLEIT_PERSONAL.
            this.Alter.Table("LM_KONTROLLEN").AddColumn("BEGLEIT_PERSONAL_TMP").AsCustom("BLOB SUB_TYPE TEXT SEGMENT SIZE 20");
            this.Execute.Sql("UPDATE LM_KONTROLLEN SET BEGLEIT_PERSONAL_TMP = BEGLEIT_PERSONAL ");
            this.Delete.Column("BEGLEIT_PERSONAL").FromTable("LM_KONTROLLEN");
            this.Rename.Column("BEGLEIT_PERSONAL_TMP").OnTable("LM_KONTROLLEN").To("BEGLEIT_PERSONAL");

            // Same sequence for BEMERKUNG. The UPDATE has no WHERE clause, so it copies every row.
            this.Alter.Table("LM_KONTROLLEN").AddColumn("BEMERKUNG_TMP").AsCustom("BLOB SUB_TYPE TEXT SEGMENT SIZE 20");
            this.Execute.Sql("UPDATE LM_KONTROLLEN SET BEMERKUNG_TMP = BEMERKUNG ");
            this.Delete.Column("BEMERKUNG").FromTable("LM_KONTROLLEN");
            this.Rename.Column("BEMERKUNG_TMP").OnTable("LM_KONTROLLEN").To("BEMERKUNG");

            this.Alter.Table("LM_KONTROLLEN").AddColumn("BEMERKUNG_NACHKONTROLLE_TMP").AsCustom("BLOB SUB_TYPE TEXT SEGMENT SIZE 20");
            this.Execute.Sql("UPDATE LM_KONTROLLEN SET BEMERKUNG_NACHKONTROLLE_TMP = BEMERKUNG_NACHKONTROLLE ");
            this.Delete.Column("BEMERKUNG_NACHKONTROLLE").FromTable("LM_KONTROLLEN");
            this.Rename.Column("BEMERKUNG_NACHKONTROLLE_TMP").OnTable("LM_KONTROLLEN").To("BEMERKUNG_NACHKONTROLLE");

            this.Alter.Table("LM_KONTROLLEN").AddColumn("BEMERKUNG_WIEDERVORLAGE_TMP").AsCustom("BLOB SUB_TYPE TEXT SEGMENT SIZE 20");
            this.Execute.Sql("UPDATE LM_KONTROLLEN SET BEMERKUNG_WIEDERVORLAGE_TMP = BEMERKUNG_WIEDERVORLAGE ");
            this.Delete.Column("BEMERKUNG_WIEDERVORLAGE").FromTable("LM_KONTROLLEN");
            this.Rename.Column("BEMERKUNG_WIEDERVORLAGE_TMP").OnTable("LM_KONTROLLEN").To("BEMERKUNG_WIEDERVORLAGE");

            // Neues Feld
            this.Alter.Table("LM_KONTROLLEN").AddColumn("ANMERKUNG_BERICHT").AsCustom("BLOB SUB_TYPE TEXT SEGMENT SIZE 256");
        }

        /// <summary>
        /// Reverses only the added column and leaves the five BLOB conversions in place.
        /// </summary>
        public override void Down()
        {
            this.Delete.Column("ANMERKUNG_BERICHT").FromTable("LM_KONTROLLEN");
        }
    }
}
