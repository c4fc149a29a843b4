/*
 * Adds a nullable 32-character EXTERNAL_ID column to five sampling tables, four inspection tables
 * and RISIKO_BEWERTUNGEN, then drops TAETIGKEITEN_ATTACHMENTS. Existing rows get null in the new
 * column.
 */
using FluentMigrator;

namespace MobileClientXT.Migration
{
    /// <summary>
    /// Add EXTERNALID to Inspections and deletion of mapping table TAETIGKEITEN_ATTACHMENTS.
    /// </summary>
    [FluentMigrator.Migration(20160520103859)]
    public class Migration20160520103859 : FluentMigrator.Migration
    {
        /// <summary>
        /// Performs the migration.
        /// </summary>
        public override void Up()
        {
            // The five sampling tables are the same set that received C_LABOR_ID.
            Alter.Table("LM_PROBENAHMEN").AddColumn("EXTERNAL_ID").AsString(32);
            Alter.Table("FM_PROBENAHMEN").AddColumn("EXTERNAL_ID").AsString(32);
            Alter.Table("DM_PROBENAHMEN").AddColumn("EXTERNAL_ID").AsString(32);
            Alter.Table("HYG_PROBENAHMEN").AddColumn("EXTERNAL_ID").AsString(32);
            Alter.Table("NRKP_PROBENAHMEN").AddColumn("EXTERNAL_ID").AsString(32);
            // The inspection tables follow, then the risk assessment table.
            Alter.Table("LM_KONTROLLEN").AddColumn("EXTERNAL_ID").AsString(32);
            Alter.Table("FM_KONTROLLEN").AddColumn("EXTERNAL_ID").AsString(32);
            Alter.Table("TAM_KONTROLLEN").AddColumn("EXTERNAL_ID").AsString(32);
            Alter.Table("DM_KONTROLLEN").AddColumn("EXTERNAL_ID").AsString(32);
            Alter.Table("RISIKO_BEWERTUNGEN").AddColumn("EXTERNAL_ID").AsString(32);
            // Dropping the table also removes every row in it; nothing in Up copies those rows
            // anywhere else.
            Delete.Table("TAETIGKEITEN_ATTACHMENTS");
        }

        public override void Down()
        {
        }
    }
}
