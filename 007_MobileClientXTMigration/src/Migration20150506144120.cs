/*
 * Adds an integer flag to checklist cell definitions and a Firebird text BLOB column,
 * INITIAL_SELECTION_CONDITION, to checklist definitions.
 */
using FluentMigrator;

namespace MobileClientXT.Migration
{
    [Migration(20150506144120)]
    public class Migration20150506144120 : FluentMigrator.Migration
    {
        public override void Up()
        {
            Alter.Table("CHECKLIST_CELL_DEFINITIONS")
                .AddColumn("CHILDS_DISABLED_IF_SELECTED").AsInt16().WithDefaultValue(0);
            
            // Sets the new flag to 0 on every row, including rows that existed before the column
            // was added, so that none is left NULL.
            Execute.Sql("UPDATE CHECKLIST_CELL_DEFINITIONS SET CHILDS_DISABLED_IF_SELECTED=0;");

            Alter.Table("CHECKLIST_DEFINITIONS")
                .AddColumn("INITIAL_SELECTION_CONDITION").AsCustom("BLOB SUB_TYPE TEXT SEGMENT SIZE 20");
        }

        public override void Down()
        {
        }
    }
}
