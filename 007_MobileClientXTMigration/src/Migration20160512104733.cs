/*
 * Creates the ATTACHED_FILES table and fills it from ATTACHED_DOCUMENTS joined to
 * ATTACHED_DOCUMENT_INSTANCES, then resets two CENTRAL_CONFIG_ITEMS timestamps and deletes a fixed
 * set of cat_personalfunktion rows. The table and its indexes have to exist before the two INSERT
 * ... SELECT statements. Those statements copy only two combinations of document class and format,
 * and mark the rows with FILE_TYPE -1 and 0. Columns the inserts leave out stay null: EXTERNAL_ID,
 * STATE_TEXT and TRANSMISSION_DATE. STATE and TEMPORARY_STATE take their default of 0.
 */
using FluentMigrator;

namespace MobileClientXT.Migration
{
    /// <summary>
    /// TAM-272, FSK-111
    /// </summary>
    [FluentMigrator.Migration(20160512104733)]
    public class Migration20160512104733 : FluentMigrator.Migration
    {
        /// <summary>
        /// Spielt die Migration aus.
        /// </summary>
        public override void Up()
        {
            // Copied rows reuse AD.ID as their key, so the primary key requires each document to
            // produce at most one matching instance row across both inserts.
            Create.Table("ATTACHED_FILES")
            .WithColumn("ID").AsString(32).NotNullable().PrimaryKey()
            .WithColumn("CREATED_ON").AsDateTime()
            .WithColumn("UPDATED_ON").AsDateTime()
            .WithColumn("OWNER_ID").AsString(32)
            .WithColumn("CAT_DOKUMENTARTEN_ID").AsString(32)
            .WithColumn("FILE_NAME").AsString(255)
            .WithColumn("FILE_TYPE").AsInt16()
            .WithColumn("REMARK").AsString(2000)
            .WithColumn("CONTENT").AsCustom("BLOB SUB_TYPE  BINARY SEGMENT SIZE 1024")
            .WithColumn("THUMBNAIL").AsCustom("BLOB SUB_TYPE  BINARY SEGMENT SIZE 1024")
            .WithColumn("EXTERNAL_ID").AsString(32)
            .WithColumn("STATE").AsInt16().WithDefaultValue(0)
            .WithColumn("STATE_TEXT").AsString(128)
            .WithColumn("TRANSMISSION_DATE").AsDateTime()
            .WithColumn("TEMPORARY_STATE").AsInt16().WithDefaultValue(0);

            // Three single-column indexes, on OWNER_ID, FILE_TYPE and STATE.
            Create.Index("IX_ATTACHED_FILES_OID").OnTable("ATTACHED_FILES").OnColumn("OWNER_ID");
            Create.Index("IX_ATTACHED_FILES_FT").OnTable("ATTACHED_FILES").OnColumn("FILE_TYPE");
            Create.Index("IX_ATTACHED_FILES_STATE").OnTable("ATTACHED_FILES").OnColumn("STATE");

            // Setting the 'dokumente' timestamp to 1900-01-01 places it before any real date
            // stored later.
            this.Execute.Sql(@"UPDATE CENTRAL_CONFIG_ITEMS SET VALUE_DATETIME = '1900-01-01' WHERE IDENT='dokumente'");

            // Copies documents with DOCUMENT_CLASS 12 whose instance has FORMAT 4 and writes
            // FILE_TYPE -1. AD.NAME becomes FILE_NAME, and CONTENT and THUMBNAIL come from the
            // instance row.
            this.Execute.Sql(@"INSERT INTO ATTACHED_FILES (
                            ID,
                            CREATED_ON,
                            UPDATED_ON,
                            OWNER_ID,
                            CAT_DOKUMENTARTEN_ID,
                            FILE_NAME,
                            FILE_TYPE,
                            CONTENT,
                            THUMBNAIL,
                            REMARK
                            )
                            SELECT
                              AD.ID, 
                              AD.CREATED_ON, 
                              AD.UPDATED_ON, 
                              AD.OWNER_ID, 
                              AD.CAT_DOKUMENTARTEN_ID, 
                              AD.NAME, 
                              '-1' AS FILE_TYPE,
                              ADI.CONTENT,
                              ADI.THUMBNAIL,
                              AD.REMARK
                            FROM ATTACHED_DOCUMENTS AD
                              JOIN ATTACHED_DOCUMENT_INSTANCES ADI ON
                                ADI.ATTACHED_DOCUMENTS_ID = AD.ID
                            WHERE
                              AD.DOCUMENT_CLASS = 12 AND ADI.FORMAT = 4; ");

            // The same copy for DOCUMENT_CLASS 7 with FORMAT 2, written with FILE_TYPE 0.
            this.Execute.Sql(@"INSERT INTO ATTACHED_FILES (
                            ID,
                            CREATED_ON,
                            UPDATED_ON,
                            OWNER_ID,
                            CAT_DOKUMENTARTEN_ID,
                            FILE_NAME,
                            FILE_TYPE,
                            CONTENT,
                            THUMBNAIL,
                            REMARK
                            )
                            SELECT
                              AD.ID, 
                              AD.CREATED_ON, 
                              AD.UPDATED_ON, 
                              AD.OWNER_ID, 
                              AD.CAT_DOKUMENTARTEN_ID, 
                              AD.NAME, 
                              '0' AS FILE_TYPE,
                              ADI.CONTENT,
                              ADI.THUMBNAIL,
                              AD.REMARK
                            FROM ATTACHED_DOCUMENTS AD
                              JOIN ATTACHED_DOCUMENT_INSTANCES ADI ON
                                ADI.ATTACHED_DOCUMENTS_ID = AD.ID
                            WHERE
                              AD.DOCUMENT_CLASS = 7 AND ADI.FORMAT = 2; ");

            // Resets the a0106_02 timestamp in the same way as 'dokumente' above.
            this.Execute.Sql(@"UPDATE CENTRAL_CONFIG_ITEMS SET VALUE_DATETIME = '1900-01-01' WHERE IDENT='a0106_02'");

            // A row is deleted only when both externalid and code match one of the listed pairs.
            // For example, externalid 16001 with code '31' is deleted, but externalid 16001 with
            // any other code stays.
            this.Execute.Sql(@"delete from cat_personalfunktion
                            where(externalid = 8     and code = '1')
                               or(externalid = 9     and code = '2')
                               or(externalid = 10    and code = '3')
                               or(externalid = 16001 and code = '31')
                               or(externalid = 17001 and code = '32')
                               or(externalid = 11    and code = '4')
                               or(externalid = 38001 and code = '5')
                               or(externalid = 39001 and code = '51')
                               or(externalid = 40001 and code = '52')");
        }
        public override void Down()
        {

        }
    }
}
