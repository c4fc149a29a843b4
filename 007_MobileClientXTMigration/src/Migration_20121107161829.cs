/*
 * Adds a 64-character OWIKENNZEICHEN string column to MASSNAHMEN. Down removes exactly that
 * column, which returns the schema to its earlier shape on rollback.
 */
using FluentMigrator;

#region

#endregion

namespace MobileClientXT.Migration
{
    #region Migration

    [Migration( 20121107161829 )]
    public class Migration_20121107161829 : global::FluentMigrator.Migration
    {
        #region Members

        #endregion

        #region public overrides void Up()

        public override void Up()
        {
            Alter.Table("MASSNAHMEN").AddColumn("OWIKENNZEICHEN").AsString(64);
        }

        #endregion

        #region public override void Down()

        public override void Down()
        {
            Delete.Column("OWIKENNZEICHEN").FromTable("MASSNAHMEN");
        }

        #endregion
    }

    #endregion
}
