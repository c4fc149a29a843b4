/*
 * Adds REMARK_ANHOERUNG, a string column of up to 4000 characters, to RISIKO_BEWERTUNGEN. Down
 * drops it along with any text stored in it, so Up and Down must name the same table and column.
 */
using FluentMigrator;

#region

#endregion

namespace MobileClientXT.Migration
{
    #region Migration

    [Migration(20120704115612)]
    public class Migration_20120704115612 : global::FluentMigrator.Migration
    {
        #region Members

        #endregion

        #region public overrides void Up()

        public override void Up()
        {
            Alter.Table("RISIKO_BEWERTUNGEN").AddColumn("REMARK_ANHOERUNG").AsString(4000);
        }

        #endregion

        #region public override void Down()

        public override void Down()
        {
            Delete.Column("REMARK_ANHOERUNG").FromTable("RISIKO_BEWERTUNGEN");
        }

        #endregion
    }

    #endregion
}
