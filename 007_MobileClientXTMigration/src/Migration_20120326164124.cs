/*
 * Adds an EXTENDED_PROPERTIES column to LM_KONTROLLEN, and Down removes it again.
 */
using FluentMigrator;
using FluentMigrator.Builders.Alter.Table;
using FluentMigrator.Builders.Create.Table;
using FluentMigrator.Builders.Create.Index;

namespace MobileClientXT.Migration
{
    [Migration(20120326164124)]
    public class Migration_20120326164124 : FluentMigrator.Migration
    {
        public override void Up()
        {
            // The raw Firebird/InterBase type declares a binary BLOB with 1024-byte segments, so
            // this step only runs on a database that accepts that syntax.
            Alter.Table("LM_KONTROLLEN")
                .AddColumn("EXTENDED_PROPERTIES").AsCustom("BLOB SUB_TYPE BINARY SEGMENT SIZE 1024");
        }

        public override void Down()
        {
            Delete.Column("EXTENDED_PROPERTIES").FromTable("LM_KONTROLLEN");
        }
    }
}
