/*
 * Adds a date column GUELTIG_VON to BETRIEBS_KONTROLLBEREICHE and an indexed 32-character
 * CHECKLIST_DEFINITIONS_ID column to CAT_BETRIEBSARTEN; Down undoes both.
 */
using System;
using System.Linq;
using FluentMigrator;

namespace MobileClientXT.Migration
{
    [Migration(20140401104911)]
    public class Migration_20140401104911 : FluentMigrator.Migration
    {
        public override void Up()
        {
            Alter.Table("BETRIEBS_KONTROLLBEREICHE")
                 .AddColumn("GUELTIG_VON").AsDateTime();
            Alter.Table("CAT_BETRIEBSARTEN")
                 .AddColumn("CHECKLIST_DEFINITIONS_ID").AsString(32);
            Create.Index("IX_CAT_BETRIEBSARTEN_CHDEF_ID").OnTable("CAT_BETRIEBSARTEN").OnColumn("CHECKLIST_DEFINITIONS_ID");
        }

        public override void Down()
        {
            Delete.Column("GUELTIG_VON").FromTable("BETRIEBS_KONTROLLBEREICHE");
            // The index is dropped before its column is deleted, because the database can refuse
            // to drop a column that an index still uses.
            Delete.Index("IX_CAT_BETRIEBSARTEN_CHDEF_ID").OnTable("CAT_BETRIEBSARTEN").OnColumn("CHECKLIST_DEFINITIONS_ID");
            Delete.Column("CHECKLIST_DEFINITIONS_ID").FromTable("CAT_BETRIEBSARTEN");
        }
    }
}
