/*
 * Adds the MERGE_WITH_ROOT flag to CAT_KPA_TREE_NODES and fills it with false, then resets
 * VALUE_DATETIME of three CENTRAL_CONFIG_ITEMS entries to one fixed early value.
 */
using FluentMigrator;

namespace MobileClientXT.Migration
{
    [Migration(20151120105739)]
    public class Migration20151120105739 : FluentMigrator.Migration
    {
        public override void Up()
        {
            Alter.Table("CAT_KPA_TREE_NODES").AddColumn("MERGE_WITH_ROOT").AsBoolean().WithDefaultValue(false);
            // Explicit fill, so rows that existed before the column was added also hold 0.
            Execute.Sql("UPDATE CAT_KPA_TREE_NODES SET MERGE_WITH_ROOT = 0");

            // Each UPDATE matches one exact IDENT, and if no row has that IDENT it changes nothing
            // and raises no error.
            Execute.Sql("UPDATE CENTRAL_CONFIG_ITEMS SET VALUE_DATETIME = '1900-01-01' WHERE IDENT='a010804_01_K'");
            Execute.Sql("UPDATE CENTRAL_CONFIG_ITEMS SET VALUE_DATETIME = '1900-01-01' WHERE IDENT='aAssistentAbteilung'");
            Execute.Sql("UPDATE CENTRAL_CONFIG_ITEMS SET VALUE_DATETIME = '1900-01-01' WHERE IDENT='aAssistentHierarchie'");
        }

        public override void Down()
        {
        }
    }
}
