/*
 * Creates the TAETIGKEIT_HISTORIE table. FluentMigrator finds the class through its Migration
 * attribute, calls Up once when it applies this version, and records the version so the table is
 * not created a second time.
 */
namespace MobileClientXT.Migration
{
    using FluentMigrator;

    [Migration(20161205100758)]
    public class Migration20161205100758 : Migration
    {
        public override void Up()
        {
            // ID is the primary key, a non-null string of up to 32 characters; the two Int16
            // columns get 0 when an insert leaves them out.
            Create.Table("TAETIGKEIT_HISTORIE")
              .WithColumn("ID").AsString(32).NotNullable().PrimaryKey()
              .WithColumn("BETRIEB_EXTERNAL_ID").AsString(32)
              .WithColumn("TAETIGKEIT_TYPE").AsInt16().WithDefaultValue(0)
              .WithColumn("BEZEICHNUNG").AsString(200)
              .WithColumn("BETRIEB_BEZEICHNUNG").AsString(128)
              .WithColumn("INFO").AsString(200)
              .WithColumn("DELETED").AsInt16().WithDefaultValue(0)
              .WithColumn("CREATED_ON").AsDateTime()
              .WithColumn("UPDATED_ON").AsDateTime();
        }

        public override void Down()
        {
        }
    }
}
