/*
 * Creates the TAETIGKEITEN_ATTACHMENTS link table, which pairs a TAETIGKEIT_ID with an
 * ATTACHMENT_OWNER_ID, and adds an index on TAETIGKEIT_ID.
 */
using FluentMigrator;

namespace MobileClientXT.Migration
{
    [Migration(20151104153019)]
    public class Migration20151104153019 : FluentMigrator.Migration
    {
        public override void Up()
        {
            // Marking both columns PrimaryKey gives one composite key, so each pair of IDs can be
            // stored only once.
            Create.Table("TAETIGKEITEN_ATTACHMENTS")
                .WithColumn("TAETIGKEIT_ID").AsString(32).NotNullable().PrimaryKey()
                .WithColumn("ATTACHMENT_OWNER_ID").AsString(32).NotNullable().PrimaryKey();

            Create.Index("IX_T_A_TAETIGKEIT_ID").OnTable("TAETIGKEITEN_ATTACHMENTS").OnColumn("TAETIGKEIT_ID");
        }

        public override void Down()
        {
        }
    }
}
