/*
 * Adds BEHEBUNG_TXT to CAT_KONTROLLPUNKTE as a raw VARCHAR(4000) type, which AsCustom passes
 * through unchanged instead of the library mapping it. Down drops the column and the text stored
 * in it.
 */
using FluentMigrator;

#region

#endregion

namespace MobileClientXT.Migration
{
    #region Migration

    [Migration(20121115121635)]
    public class Migration_20121115121635 : global::FluentMigrator.Migration
    {
        #region Members

        #endregion

        #region public overrides void Up()

        public override void Up()
        {
            Alter.Table("CAT_KONTROLLPUNKTE").AddColumn("BEHEBUNG_TXT").AsCustom("VARCHAR(4000)");
        }

        #endregion

        #region public override void Down()

        public override void Down()
        {
            Delete.Column("BEHEBUNG_TXT").FromTable("CAT_KONTROLLPUNKTE");
        }

        #endregion
    }

    #endregion
}
