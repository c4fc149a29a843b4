/*
 * Adds the lookup table CAT_JAHRESUMSATZ, indexed on CODE and EXTERNALID, and a 32-character
 * C_JAHRESUMSATZ_ID column on BETRIEBE that matches the width of the table's ID key.
 */
using System;
using System.Linq;
using FluentMigrator;

namespace MobileClientXT.Migration
{
    /// <summary>
    /// The runner applies migrations in ascending order of this version number and runs each one
    /// once.
    /// </summary>
    [Migration(20170404151426)]
    public class Migration20170404151426 : global::FluentMigrator.Migration
    {
        public override void Up()
        {
            Create.Table("CAT_JAHRESUMSATZ")
                .WithColumn("ID").AsString(32).NotNullable().PrimaryKey().WithColumn("NAME").AsString(255).WithColumn("SHORTNAME").AsString(128).WithColumn("CODE").AsString(128).NotNullable().WithColumn("POS").AsInt32().WithColumn("EXTERNALID").AsInt64().NotNullable().WithColumn("DELETED").AsInt16().WithDefaultValue(0).WithColumn("CREATED_ON").AsDateTime().WithColumn("UPDATED_ON").AsDateTime();
            Create.Index()
                .OnTable("CAT_JAHRESUMSATZ").OnColumn("CODE");
            Create.Index()
                .OnTable("CAT_JAHRESUMSATZ").OnColumn("EXTERNALID");
            Alter.Table("BETRIEBE").AddColumn("C_JAHRESUMSATZ_ID").AsString(32);
        }

        /// <summary>
        /// Down is empty, so a rollback leaves the table, indexes and column in place.
        /// </summary>
        public override void Down()
        {
        }
    }
}
