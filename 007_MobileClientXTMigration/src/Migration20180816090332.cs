/*
 * Adds a nullable 16-bit IS_EIGENER column to four PROBENPLAN_POSITIONEN tables, and existing rows
 * get NULL there because no default is set.
 */
using FluentMigrator;

namespace MobileClientXT.Migration
{
    [Migration(20180816090332)]
    public class Migration20180816090332 : FluentMigrator.Migration
    {
        public override void Up()
        {
            // Hinzufügen der Spalte IS_EIGENER
             Alter.Table(@"LM_PROBENPLAN_POSITIONEN")
                .AddColumn("IS_EIGENER").AsInt16();

             Alter.Table(@"FM_PROBENPLAN_POSITIONEN")
                .AddColumn("IS_EIGENER").AsInt16();

             Alter.Table(@"NRKP_PROBENPLAN_POSITIONEN")
                .AddColumn("IS_EIGENER").AsInt16();

             Alter.Table(@"HYG_PROBENPLAN_POSITIONEN")
                .AddColumn("IS_EIGENER").AsInt16();
        }

        /// <summary>
        /// Down removes nothing, so the four columns stay after a rollback.
        /// </summary>
        public override void Down()
        {
        }
    }
}
