/*
 * Adds a 30-character AKTENZEICHEN column to both LM_KONTROLLEN and FM_KONTROLLEN, and a
 * BEHEBUNGSTEXT text column to both LMK_KONTROLLPUNKTE and FMK_KONTROLLPUNKTE, so each pair of
 * tables stays in step. Down drops all four columns in the same order.
 */
using FluentMigrator;

#region

#endregion

namespace MobileClientXT.Migration
{
    #region Migration

    [Migration(20121017135329)]
    public class Migration_20121017135329 : global::FluentMigrator.Migration
    {
        #region Members

        #endregion

        #region public overrides void Up()

        public override void Up()
        {
            Alter.Table( "LM_KONTROLLEN" ).AddColumn( "AKTENZEICHEN" ).AsString( 30 );
            Alter.Table( "FM_KONTROLLEN" ).AddColumn( "AKTENZEICHEN" ).AsString( 30 );
            // BEHEBUNGSTEXT is given as raw blob DDL through AsCustom. The library does not
            // translate it for each database, so it only works where that type syntax is
            // understood.
            Alter.Table( "LMK_KONTROLLPUNKTE" ).AddColumn( "BEHEBUNGSTEXT" ).AsCustom( "BLOB SUB_TYPE TEXT SEGMENT SIZE 32" );
            Alter.Table( "FMK_KONTROLLPUNKTE" ).AddColumn( "BEHEBUNGSTEXT" ).AsCustom( "BLOB SUB_TYPE TEXT SEGMENT SIZE 32" );
        }

        #endregion

        #region public override void Down()

        public override void Down()
        {
            Delete.Column( "AKTENZEICHEN" ).FromTable( "LM_KONTROLLEN" );
            Delete.Column( "AKTENZEICHEN" ).FromTable( "FM_KONTROLLEN" );
            Delete.Column( "BEHEBUNGSTEXT" ).FromTable( "LMK_KONTROLLPUNKTE" );
            Delete.Column( "BEHEBUNGSTEXT" ).FromTable( "FMK_KONTROLLPUNKTE" );
        }

        #endregion
    }

    #endregion
}
