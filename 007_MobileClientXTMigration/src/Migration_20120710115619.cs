/*
 * Adds a 32-character BQ_ID string column to LM_PROBENAHMEN. Rolling back drops the column, losing
 * any values written to it in between.
 */
using FluentMigrator;

#region

#endregion

namespace MobileClientXT.Migration
{
    #region Migration

    [Migration( 20120710115619 )]
    public class Migration_20120710115619 : global::FluentMigrator.Migration
    {
        #region Members

        #endregion

        #region public overrides void Up()

        public override void Up()
        {
            Alter.Table("LM_PROBENAHMEN").AddColumn("BQ_ID").AsString(32);
        }
        #endregion

        #region public override void Down()

        public override void Down()
        {
            // Down must drop exactly the column that Up added, so that running Up again later does
            // not fail on a duplicate column.
            Delete.Column("BQ_ID").FromTable("LM_PROBENAHMEN");
        }

        #endregion
    }

    #endregion
}
