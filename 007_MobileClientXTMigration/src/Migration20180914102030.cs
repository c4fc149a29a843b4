/*
 * Sets the TEXT column of REFERENZNUMMERN to a string of at most 100 characters.
 */
using FluentMigrator;

namespace MobileClientXT.Migration
{
	[Migration(20180914102030)]
	public class Migration20180914102030 : global::FluentMigrator.Migration
	{
        public override void Up()
        {
            Alter.Table("REFERENZNUMMERN").AlterColumn("TEXT").AsString(100);
        }

        public override void Down()
        {
        }
    }
}
