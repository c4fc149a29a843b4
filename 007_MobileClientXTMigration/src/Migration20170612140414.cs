/*
 * Creates the CAT_JA_NEIN table and then two indexes on it, one on CODE and one on EXTERNALID. The
 * table must exist before either index is created, and the statement order in Up makes sure of
 * that.
 */
namespace MobileClientXT.Migration
{
    using FluentMigrator;
    using System;

    [Migration(20170612140414)]
    public class Migration20170612140414 : Migration
    {
        public override void Up()
        {
            // CODE and EXTERNALID are the only required columns besides the key, and they are the
            // two columns indexed below.
            Create.Table("CAT_JA_NEIN")
              .WithColumn("ID").AsString(32).NotNullable().PrimaryKey()
              .WithColumn("NAME").AsString(255)
              .WithColumn("SHORTNAME").AsString(128)
              .WithColumn("CODE").AsString(128).NotNullable()
              .WithColumn("EXTERNALID").AsInt64().NotNullable()
              .WithColumn("POS").AsInt32()
              .WithColumn("DELETED").AsInt16().WithDefaultValue(0)
              .WithColumn("CREATED_ON").AsDateTime()
              .WithColumn("UPDATED_ON").AsDateTime();

            // No name is given, so the index name comes from the migrator's naming convention
            // instead of from this code.
            Create.Index().OnTable("CAT_JA_NEIN").OnColumn("CODE");
            Create.Index("IX_CAT_JA_NEIN_EXID").OnTable("CAT_JA_NEIN").OnColumn("EXTERNALID");
        }

        public override void Down()
        {
        }
    }
}
