using System.Linq;

using FluentMigrator;


namespace MobileClientXT.Migration
{
    /// <summary>
    /// The migration number doubles as a timestamp, and FluentMigrator applies migrations in
    /// ascending order of it, so it must stay unique and later than every migration this one
    /// depends on.
    /// </summary>
    [Migration(20150127101312)]
    public class Migration20150127101312 : FluentMigrator.Migration
    {
        /// <summary>
        /// The order matters: START_TIME is filled from DATUM before DATUM is dropped, and the link
        /// tables exist before their foreign keys are added.
        /// </summary>
        public override void Up()
        {
            // ADD NEW COLUMNS TO TABLE WEITERE_TAETIGKEITEN
            Alter.Table("WEITERE_TAETIGKEITEN")
                .AddColumn("EXTERNAL_ID").AsString(32)
                .AddColumn("BETRIEBSARTEN_ID").AsString(32)
                .AddColumn("CAT_WT_ARTEN_ID").AsString(32)
                .AddColumn("BP_ANWESENDER_ID").AsString(32)
                .AddColumn("BP_VERANTWORTLICHER_ID").AsString(32)
                .AddColumn("AKTENZEICHEN").AsString(64)
                .AddColumn("IS_GEBUEHREN_RELEVANT").AsInt16().WithDefaultValue(0)
                .AddColumn("IS_GEBUEHR_BEZAHLT").AsInt16().WithDefaultValue(0)
                .AddColumn("GEBUEHR").AsDouble()
                .AddColumn("BETRIEBS_PERSONAL").AsCustom("BLOB SUB_TYPE TEXT")
                .AddColumn("BEGLEIT_PERSONAL").AsCustom("BLOB SUB_TYPE TEXT")
                .AddColumn("START_TIME").AsDateTime().Nullable()
                .AddColumn("END_TIME").AsDateTime()
                .AddColumn("BAU_HERR").AsString(128)
                .AddColumn("BEMERKUNG_BAU_HERR").AsCustom("BLOB SUB_TYPE TEXT")
                .AddColumn("BAU_ORT").AsString(128)
                .AddColumn("BEMERKUNG_BAU_ORT").AsCustom("BLOB SUB_TYPE TEXT")
                .AddColumn("AKTENZEICHEN_BAU_AMT").AsString(64)
                .AddColumn("BEMERKUNG_AKTENZEICHEN_BAU_AMT").AsCustom("BLOB SUB_TYPE TEXT")
                .AddColumn("TRANSMISSION_DATE").AsDateTime();

            // Migrate from Start Date Column "DATUM" in to "START_TIME" Column
            Execute.Sql("UPDATE WEITERE_TAETIGKEITEN SET START_TIME=DATUM,CAT_WT_ARTEN_ID='0',IS_GEBUEHREN_RELEVANT=0,IS_GEBUEHR_BEZAHLT=0 ;");
            // START_TIME is required, but a NOT NULL column without a default cannot be added to a
            // table that already has rows, so it becomes NOT NULL only once the rows hold their date.
            Execute.Sql("ALTER TABLE WEITERE_TAETIGKEITEN ALTER START_TIME SET NOT NULL");
            // DELETE OLD DATUM COLUMN FROM TABLE FINALLY
            Delete.Column("DATUM").FromTable("WEITERE_TAETIGKEITEN");


            // CHANGE RELATION TABLES FOR FIXED PERSON TABLES
            Execute.Sql("RECREATE TABLE WT_CAT_BEHPERSONAL (WEITERE_TAETIGKEITEN_ID VARCHAR(32) NOT NULL, CAT_BEHOERDEN_PERSONAL_ID VARCHAR(32) NOT NULL, CONSTRAINT PK_WT_CAT_BEHPERSONAL PRIMARY KEY (WEITERE_TAETIGKEITEN_ID, CAT_BEHOERDEN_PERSONAL_ID)); ");
            // RECREATE drops any existing table of this name with its rows, so links stored before
            // this migration runs are not kept.
            Execute.Sql("RECREATE TABLE WT_BETRIEBSPERSONAL (WEITERE_TAETIGKEITEN_ID VARCHAR(32) NOT NULL, BETRIEBSPERSONAL_ID VARCHAR(32) NOT NULL, CONSTRAINT PK_WT_BETRIEBSPERSONAL PRIMARY KEY (WEITERE_TAETIGKEITEN_ID, BETRIEBSPERSONAL_ID)); ");
            Execute.Sql("RECREATE TABLE WT_CAT_MERKBLAETTER (WEITERE_TAETIGKEITEN_ID VARCHAR(32) NOT NULL, CAT_MERKBLAETTER_ID VARCHAR(32) NOT NULL, CONSTRAINT PK_WT_CAT_MERKBLAETTER PRIMARY KEY (WEITERE_TAETIGKEITEN_ID, CAT_MERKBLAETTER_ID)); ");

            // ADD CONSTRAINTS FOR Cascading DELETE IF WT IS DELETED
            Execute.Sql("ALTER TABLE WT_CAT_BEHPERSONAL ADD CONSTRAINT FK_WT_BEHP_S FOREIGN KEY (WEITERE_TAETIGKEITEN_ID) REFERENCES WEITERE_TAETIGKEITEN(ID) ON DELETE CASCADE; ");
            // ON DELETE CASCADE removes a link row when its WEITERE_TAETIGKEITEN row is deleted,
            // so deleting the parent needs no separate cleanup of the link tables.
            Execute.Sql("ALTER TABLE WT_CAT_MERKBLAETTER ADD CONSTRAINT FK_WT_MERKB_S FOREIGN KEY (WEITERE_TAETIGKEITEN_ID) REFERENCES WEITERE_TAETIGKEITEN(ID) ON DELETE CASCADE; ");
            // Only the WEITERE_TAETIGKEITEN side has a foreign key; the person and catalogue IDs
            // in these tables are not checked against any table.
            Execute.Sql("ALTER TABLE WT_BETRIEBSPERSONAL ADD CONSTRAINT FK_WT_BPL_S FOREIGN KEY (WEITERE_TAETIGKEITEN_ID) REFERENCES WEITERE_TAETIGKEITEN(ID) ON DELETE CASCADE; ");

            // ADD DELETE PROC
            Execute.Sql("RECREATE PROCEDURE DELETE_WT_BY_ID ( WT_ID VARCHAR(32) ) AS "
                    + "BEGIN "
                    + "DELETE FROM WEITERE_TAETIGKEITEN WHERE ID = :WT_ID; "
                    + "END");
        }

        /// <summary>
        /// Down is empty, so this migration cannot be rolled back through FluentMigrator.
        /// </summary>
        public override void Down()
        {
                
        }
    }
}
