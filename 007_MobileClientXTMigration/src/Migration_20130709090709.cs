/*
 * Creates the CAT_GEMEINDEN table with a 32-character string key, a required CODE and Int64
 * EXTERNALID, and an index on each of those two columns. FluentMigrator runs Up when moving the
 * schema past version 20130709090709 and Down when rolling back below it.
 */
using System;
using System.Linq;

using FluentMigrator;

namespace MobileClientXT.Migration
{
    [Migration(20130709090709)]
    public class Migration_20130709090709 : FluentMigrator.Migration
    {
        public override void Up()
        {
            Create.Table("CAT_GEMEINDEN")
                .WithColumn("ID").AsString(32).NotNullable().PrimaryKey()
                .WithColumn("NAME").AsString(255)
                .WithColumn("SHORTNAME").AsString(128)
                .WithColumn("CODE").AsString(128).NotNullable()
                .WithColumn("EXTERNALID").AsInt64().NotNullable()
                .WithColumn("DELETED").AsInt16().WithDefaultValue(0)
                .WithColumn("CREATED_ON").AsDateTime()
                .WithColumn("UPDATED_ON").AsDateTime()
                .WithColumn("POS").AsInt32().WithDefaultValue(-1);

            // Neither index is unique, so duplicate CODE or EXTERNALID values are still accepted.
            Create.Index("IX_CAT_GEMEINDEN_CODE").OnTable("CAT_GEMEINDEN").OnColumn("CODE");
            Create.Index("IX_CAT_GEMEINDEN_EXTID").OnTable("CAT_GEMEINDEN").OnColumn("EXTERNALID");
        }

        public override void Down()
        {
            // Dropping the table removes its indexes and every stored row with it.
            Delete.Table("CAT_GEMEINDEN");
        }
    }
}
