/*
 * Adds a BEMERKUNG text BLOB to SORTIMENTS_POSITIONEN, with a segment size of 256 here against 20
 * in earlier migrations.
 */
using FluentMigrator;

namespace MobileClientXT.Migration
{
    [Migration(20170804151453)]
    public class Migration20170804151453 : global::FluentMigrator.Migration
    {
        public override void Up()
        {
            Alter.Table("SORTIMENTS_POSITIONEN")
                .AddColumn("BEMERKUNG").AsCustom("BLOB SUB_TYPE TEXT SEGMENT SIZE 256");
        }

        public override void Down()
        {
        }
    }
}
