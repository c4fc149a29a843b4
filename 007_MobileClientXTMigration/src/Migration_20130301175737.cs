/*
 * Adds three columns to LM_KONTROLLEN: the 16-bit integers IS_GEBUEHRENRELEVANT and
 * IS_GEBUEHR_BEZAHLT, and the double GEBUEHR. Down drops the same three columns.
 */
using FluentMigrator;

#region

#endregion

namespace MobileClientXT.Migration
{
    #region Migration

    [Migration( 20130301175737 )]
    public class Migration_20130301175737 : global::FluentMigrator.Migration
    {
        #region Members

        #endregion

        #region public overrides void Up()

        public override void Up()
        {
            // None of the three columns gets a default, unlike IS_NACHKONTROLLE_OHNE_TERMIN on the
            // same table, which defaults to 0.
            Alter.Table( "LM_KONTROLLEN" ).AddColumn( "IS_GEBUEHRENRELEVANT" ).AsInt16();
            Alter.Table( "LM_KONTROLLEN" ).AddColumn( "GEBUEHR" ).AsDouble();
            Alter.Table( "LM_KONTROLLEN" ).AddColumn( "IS_GEBUEHR_BEZAHLT" ).AsInt16();
        }
        #endregion

        #region public override void Down()

        public override void Down()
        {
            Delete.Column( "IS_GEBUEHRENRELEVANT" ).FromTable( "LM_KONTROLLEN" );
            Delete.Column( "GEBUEHR" ).FromTable( "LM_KONTROLLEN" );
            Delete.Column( "IS_GEBUEHR_BEZAHLT" ).FromTable( "LM_KONTROLLEN" );
        }

        #endregion
    }

    #endregion
}
