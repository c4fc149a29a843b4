/*
 * Creates TEXTBAUSTEINE, a table of named text entries with up to 8000 characters of CONTENT, a
 * 32-character string key, and indexes on EXTERNALID and STATE. Down drops the whole table.
 */
using System;
using System.Linq;

using FluentMigrator;

namespace MobileClientXT.Migration
{
    [Migration(20131216115933)]
    public class Migration_20131216115933 : FluentMigrator.Migration
    {
        public override void Up()
        {
            // AsCustom passes VARCHAR(8000) into the generated DDL as written. When an insert
            // omits them, STATE starts at 2, POS at -1 and USEREDIT at 1.
            Create.Table("TEXTBAUSTEINE")
                .WithColumn("ID").AsString(32).NotNullable().PrimaryKey()
                .WithColumn("DELETED").AsInt16().WithDefaultValue(0)
                .WithColumn("CREATED_ON").AsDateTime()
                .WithColumn("UPDATED_ON").AsDateTime()
                .WithColumn("STATE").AsInt16().WithDefaultValue(2)
                .WithColumn("STATE_TEXT").AsString(128)
                .WithColumn("TRANSMISSION_DATE").AsDateTime()
                .WithColumn("NAME").AsString(255)
                .WithColumn("EXTERNALID").AsString(32)
                .WithColumn("POS").AsInt32().WithDefaultValue(-1)
                .WithColumn("CONTENT").AsCustom("VARCHAR(8000)")
                .WithColumn("CONTEXT").AsString(128)
                .WithColumn("PROCESS").AsString(128)
                .WithColumn("USEREDIT").AsInt16().WithDefaultValue(1);

            // EXTERNALID here is a 32-character string, unlike the Int64 EXTERNALID of
            // CAT_GEMEINDEN, and neither index is unique.
            Create.Index("IX_TEXTBAUSTEINE_EXTID").OnTable("TEXTBAUSTEINE").OnColumn("EXTERNALID");
            Create.Index("IX_TEXTBAUSTEINE_STATE").OnTable("TEXTBAUSTEINE").OnColumn("STATE");
        }

        public override void Down()
        {
            Delete.Table("TEXTBAUSTEINE");
        }
    }
}
