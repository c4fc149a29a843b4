/*
 * Adds a 64-character AMT_VERW_GERICHT string column to ACCOUNTS with no default. Down removes the
 * column and discards whatever values were stored there after Up ran, so rolling back and applying
 * Up again starts the column empty.
 */
using FluentMigrator;

#region

#endregion

namespace MobileClientXT.Migration
{
    #region Migration

    [Migration( 20120927092516 )]
    public class Migration_20120927092516 : global::FluentMigrator.Migration
    {
        #region Members

        #endregion

        #region public overrides void Up()

        public override void Up()
        {
            Alter.Table( "ACCOUNTS" ).AddColumn( "AMT_VERW_GERICHT" ).AsString( 64 );
        }

        #endregion

        #region public override void Down()

        public override void Down()
        {
            Delete.Column( "AMT_VERW_GERICHT" ).FromTable( "ACCOUNTS" );
        }

        #endregion
    }

    #endregion
}
