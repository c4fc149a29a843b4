/*
 * Creates the CAT_TEXTELEMENTS catalog table, which has the usual catalog columns plus a CONTENT
 * text column, along with named indexes on CODE and EXTERNALID. Rollback drops the table.
 */
using System;
using FluentMigrator;

#region

#endregion

namespace MobileClientXT.Migration
{
    #region Migration

    [Migration( 20120926145605 )]
    public class Migration_20120926145605 : global::FluentMigrator.Migration
    {
        #region Members

        #endregion

        #region public overrides void Up()

        public override void Up()
        {
            #region  CAT_TEXTELEMENTS

            Create.Table( "CAT_TEXTELEMENTS" )
              .WithColumn( "ID" ).AsString( 32 ).NotNullable().PrimaryKey()
              .WithColumn( "NAME" ).AsString( 255 )
              .WithColumn( "SHORTNAME" ).AsString( 128 )
              .WithColumn( "CODE" ).AsString( 128 ).NotNullable()
              .WithColumn( "EXTERNALID" ).AsInt64().NotNullable()
              .WithColumn( "CONTENT" ).AsCustom( "VARCHAR(8000)" )
              .WithColumn( "DELETED" ).AsInt16().WithDefaultValue( 0 )
              .WithColumn( "CREATED_ON" ).AsDateTime()
              .WithColumn( "UPDATED_ON" ).AsDateTime()
              .WithColumn("POS").AsInt32().WithDefaultValue(-1);


            // Index names must be unique in the database, so no other index can reuse these two
            // names.
            Create.Index( "IX_CAT_TEXTELEMENTS_CODE" ).OnTable( "CAT_TEXTELEMENTS" ).OnColumn( "CODE" );
            Create.Index( "IX_CAT_ELEMENTS_EXTID" ).OnTable( "CAT_TEXTELEMENTS" ).OnColumn( "EXTERNALID" );

            #endregion     
        }

        #endregion

        #region public override void Down()

        public override void Down()
        {
            Delete.Table( "CAT_TEXTELEMENTS" );
        }

        #endregion
    }

    #endregion
}
