/*
 * Adds a DESCRIPTION column of Firebird text-blob type to both KPA node tables, CAT_KPA_ROOT_NODES
 * and CAT_KPA_TREE_NODES; AsCustom passes the type text through unchanged.
 */
using FluentMigrator;

namespace MobileClientXT.Migration
{
    [Migration(20180315113552)]
    public class Migration20180315113552 : global::FluentMigrator.Migration
    {
		public override void Up()
		{
            Alter.Table("CAT_KPA_ROOT_NODES").AddColumn("DESCRIPTION").AsCustom("BLOB SUB_TYPE TEXT SEGMENT SIZE 20");
            Alter.Table("CAT_KPA_TREE_NODES").AddColumn("DESCRIPTION").AsCustom("BLOB SUB_TYPE TEXT SEGMENT SIZE 20");
        }

		public override void Down()
		{
		}
	}
}
