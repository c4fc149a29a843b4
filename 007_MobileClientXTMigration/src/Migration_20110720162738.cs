/*
 * Adds a 32-character EXTERNALID column to TERMINE and to BETRIEBSARTEN, each with a non-unique
 * index for lookups. Down removes every index before the column it covers.
 */
using System;
using FluentMigrator;

namespace MobileClientXT.Migration
{
    [Migration(20110720162738)]
    public class Migration_20110720162738 : FluentMigrator.Migration
    {
        public override void Up()
        {
            Alter.Table("TERMINE").AddColumn("EXTERNALID").AsString(32);
            Create.Index("IX_TERMINE_EXTERNAL_ID").OnTable("TERMINE")
                .OnColumn("EXTERNALID");

            Alter.Table("BETRIEBSARTEN").AddColumn("EXTERNALID").AsString(32);
            Create.Index("IX_BETRIEBSARTEN_EXTERNAL_ID").OnTable("BETRIEBSARTEN")
                .OnColumn("EXTERNALID");
        }

        public override void Down()
        {
            // The index names must match the ones created in Up exactly, or the delete will not
            // find them.
            Delete.Index("IX_TERMINE_EXTERNAL_ID").OnTable("TERMINE").OnColumn("EXTERNALID");
            Delete.Column("EXTERNALID").FromTable("TERMINE");
            Delete.Index("IX_BETRIEBSARTEN_EXTERNAL_ID").OnTable("BETRIEBSARTEN").OnColumn("EXTERNALID");
            Delete.Column("EXTERNALID").FromTable("BETRIEBSARTEN");
        }
    }
}
