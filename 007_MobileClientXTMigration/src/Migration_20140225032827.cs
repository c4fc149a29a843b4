/*
 * Extends the checklist-definition schema. It adds a column id to column definitions, and
 * hierarchy, description, catalog and validation fields to entry definitions, with an index and a
 * foreign key. It also creates a cell-definition table tied to entries, then recreates a stored
 * procedure that clears a checklist definition's columns and cells.
 */
using System;
using FluentMigrator;

namespace MobileClientXT.Migration {
    /// <summary>
    /// FluentMigrator runs migrations in order of this number and records it once applied.
    /// </summary>
    [Migration(20140225032827)]
    public class Migration_20140225032827 : FluentMigrator.Migration {
        public override void Up()
        {
            Alter.Table("CHECKLIST_COLUMN_DEFINITIONS")
                .AddColumn("COLUMN_ID").AsString(32);

            // The chained AddColumn calls all alter the same table; BESCHREIBUNG uses a Firebird
            // text blob type, which has no portable FluentMigrator equivalent.
            Alter.Table("CHECKLIST_ENTRY_DEFINITIONS").AddColumn("PARENT_EXTERNAL_ID").AsInt64()  
                                                      .AddColumn("BESCHREIBUNG").AsCustom("BLOB SUB_TYPE TEXT SEGMENT SIZE 512")
                                                      .AddColumn("CAT_KONTROLLPUNKTE_ID").AsString(32)
                                                      .AddColumn("PARENT_ENTRY_ID").AsString(32)
                                                      .AddColumn("VALIDATION_RULE").AsInt32();
                
            // Supports looking up child entries by their parent's id.
            Create.Index("IX_CL_ENTRY_DEF_PARENT_ID").OnTable("CHECKLIST_ENTRY_DEFINITIONS").OnColumn("PARENT_ENTRY_ID");

            // Must follow the column addition above; NO ACTION blocks deleting a
            // CAT_KONTROLLPUNKTE row while any entry still references it.
            Execute.Sql(@"ALTER TABLE CHECKLIST_ENTRY_DEFINITIONS ADD CONSTRAINT FK_CLED_KONTROLLPUNKTTYP FOREIGN KEY (CAT_KONTROLLPUNKTE_ID)
                                REFERENCES CAT_KONTROLLPUNKTE(ID)
                                ON DELETE NO ACTION;");

            // Only ID, the timestamps, CELL_TYPE and the owning entry reference are required.
            Create.Table("CHECKLIST_CELL_DEFINITIONS")
                .WithColumn("ID").AsString(32).NotNullable().PrimaryKey()
                .WithColumn("CREATED_ON").AsDateTime().NotNullable()
                .WithColumn("UPDATED_ON").AsDateTime().NotNullable()
                .WithColumn("COLUMN_INDEX").AsInt32()
                .WithColumn("INPUT_MASK").AsString(64)
                .WithColumn("MANDATORY_ON_PARENT_SEL").AsBoolean()
                .WithColumn("CATALOG_NAME").AsString(64)
                .WithColumn("DEFAULT_CATALOG_VALUE").AsString(64)
                .WithColumn("ALLOW_PLAIN_TEXT_INPUT").AsBoolean()
                .WithColumn("DEFAULT_CHECK_VALUE").AsBoolean()
                .WithColumn("TRIGGERS_SUBENTRY_VALIDATION").AsInt32()
                .WithColumn("BEANSTANDUNG_IF_SELECTED").AsBoolean()
                .WithColumn("DEFAULT_DATE_VALUE").AsDateTime()
                .WithColumn("CAPTION").AsString(256)
                .WithColumn("MIN_VALUE").AsDouble()
                .WithColumn("MAX_VALUE").AsDouble()
                .WithColumn("DEFAULT_NUMERIC_VALUE").AsDouble()
                .WithColumn("DEFAULT_STRING_VALUE").AsString(64)
                .WithColumn("CELL_TYPE").AsString(16).NotNullable()
                .WithColumn("CHECKLIST_ENTRY_DEFINITIONS_ID").AsString(32).NotNullable();
            // Cascade means deleting an entry definition also deletes its cells.
            Execute.Sql("ALTER TABLE CHECKLIST_CELL_DEFINITIONS ADD CONSTRAINT FK_CECD_CDENTRY FOREIGN KEY (CHECKLIST_ENTRY_DEFINITIONS_ID) REFERENCES CHECKLIST_ENTRY_DEFINITIONS(ID) ON DELETE CASCADE;");

            // Must run after the cell table exists. It deletes columns and cells for one checklist
            // definition but keeps its entry rows, and RECREATE replaces any existing procedure.
            Execute.Sql("RECREATE PROCEDURE PREPARE_CHDEF_FOR_UPDATE ( CHDEF_ID VARCHAR(32)) AS BEGIN DELETE FROM CHECKLIST_COLUMN_DEFINITIONS WHERE CHECKLIST_COLUMN_DEFINITIONS.CHECKLIST_DEFINITIONS_ID = :CHDEF_ID; DELETE FROM CHECKLIST_CELL_DEFINITIONS WHERE CHECKLIST_CELL_DEFINITIONS.CHECKLIST_ENTRY_DEFINITIONS_ID IN (SELECT ID FROM CHECKLIST_ENTRY_DEFINITIONS WHERE CHECKLIST_ENTRY_DEFINITIONS.CHECKLIST_DEFINITIONS_ID = :CHDEF_ID); END");
        }

        public override void Down() {
        }
    }
}
