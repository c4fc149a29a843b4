using FluentMigrator;

namespace MobileClientXT.Migration {

  [Migration(20170331103515)]
  public class Migration20170331103515 : FluentMigrator.Migration {

    /// <summary>
    /// Executes the routines applied if the migration are going to be migrated
    /// </summary>
    public override void Up() {
      // Travel time is stored as whole minutes, for example 90 for an hour and a half; existing
      // rows get null.
      this.Alter.Table("LM_KONTROLLEN")
        .AddColumn("ZEITAUFWAND_WEG_MINUTEN").AsInt32();

      this.Alter.Table("FM_KONTROLLEN")
        .AddColumn("ZEITAUFWAND_WEG_MINUTEN").AsInt32();

      this.Alter.Table("TAM_KONTROLLEN")
        .AddColumn("ZEITAUFWAND_WEG_MINUTEN").AsInt32();

      this.Alter.Table("DM_KONTROLLEN")
        .AddColumn("ZEITAUFWAND_WEG_MINUTEN").AsInt32();
    }

    public override void Down() {
    }
  }
}
