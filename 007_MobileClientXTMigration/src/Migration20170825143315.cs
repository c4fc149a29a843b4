/*
 * Adds a PROBENZUORDNUNG column of up to 255 characters to FM_PROBENAHMEN.
 */
using FluentMigrator;

namespace MobileClientXT.Migration
{
    [Migration(20170825143315)]
    public class Migration20170825143315 : global::FluentMigrator.Migration
    {
        public override void Up()
        {
            Alter.Table("FM_PROBENAHMEN")
                .AddColumn("PROBENZUORDNUNG").AsString(255);
        }

        /// <summary>
        /// Down does nothing, so a rollback keeps the column.
        /// </summary>
        public override void Down()
        {
        }
    }
}
