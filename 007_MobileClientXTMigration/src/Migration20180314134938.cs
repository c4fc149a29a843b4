/*
 * Creates the CAT_KPA_TOP_TEN table and indexes its CODE and EXTERNALID columns. It has the same
 * first nine columns as CAT_JA_NEIN, plus two required external-id columns.
 */
namespace MobileClientXT.Migration
{
    using FluentMigrator;
    using System;

    [Migration(20180314134938)]
    public class Migration20180314134938 : Migration
    {
        public override void Up()
        {
            // POS defaults to -1 here, while CAT_JA_NEIN's POS has no default.
            // KONTROLLBEREICH_EXTERNAL_ID and KONTROLLPUNKT_EXTERNAL_ID are non-null Int64 values,
            // so every insert must supply both.
            Create.Table("CAT_KPA_TOP_TEN")
              .WithColumn("ID").AsString(32).NotNullable().PrimaryKey()
              .WithColumn("NAME").AsString(255)
              .WithColumn("SHORTNAME").AsString(128)
              .WithColumn("CODE").AsString(128).NotNullable()
              .WithColumn("EXTERNALID").AsInt64().NotNullable()
              .WithColumn("POS").AsInt32().WithDefaultValue(-1)
              .WithColumn("DELETED").AsInt16().WithDefaultValue(0)
              .WithColumn("CREATED_ON").AsDateTime()
              .WithColumn("UPDATED_ON").AsDateTime()
              .WithColumn("KONTROLLBEREICH_EXTERNAL_ID").AsInt64().NotNullable()
              .WithColumn("KONTROLLPUNKT_EXTERNAL_ID").AsInt64().NotNullable();

            // This index is unnamed, so its name comes from the migrator's convention; the
            // EXTERNALID index below has an explicit name.
            Create.Index().OnTable("CAT_KPA_TOP_TEN").OnColumn("CODE");
            Create.Index("IX_CAT_KPA_TOP_TEN_EXID").OnTable("CAT_KPA_TOP_TEN").OnColumn("EXTERNALID");
        }

        public override void Down()
        {
        }
    }
}
