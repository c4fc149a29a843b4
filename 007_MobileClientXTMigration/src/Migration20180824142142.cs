/*
 * Sets ETIKETTENTEXT in PROBENPLAN_ETIKETTEN to a string column of at most 100 characters.
 */
using FluentMigrator;

namespace MobileClientXT.Migration
{
    [Migration(20180824142142)]
    public class Migration20180824142142 : global::FluentMigrator.Migration
    {
		public override void Up()
		{
            Alter.Table("PROBENPLAN_ETIKETTEN").AlterColumn("ETIKETTENTEXT").AsString(100);
        }

		public override void Down()
		{
		}
	}
}
