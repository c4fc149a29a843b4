/*
 * Creates the CAT_HERSTELLER catalog table and indexes it by CODE and EXTERNALID, and drops it on
 * rollback. It has the same base columns as CAT_DATENLOGGER, plus the HERSTELLER_NUMMER, STRASSE,
 * HAUSNUMMER, ORTSTEIL, ORT, PLZ and LAND string columns.
 */
using System;
using FluentMigrator;

#region

#endregion

namespace MobileClientXT.Migration
{
    #region Migration

    [Migration( 20120706134053 )]
    public class Migration_20120706134053 : global::FluentMigrator.Migration
    {
        #region Members

        #endregion

        #region public overrides void Up()

        public override void Up()
        {
            #region  CAT_HERSTELLER

            // Only ID, CODE and EXTERNALID are declared NotNullable. POS defaults to -1 and
            // DELETED to 0 when an insert leaves them out.
            Create.Table("CAT_HERSTELLER")
                .WithColumn("ID").AsString( 32 ).NotNullable().PrimaryKey()
                .WithColumn("NAME").AsString( 255 )
                .WithColumn("SHORTNAME").AsString( 128 )
                .WithColumn("CODE").AsString( 128 ).NotNullable()
                .WithColumn( "EXTERNALID").AsInt64().NotNullable()
                .WithColumn("POS").AsInt32().WithDefaultValue(-1)
                                .WithColumn("HERSTELLER_NUMMER").AsString(64)
                .WithColumn("STRASSE").AsString(64)
                .WithColumn("HAUSNUMMER").AsString(32)
                .WithColumn("ORTSTEIL").AsString(64)
                .WithColumn("ORT").AsString(96)
                .WithColumn("PLZ").AsString(32)
                .WithColumn("LAND").AsString(64)
                               .WithColumn("DELETED").AsInt16().WithDefaultValue(0)
                .WithColumn("CREATED_ON").AsDateTime()
                .WithColumn("UPDATED_ON").AsDateTime();

            // This index has no name given, so its name comes from the library's naming
            // convention. The EXTERNALID index below is named explicitly.
            Create.Index().OnTable( "CAT_HERSTELLER" ).OnColumn( "CODE" );
            Create.Index( "IX_CAT_HERSTELLER_EXID" ).OnTable( "CAT_HERSTELLER" ).OnColumn( "EXTERNALID" );

            #endregion            
        }

        #endregion

        #region public override void Down()

        public override void Down()
        {
            // Deleting the table also removes its indexes, so Down needs no separate index
            // deletes.
            Delete.Table( "CAT_HERSTELLER" );
        }

        #endregion
    }

    #endregion
}
