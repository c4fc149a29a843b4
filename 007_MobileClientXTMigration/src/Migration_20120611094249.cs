/*
 * Creates the CAT_DATENLOGGER catalog table with two lookup indexes when run forward, and drops
 * the table when rolled back. The number in the Migration attribute orders this class against the
 * other migrations. The library runs migrations in ascending number order and records which ones
 * have been applied, so the number must stay unique.
 */
using System;
using FluentMigrator;

#region

#endregion

namespace MobileClientXT.Migration
{
    #region Migration

    [Migration( 20120611094249 )]
    public class Migration_20120611094249 : global::FluentMigrator.Migration
    {
        #region Members

        #endregion

        #region public overrides void Up()

        public override void Up()
        {
            #region  CAT_DATENLOGGER

            // ID is a 32-character string key. A row inserted without POS gets -1, and a row
            // inserted without DELETED gets 0.
            Create.Table("CAT_DATENLOGGER")
                .WithColumn("ID").AsString( 32 ).NotNullable().PrimaryKey()
                .WithColumn("NAME").AsString( 255 )
                .WithColumn("SHORTNAME").AsString( 128 )
                .WithColumn("CODE").AsString( 128 ).NotNullable()
                .WithColumn( "EXTERNALID").AsInt64().NotNullable()
                .WithColumn("POS").AsInt32().WithDefaultValue(-1)
                .WithColumn("DELETED").AsInt16().WithDefaultValue(0)
                .WithColumn("CREATED_ON").AsDateTime()
                .WithColumn("UPDATED_ON").AsDateTime();

            Create.Index().OnTable( "CAT_DATENLOGGER" ).OnColumn( "CODE" );
            Create.Index( "IX_CAT_DATENLOGGER_EXID" ).OnTable( "CAT_DATENLOGGER" ).OnColumn( "EXTERNALID" );

            #endregion            
        }

        #endregion

        #region public override void Down()

        public override void Down()
        {
            Delete.Table( "CAT_DATENLOGGER" );
        }

        #endregion
    }

    #endregion
}
