/*
 * Adds a NACHKONTROLLE_DATUM timestamp column to each of the four KONTROLLEN tables and a
 * 255-character GEWERBET_BEZEICHNUNG column to LM_KONTROLLEN only. No default is given, so
 * existing rows get no value in these columns.
 */
using FluentMigrator;

namespace MobileClientXT.Migration {

  [Migration(20170125101010)]
  public class Migration20170125101010 : FluentMigrator.Migration {

    /// <summary>
    /// Executes the routines applied if the migration are going to be migrated
    /// </summary>
    public override void Up() {
      this.Alter.Table("LM_KONTROLLEN")
        .AddColumn("GEWERBET_BEZEICHNUNG").AsString(255)
        .AddColumn("NACHKONTROLLE_DATUM").AsDateTime();

      this.Alter.Table("FM_KONTROLLEN")
        .AddColumn("NACHKONTROLLE_DATUM").AsDateTime();

      this.Alter.Table("TAM_KONTROLLEN")
        .AddColumn("NACHKONTROLLE_DATUM").AsDateTime();

      this.Alter.Table("DM_KONTROLLEN")
        .AddColumn("NACHKONTROLLE_DATUM").AsDateTime();
    }

    public override void Down() {
    }
  }
}
