/*
 * Drops five report columns (four REP_VERTEILWEG_* flags and REP_OHNE_UNTERSCHRIFT_GUELTIG) from
 * each of the four KONTROLLEN tables, twenty drops in all, then adds a text BLOB column
 * REPORT_INFO_PROPERTIES to each table. Values in the dropped columns are not copied into the new
 * column, and Down is empty, so they cannot be brought back by a rollback.
 */
using FluentMigrator;

namespace MobileClientXT.Migration {

  [Migration(20170404113940)]
  public class Migration20170404113940 : FluentMigrator.Migration {

    /// <summary>
    /// Executes the routines applied if the migration are going to be migrated
    /// </summary>
    public override void Up() {
      // A drop fails if the column is absent, so each of the four tables must still have all five
      // columns when this runs.
      Delete.Column("REP_VERTEILWEG_DRUCK").FromTable("LM_KONTROLLEN");
      Delete.Column("REP_VERTEILWEG_DRUCK").FromTable("FM_KONTROLLEN");
      Delete.Column("REP_VERTEILWEG_DRUCK").FromTable("TAM_KONTROLLEN");
      Delete.Column("REP_VERTEILWEG_DRUCK").FromTable("DM_KONTROLLEN");
      Delete.Column("REP_VERTEILWEG_POST").FromTable("LM_KONTROLLEN");
      Delete.Column("REP_VERTEILWEG_POST").FromTable("FM_KONTROLLEN");
      Delete.Column("REP_VERTEILWEG_POST").FromTable("TAM_KONTROLLEN");
      Delete.Column("REP_VERTEILWEG_POST").FromTable("DM_KONTROLLEN");
      Delete.Column("REP_VERTEILWEG_EMAIL").FromTable("LM_KONTROLLEN");
      Delete.Column("REP_VERTEILWEG_EMAIL").FromTable("FM_KONTROLLEN");
      Delete.Column("REP_VERTEILWEG_EMAIL").FromTable("TAM_KONTROLLEN");
      Delete.Column("REP_VERTEILWEG_EMAIL").FromTable("DM_KONTROLLEN");
      Delete.Column("REP_VERTEILWEG_FAX").FromTable("LM_KONTROLLEN");
      Delete.Column("REP_VERTEILWEG_FAX").FromTable("FM_KONTROLLEN");
      Delete.Column("REP_VERTEILWEG_FAX").FromTable("TAM_KONTROLLEN");
      Delete.Column("REP_VERTEILWEG_FAX").FromTable("DM_KONTROLLEN");
      Delete.Column("REP_OHNE_UNTERSCHRIFT_GUELTIG").FromTable("LM_KONTROLLEN");
      Delete.Column("REP_OHNE_UNTERSCHRIFT_GUELTIG").FromTable("FM_KONTROLLEN");
      Delete.Column("REP_OHNE_UNTERSCHRIFT_GUELTIG").FromTable("TAM_KONTROLLEN");
      Delete.Column("REP_OHNE_UNTERSCHRIFT_GUELTIG").FromTable("DM_KONTROLLEN");

      // AsCustom passes this Firebird type text to the database unchanged: a text BLOB with no
      // fixed length limit, so this statement is tied to Firebird.
      this.Alter.Table("LM_KONTROLLEN")
        .AddColumn("REPORT_INFO_PROPERTIES").AsCustom("BLOB SUB_TYPE TEXT SEGMENT SIZE 20");

      this.Alter.Table("FM_KONTROLLEN")
        .AddColumn("REPORT_INFO_PROPERTIES").AsCustom("BLOB SUB_TYPE TEXT SEGMENT SIZE 20");

      this.Alter.Table("TAM_KONTROLLEN")
        .AddColumn("REPORT_INFO_PROPERTIES").AsCustom("BLOB SUB_TYPE TEXT SEGMENT SIZE 20");

      this.Alter.Table("DM_KONTROLLEN")
        .AddColumn("REPORT_INFO_PROPERTIES").AsCustom("BLOB SUB_TYPE TEXT SEGMENT SIZE 20");
    }

    public override void Down() {
    }
  }
}
