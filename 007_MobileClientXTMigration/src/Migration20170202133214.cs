/*
 * Adds an IS_HERSTELLER_INFORMIERT flag with default 0 to four PROBENAHMEN tables, then sets it to
 * 0 for all rows already in them. Down is empty, so the columns stay after a rollback.
 */
using FluentMigrator;

namespace MobileClientXT.Migration {
  [Migration(20170202133214)]
  public class Migration20170202133214 : FluentMigrator.Migration {

    /// <summary>
    /// Executes the routines applied if the migration are going to be migrated
    /// </summary>
    public override void Up() {
      Alter.Table("LM_PROBENAHMEN")
        .AddColumn("IS_HERSTELLER_INFORMIERT").AsBoolean().WithDefaultValue(0);

      Alter.Table("FM_PROBENAHMEN")
        .AddColumn("IS_HERSTELLER_INFORMIERT").AsBoolean().WithDefaultValue(0);

      Alter.Table("HYG_PROBENAHMEN")
        .AddColumn("IS_HERSTELLER_INFORMIERT").AsBoolean().WithDefaultValue(0);

      Alter.Table("NRKP_PROBENAHMEN")
        .AddColumn("IS_HERSTELLER_INFORMIERT").AsBoolean().WithDefaultValue(0);

      // These updates must follow all four column additions; they write 0 into every existing row
      // instead of relying on how the database fills a new column for old rows.
      Execute.Sql("UPDATE LM_PROBENAHMEN SET IS_HERSTELLER_INFORMIERT = 0");

      Execute.Sql("UPDATE FM_PROBENAHMEN SET IS_HERSTELLER_INFORMIERT = 0");

      Execute.Sql("UPDATE HYG_PROBENAHMEN SET IS_HERSTELLER_INFORMIERT = 0");

      Execute.Sql("UPDATE NRKP_PROBENAHMEN SET IS_HERSTELLER_INFORMIERT = 0");
    }

    public override void Down() {
    }
  }
}
