/*
 * Adds FUNDSTELLE (up to 255 characters) and GESETZ (up to 30 characters) to CAT_KONTROLLPUNKTE,
 * and Down drops both again.
 */
using FluentMigrator;

#region

#endregion

namespace MobileClientXT.Migration
{
    #region Migration

    [Migration( 20130606163944 )]
    public class Migration_20130606163944 : global::FluentMigrator.Migration
    {
        #region Members

        #endregion

        #region public overrides void Up()

        public override void Up()
        {
            // Each column is added by its own Alter statement on the same table. Down removes them
            // in the same order, which works because neither column depends on the other.
            Alter.Table( "CAT_KONTROLLPUNKTE" ).AddColumn( "FUNDSTELLE" ).AsString( 255 );
            Alter.Table( "CAT_KONTROLLPUNKTE" ).AddColumn( "GESETZ" ).AsString( 30 );
        }
        #endregion

        #region public override void Down()

        public override void Down()
        {
            Delete.Column( "FUNDSTELLE" ).FromTable( "CAT_KONTROLLPUNKTE" );
            Delete.Column( "GESETZ" ).FromTable( "CAT_KONTROLLPUNKTE" );
        }

        #endregion
    }

    #endregion
}
