/*
 * Creates the CAT_DOKUMENTARTEN catalog table and indexes its CODE and EXTERNALID columns. It also
 * adds a CAT_DOKUMENTARTEN_ID column to ATTACHED_DOCUMENTS, sized to hold one 32-character catalog
 * ID.
 */
using FluentMigrator;

namespace MobileClientXT.Migration
{
    [Migration(20151120112306)]
    public class Migration20151120112306 : FluentMigrator.Migration
    {
        public override void Up()
        {
            // ID is the only key, so CODE and EXTERNALID are required but not unique, and DELETED
            // defaults to 0 when an insert omits it.
            Create.Table("CAT_DOKUMENTARTEN")
                .WithColumn("ID").AsString(32).NotNullable().PrimaryKey()
                .WithColumn("NAME").AsString(255)
                .WithColumn("SHORTNAME").AsString(128)
                .WithColumn("POS").AsInt32()
                .WithColumn("CODE").AsString(128).NotNullable()
                .WithColumn("EXTERNALID").AsInt64().NotNullable()
                .WithColumn("DELETED").AsInt16().WithDefaultValue(0)
                .WithColumn("CREATED_ON").AsDateTime()
                .WithColumn("UPDATED_ON").AsDateTime();
            // No name is given, so FluentMigrator derives the index name, and the index is not
            // unique.
            Create.Index().OnTable("CAT_DOKUMENTARTEN").OnColumn("CODE");
            Create.Index("IX_CAT_DOKUMENTARTEN_EXTID").OnTable("CAT_DOKUMENTARTEN").OnColumn("EXTERNALID");

            // The column is nullable and has no foreign key constraint, so existing documents keep
            // NULL and nothing checks the value against CAT_DOKUMENTARTEN.ID.
            Alter.Table("ATTACHED_DOCUMENTS").AddColumn("CAT_DOKUMENTARTEN_ID").AsString(32);
        }

        public override void Down()
        {
        }
    }

}
