using FluentMigrator;

namespace MobileClientXT.Migration {
  [Migration(20170203094611)]
  public class Migration20170203094611 : FluentMigrator.Migration {

    /// <summary>
    /// Executes the routines applied if the migration are going to be migrated
    /// </summary>
    public override void Up() {
      // Sets the stored date for these three config idents back to 1900-01-01; rows with other
      // idents are left as they are.
      this.Execute.Sql("UPDATE CENTRAL_CONFIG_ITEMS SET VALUE_DATETIME = '1900-01-01' WHERE IDENT='d0102_AMT_1'");
      this.Execute.Sql("UPDATE CENTRAL_CONFIG_ITEMS SET VALUE_DATETIME = '1900-01-01' WHERE IDENT='d0102_AMT_1_FM'");
      this.Execute.Sql("UPDATE CENTRAL_CONFIG_ITEMS SET VALUE_DATETIME = '1900-01-01' WHERE IDENT='d0102_AMT_1_TAM'");
    }

    public override void Down() {
    }
  }
}
