using System.Linq;
using FluentMigrator;

namespace MobileClientXT.Migration
{
    /// <summary>
    /// This releases contains changes to support customized checklist per control object
    /// Small changes in schema for CHECKLIST_RESULTS are due to some backend changes we cannot see from the client side.
    /// This is how the CHECKLIST_RESULTS table will look:
    /// |ID          | CHECKLIST_DEFINITION_ID | KONTROLLE_ID | CREATED_ON | UPDATED_ON |
    /// |------------|-------------------------|--------------|------------|------------|
    /// |IrgendeineID| Checklist.ID            |Kontrolle.ID  |            |            |
    /// |GUID        | Checklist.ID            |Kontrolle.ID  | 1970-01-01 |Modified    |
    /// 
    /// Since our hash uses the the CREATED_ON | UPDATED_ON we don't want to have changes from the backend (since we will actually sync them...)
    /// We will use the UPDATED_ON to sync the results until we found a different solution. 
    ///</summary>
    [Migration(20140327100006)]
    public class Migration_20140327100006 : FluentMigrator.Migration
    {
        /// <summary>
        /// Creates the three result tables, then links them with foreign keys, then adds the delete
        /// procedure. The keys come only after all three tables exist, because each one references
        /// a table created earlier.
        /// </summary>
        public override void Up()
        {
            //create result table
            Create.Table("CHECKLIST_RESULTS")
                .WithColumn("ID").AsString(32).NotNullable().PrimaryKey()
                .WithColumn("KONTROLLE_ID").AsString(32).NotNullable()
                .WithColumn("CHECKLIST_DEFINITION_ID").AsString(32).NotNullable()
                .WithColumn("CREATED_ON").AsDateTime()
                .WithColumn("UPDATED_ON").AsDateTime();
            Create.Table("CHECKLIST_RESULT_ENTRIES")
                .WithColumn("ID").AsString(32).NotNullable().PrimaryKey()
                .WithColumn("CHECKLIST_ENTRY_DEFINITION_ID").AsString(32).NotNullable()
                .WithColumn("CREATED_ON").AsDateTime()
                .WithColumn("UPDATED_ON").AsDateTime()
                .WithColumn("CHECKLIST_RESULT_ID").AsString(32).NotNullable();
            // STRING_VALUE uses a Firebird text BLOB, which has no length limit.
            // SELECTED_ENTRY_VALUE is capped at 128 characters.
            Create.Table("CHECKLIST_RESULT_CELLS")
                .WithColumn("ID").AsString(32).NotNullable().PrimaryKey()
                .WithColumn("COLUMN_INDEX").AsInt32()
                .WithColumn("CREATED_ON").AsDateTime()
                .WithColumn("UPDATED_ON").AsDateTime()
                .WithColumn("SELECTED_ENTRY_VALUE").AsString(128)
                .WithColumn("SELECTED_ENTRY_ID").AsString(32)
                .WithColumn("IS_CHECKED").AsInt16()
                .WithColumn("DATE_VALUE").AsDateTime()
                .WithColumn("NUMERIC_VALUE").AsDouble()
                .WithColumn("STRING_VALUE").AsCustom("BLOB SUB_TYPE TEXT SEGMENT SIZE 256")
                .WithColumn("CHECKLIST_RESULT_ENTRY_ID").AsString(32).NotNullable()
                .WithColumn("CELL_TYPE").AsString(16);
            
            // With ON DELETE CASCADE, deleting a result row also removes its entries, and through
            // FK_CRCD_RE their cells too. Without it, deleting a parent that still has children
            // fails.
            Execute.Sql("ALTER TABLE CHECKLIST_RESULT_ENTRIES ADD CONSTRAINT FK_CRE_R FOREIGN KEY (CHECKLIST_RESULT_ID) REFERENCES CHECKLIST_RESULTS (ID) ON DELETE CASCADE");
            Execute.Sql("ALTER TABLE CHECKLIST_RESULT_CELLS ADD CONSTRAINT FK_CRCD_RE FOREIGN KEY (CHECKLIST_RESULT_ENTRY_ID) REFERENCES CHECKLIST_RESULT_ENTRIES(ID) ON DELETE CASCADE");
            // RECREATE replaces any existing procedure of this name, so this step does not fail
            // when DELETE_CHRESULTS is already present. The procedure takes one result ID of up to
            // 32 characters, matching the ID columns.
            Execute.Sql("RECREATE PROCEDURE DELETE_CHRESULTS ( CHRES_ID VARCHAR(32)) AS BEGIN DELETE FROM CHECKLIST_RESULT_ENTRIES WHERE CHECKLIST_RESULT_ENTRIES.CHECKLIST_RESULT_ID = :CHRES_ID; DELETE FROM CHECKLIST_RESULT_CELLS WHERE CHECKLIST_RESULT_CELLS.CHECKLIST_RESULT_ENTRY_ID IN (SELECT ID FROM CHECKLIST_RESULT_ENTRIES WHERE CHECKLIST_RESULT_ENTRIES.CHECKLIST_RESULT_ID = :CHRES_ID);DELETE FROM CHECKLIST_RESULTS WHERE ID = :CHRES_ID; END");
        }

        /// <summary>
        /// Teardown runs in reverse dependency order.
        /// </summary>
        public override void Down()
        {
            // The procedure references the result tables, so it is dropped before them.
            Execute.Sql("DROP PROCEDURE DELETE_CHRESULTS");
            // Child tables go first. Dropping a parent while a foreign key still points at it
            // fails.
            Delete.Table("CHECKLIST_RESULT_CELLS");
            Delete.Table("CHECKLIST_RESULT_ENTRIES");
            Delete.Table("CHECKLIST_RESULTS");

        }
    }
}
