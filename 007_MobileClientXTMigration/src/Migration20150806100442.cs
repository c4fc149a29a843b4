/*
 * Removes REMOTEDOMAIN and REMOTEUSERNAME from ACCOUNTS. The values stored in these columns are
 * deleted along with the columns.
 */
using FluentMigrator;

namespace MobileClientXT.Migration
{
    [Migration(20150806100442)]
    public class Migration20150806100442 : FluentMigrator.Migration
    {
        public override void Up()
        {
            Delete.Column("REMOTEDOMAIN").FromTable("ACCOUNTS");
            Delete.Column("REMOTEUSERNAME").FromTable("ACCOUNTS");
        }

        public override void Down()
        {
        }
    }
}
