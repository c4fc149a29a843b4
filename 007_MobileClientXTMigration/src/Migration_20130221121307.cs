/*
 * Adds a 16-bit integer IS_FORMELL column to CAT_MASSNAHMEN with no default, unlike the flag
 * columns elsewhere in this set that use WithDefaultValue(0). Down drops it.
 */
using FluentMigrator;

#region

#endregion

namespace MobileClientXT.Migration
{
    #region Migration

    [Migration( 20130221121307 )]
    public class Migration_20130221121307 : global::FluentMigrator.Migration
    {
        #region Members

        #endregion

        #region public overrides void Up()

        public override void Up()
        {
            Alter.Table("CAT_MASSNAHMEN").AddColumn("IS_FORMELL").AsInt16();
        }

        #endregion

        #region public override void Down()

        public override void Down()
        {
            Delete.Column("IS_FORMELL").FromTable("CAT_MASSNAHMEN");
        }

        #endregion
    }

    #endregion
}
