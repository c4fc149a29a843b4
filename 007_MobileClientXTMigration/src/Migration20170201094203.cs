using FluentMigrator;

namespace MobileClientXT.Migration {
  [Migration(20170201094203)]
  public class Migration20170201094203 : FluentMigrator.Migration {

    /// <summary>
    /// Executes the routines applied if the migration are going to be migrated
    /// </summary>
    public override void Up() {
      // Added without a default, so existing catalogue rows hold null in HERVORHEBUNG.
      Alter.Table("CAT_KONTROLLPUNKTE")
        .AddColumn("HERVORHEBUNG").AsInt32();
    }

    public override void Down() {
    }
  }
}
