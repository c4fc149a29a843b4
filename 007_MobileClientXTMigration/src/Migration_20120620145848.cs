/*
 * Adds a 128-character UEBERWACHER string column to PROBENPLAN_POSITIONEN, and removes it again on
 * rollback.
 */
using FluentMigrator;

#region

#endregion

namespace MobileClientXT.Migration
{
    #region Migration

    [Migration( 20120620145848 )]
    public class Migration_20120620145848 : global::FluentMigrator.Migration
    {
        #region Members

        #endregion

        #region public overrides void Up()

        public override void Up()
        {
            Alter.Table( "PROBENPLAN_POSITIONEN" ).AddColumn( "UEBERWACHER" ).AsString( 128 );
        }

        #endregion

        #region public override void Down()

        public override void Down()
        {
            // Dropping the column on rollback discards any values written to it since Up ran.
            Delete.Column( "UEBERWACHER" ).FromTable( "PROBENPLAN_POSITIONEN" );
        }

        #endregion

    }

    #endregion
}
