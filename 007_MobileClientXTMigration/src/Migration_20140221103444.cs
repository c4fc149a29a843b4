/*
 * Creates a parent table CHECKLIST_DEFINITIONS and two child tables for its columns and entries.
 * Each child row points to its parent through CHECKLIST_DEFINITIONS_ID. The foreign keys are added
 * in raw SQL once all three tables exist, and unique indexes on EXTERNAL_ID follow. Down is empty,
 * so a rollback leaves these tables in place.
 */
using FluentMigrator;

namespace MobileClientXT.Migration
{
    /// <summary>
    /// Migration: Checklistendefinition Tabellen hinzufügen.
    /// </summary>
    [Migration(20140221103444)]
    public class Migration_20140221103444 : FluentMigrator.Migration
    {
        public override void Up()
        {
            this.Create.Table("CHECKLIST_DEFINITIONS")
                .WithColumn("ID").AsString(32).NotNullable().PrimaryKey()
                .WithColumn("CREATED_ON").AsDateTime()
                .WithColumn("UPDATED_ON").AsDateTime()
                .WithColumn("NAME").AsString(128)
                .WithColumn("EXTERNAL_ID").AsInt64().NotNullable();

            this.Create.Table("CHECKLIST_COLUMN_DEFINITIONS")
              .WithColumn("ID").AsString(32).NotNullable().PrimaryKey()
              .WithColumn("CREATED_ON").AsDateTime()
              .WithColumn("UPDATED_ON").AsDateTime()
              .WithColumn("CAPTION").AsString(64)
              .WithColumn("POS").AsInt16()
              .WithColumn("CHECKLIST_DEFINITIONS_ID").AsString(32).NotNullable();

            // Here POS is Int32 and NOT NULL, unlike the nullable Int16 POS in
            // CHECKLIST_COLUMN_DEFINITIONS.
            this.Create.Table("CHECKLIST_ENTRY_DEFINITIONS")
              .WithColumn("ID").AsString(32).NotNullable().PrimaryKey()
              .WithColumn("CREATED_ON").AsDateTime()
              .WithColumn("UPDATED_ON").AsDateTime()
              .WithColumn("NAME").AsString(256)
              .WithColumn("EXTERNAL_ID").AsInt64().NotNullable()
              .WithColumn("POS").AsInt32().NotNullable()
              .WithColumn("CHECKLIST_DEFINITIONS_ID").AsString(32).NotNullable();

            // Deleting a CHECKLIST_DEFINITIONS row also deletes its entry definitions.
            // CHECKLIST_DEFINITIONS must already exist for REFERENCES to succeed.
            this.Execute.Sql(@"ALTER TABLE CHECKLIST_ENTRY_DEFINITIONS ADD CONSTRAINT FK_CEDEF_CHDEF FOREIGN KEY (CHECKLIST_DEFINITIONS_ID)
                            REFERENCES CHECKLIST_DEFINITIONS(ID)
                            ON DELETE CASCADE;");

            // Same cascading rule for column definitions, so removing a definition clears both
            // child tables.
            this.Execute.Sql(@"ALTER TABLE CHECKLIST_COLUMN_DEFINITIONS ADD CONSTRAINT FK_CCDEF_CHDEF FOREIGN KEY (CHECKLIST_DEFINITIONS_ID)
                            REFERENCES CHECKLIST_DEFINITIONS(ID)
                            ON DELETE CASCADE;");

            // A second definition with an EXTERNAL_ID that is already in use is rejected.
            // CHECKLIST_COLUMN_DEFINITIONS has no EXTERNAL_ID and no such index.
            this.Create.Index("IX_CHECKLIST_DEFINITIONS_EXT_ID").OnTable("CHECKLIST_DEFINITIONS").OnColumn("EXTERNAL_ID").Ascending().WithOptions().Unique();
            // Entry EXTERNAL_IDs must be unique across the whole table, not just within one
            // definition.
            this.Create.Index("IX_CE_DEFINITIONS_EXT_ID").OnTable("CHECKLIST_ENTRY_DEFINITIONS").OnColumn("EXTERNAL_ID").Ascending().WithOptions().Unique();
        }

        public override void Down()
        {
        }
    }
}
