/*
 * Adds the PERSONAL_EXTID, PERSONAL_NAME and PERSONAL_SHORTNAME string columns to ACCOUNTS, each
 * through its own Alter.Table expression. The three run in order, and none of these column names
 * may already exist in ACCOUNTS.
 */
namespace MobileClientXT.Migration
{
  using FluentMigrator;

  [Migration(20180515085015)]
    public class Migration20180515085015 : Migration
    {
        public override void Up()
        {
            Alter.Table("ACCOUNTS")
            .AddColumn("PERSONAL_EXTID").AsString(32);

            Alter.Table("ACCOUNTS")
            .AddColumn("PERSONAL_NAME").AsString(255);

            Alter.Table("ACCOUNTS")
            .AddColumn("PERSONAL_SHORTNAME").AsString(128);
        }

        public override void Down()
        {
        }
    }
}
