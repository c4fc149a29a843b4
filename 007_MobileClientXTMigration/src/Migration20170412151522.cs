/*
 * Creates the lookup table CAT_PROBENUMMERN with the same column layout as the other catalog
 * tables in this document, plus indexes on CODE and EXTERNALID.
 */
using System;
using System.Linq;
using FluentMigrator;

namespace MobileClientXT.Migration
{
    [Migration(20170412151522)]
    public class Migration20170412151522 : global::FluentMigrator.Migration
    {
        public override void Up()
        {
            //Create CAT_PROBENUMMERN Table
            Create.Table("CAT_PROBENUMMERN")
            .WithColumn("ID").AsString(32).NotNullable().PrimaryKey()
            .WithColumn("NAME").AsString(255)
            .WithColumn("SHORTNAME").AsString(128)
            .WithColumn("CODE").AsString(128).NotNullable()
            .WithColumn("POS").AsInt32()
            .WithColumn("EXTERNALID").AsInt64().NotNullable()
            .WithColumn("DELETED").AsInt16().WithDefaultValue(0)
            .WithColumn("CREATED_ON").AsDateTime()
            .WithColumn("UPDATED_ON").AsDateTime();
            // Neither index is unique, so duplicate codes or external IDs are allowed; only ID is
            // kept unique, by the primary key.
            Create.Index()
                .OnTable("CAT_PROBENUMMERN").OnColumn("CODE");
            Create.Index("IX_CAT_PROBENUMMERN_EXTID")
                .OnTable("CAT_PROBENUMMERN").OnColumn("EXTERNALID");
        }

        /// <summary>
        /// Down is empty, so the table remains after a rollback.
        /// </summary>
        public override void Down()
        {
        }
    }
}
