/*
 * Adds to RECHTSNORM_VERSTOESSE a 32-character column RECHTSNORM_TEXT_ID with a non-unique index.
 * Several rows may therefore hold the same id, and with no foreign key declared, the database does
 * not check that the id exists.
 */
using System;

using FluentMigrator;
using FluentMigrator.Expressions;
using FluentMigrator.Runner;
using FluentMigrator.Runner.Initialization;
using MobileClientXT.Foundation;

namespace MobileClientXT.Migration
{
    [Migration(20181116134358)]
    public class Migration20181116134358 : FluentMigrator.Migration
    {

        /// <summary>
        /// Update information and sqlcommands
        /// </summary>
        public override void Up()
        {
            Alter.Table("RECHTSNORM_VERSTOESSE")
                .AddColumn("RECHTSNORM_TEXT_ID").AsString(32);
            // The index must come after the AddColumn above, because it needs the column to exist.
            Create.Index("RECHTSNORM_VERSTOESSE_RTI").OnTable("RECHTSNORM_VERSTOESSE").OnColumn("RECHTSNORM_TEXT_ID");
        }

        public override void Down()
        {

        }
    }
}
