/*
 * Adds a 48-character AMT_FAX column to ACCOUNTS; Down removes the column and any values stored in
 * it.
 */
using FluentMigrator;

namespace MobileClientXT.Migration {
    [Migration(20110524161729)]
    public class Migration_11 : FluentMigrator.Migration {

        public override void Up() {
            Alter.Table("ACCOUNTS").AddColumn("AMT_FAX").AsString(48);
        }

        public override void Down() {
            Delete.Column("AMT_FAX").FromTable("ACCOUNTS");
        }
    }
}
