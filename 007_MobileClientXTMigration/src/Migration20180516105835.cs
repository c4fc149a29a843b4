/*
 * Adds a PROZESSCODE string column of up to 128 characters to CAT_KONTROLLARTEN. It then sets
 * VALUE_DATETIME in CENTRAL_CONFIG_ITEMS to a fixed value for the single IDENT a010801_01_K_FM.
 */
namespace MobileClientXT.Migration
{
  using FluentMigrator;

  [Migration(20180516105835)]
    public class Migration20180516105835 : Migration
    {
        public override void Up()
        {
            Alter.Table("CAT_KONTROLLARTEN")
            .AddColumn("PROZESSCODE").AsString(128);

            Execute.Sql("UPDATE CENTRAL_CONFIG_ITEMS SET VALUE_DATETIME = '1900-01-01' WHERE IDENT='a010801_01_K_FM'");
        }

        public override void Down()
        {
        }
    }
}
