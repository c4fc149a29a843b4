/*
 * Adds IS_NACHKONTROLLE_OHNE_TERMIN to LM_KONTROLLEN as a 16-bit integer, and drops it on
 * rollback.
 */
using FluentMigrator;

#region

#endregion

namespace MobileClientXT.Migration
{
    #region Migration
 
    [Migration( 20120720134624 )]
    public class Migration_20120720134624 : global::FluentMigrator.Migration
    {
        #region Members

        #endregion

        #region public overrides void Up()

        public override void Up()
        {
            // New rows that do not set this column get 0.
            Alter.Table("LM_KONTROLLEN").AddColumn("IS_NACHKONTROLLE_OHNE_TERMIN").AsInt16().WithDefaultValue(0);
        }

        #endregion

        #region public override void Down()

        public override void Down()
        {
            Delete.Column("IS_NACHKONTROLLE_OHNE_TERMIN").FromTable("LM_KONTROLLEN");
        }

        #endregion
    }

    #endregion
}
