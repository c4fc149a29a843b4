/*
 * Adds a status group to BETRIEBE: a small-integer STATE column with default 2, a
 * TRANSMISSION_DATE timestamp, a 128-character STATE_TEXT and an index on STATE. Down removes all
 * four again.
 */
using System;
using FluentMigrator;
using FluentMigrator.Builders.Alter.Table;
using FluentMigrator.Builders.Create.Table;
using FluentMigrator.Builders.Create.Index;

namespace MobileClientXT.Migration
{
    /// <summary>
    /// FluentMigrator orders and records migrations by this version number.
    /// </summary>
    [Migration(20120316155923)]
    public class Migration_20120316155923 : FluentMigrator.Migration
    {
        public override void Up()
        {
            Alter.Table("BETRIEBE")
                .AddColumn("STATE").AsInt16().WithDefaultValue(2)
                .AddColumn("TRANSMISSION_DATE").AsDateTime()
                .AddColumn("STATE_TEXT").AsString(128);

            Create.Index("IX_BETRIEBE_STATE").OnTable("BETRIEBE")
                .OnColumn("STATE");                
        }

        public override void Down()
        {
            // The index is dropped before STATE because the index is built on that column.
            Delete.Index("IX_BETRIEBE_STATE").OnTable("BETRIEBE");
            Delete.Column("STATE").FromTable("BETRIEBE");
            Delete.Column("TRANSMISSION_DATE").FromTable("BETRIEBE");
            Delete.Column("STATE_TEXT").FromTable("BETRIEBE");
        }
    }
}
