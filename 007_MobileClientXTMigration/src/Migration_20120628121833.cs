/*
 * Changes the four coordinate columns of BETRIEBE to double-typed columns with the same names, by
 * dropping each column and adding it again.
 */
using FluentMigrator;

#region

#endregion

namespace MobileClientXT.Migration
{
    #region Migration

    [Migration( 20120628121833 )]
    public class Migration_20120628121833 : global::FluentMigrator.Migration
    {
        #region Members

        #endregion

        #region public overrides void Up()

        public override void Up()
        {
            #region REMOVE COLUMNS

            // The columns are deleted before they are added back because adding a column whose
            // name already exists fails. Values held in these columns are not carried over.
            Delete.Column( "RECHTSWERT" ).FromTable( "BETRIEBE" );
            Delete.Column( "HOCHWERT" ).FromTable( "BETRIEBE" );
            Delete.Column( "X_WERT" ).FromTable( "BETRIEBE" );
            Delete.Column( "Y_WERT" ).FromTable( "BETRIEBE" );

            #endregion

            #region ADD COLUMNS

            Alter.Table( "BETRIEBE" ).AddColumn( "RECHTSWERT" ).AsDouble();
            Alter.Table( "BETRIEBE" ).AddColumn( "HOCHWERT" ).AsDouble();
            Alter.Table( "BETRIEBE" ).AddColumn( "X_WERT" ).AsDouble();
            Alter.Table( "BETRIEBE" ).AddColumn( "Y_WERT" ).AsDouble();
            
            #endregion
        }

        #endregion

        #region public override void Down()

        /// <summary>
        /// Down makes no change, so rolling back past this version leaves the double columns in
        /// place.
        /// </summary>
        public override void Down()
        {

        }

        #endregion
    }

    #endregion
}
