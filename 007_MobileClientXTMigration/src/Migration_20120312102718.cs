/*
 * Adds a nullable STAND_AUSGANG text column to LM_PROBENAHMEN and a nullable Int16 flag
 * IS_EIGENER_UEB_BEZIRK to BETRIEBE. It then indexes that new flag and the existing IS_FAVORITE
 * column, and Down reverses each step.
 */
using System;
using System.Linq;
using MobileClientXT.Foundation;

namespace MobileClientXT.Migration
{
    [FluentMigrator.Migration(20120312102718)]
    public class Migration_20120312102718 : FluentMigrator.Migration
    {
        public override void Up()
        {
            // No default is given, so existing rows get null here and in the new BETRIEBE column.
            Alter.Table("LM_PROBENAHMEN").AddColumn("STAND_AUSGANG").AsString(128);
            Alter.Table("BETRIEBE").AddColumn("IS_EIGENER_UEB_BEZIRK").AsInt16();
            // This index can be created only after the column added on the line before exists.
            Create.Index("IX_BETRIEBE_IS_EIGENER_UEB").OnTable("BETRIEBE").OnColumn("IS_EIGENER_UEB_BEZIRK");
            // IS_FAVORITE is not added here, so it must already exist on BETRIEBE when this runs.
            Create.Index("IX_BETRIEBE_IS_FAVORITE").OnTable("BETRIEBE").OnColumn("IS_FAVORITE");
        }
       
        /// <summary>
        /// Down drops the two indexes created in Up before dropping the columns.
        /// </summary>
        public override void Down()
        {
            Delete.Index("IX_BETRIEBE_IS_EIGENER_UEB").OnTable("BETRIEBE").OnColumn("IS_EIGENER_UEB_BEZIRK");
            Delete.Index("IX_BETRIEBE_IS_FAVORITE").OnTable("BETRIEBE").OnColumn("IS_FAVORITE");
            Delete.Column("STAND_AUSGANG").FromTable("LM_PROBENAHMEN");
            Delete.Column("IS_EIGENER_UEB_BEZIRK").FromTable("BETRIEBE");
        }
    }
}
