/*
 * Replaces TEXTBAUSTEINE.CONTENT with a text blob of segment size 20 by copying into a temporary
 * column, dropping the old column and renaming the copy.
 */
using FluentMigrator;

namespace MobileClientXT.Migration
{
    [Migration(20150220142222)]
    public class Migration20150220142222 : FluentMigrator.Migration {
        public override void Up()
        {
            // ADD TMP COLUMN TO TEXTBAUSTEINE
            Alter.Table("TEXTBAUSTEINE")
                .AddColumn("CONTENT_TMP").AsCustom("BLOB SUB_TYPE TEXT SEGMENT SIZE 20");
            // The copy must run before the drop, or the text in CONTENT would be lost.
            Execute.Sql("UPDATE TEXTBAUSTEINE SET CONTENT_TMP = CONTENT");
            // DELETE OLD CONTENT AND RENAME
            Delete.Column("CONTENT").FromTable("TEXTBAUSTEINE");
            Rename.Column("CONTENT_TMP").OnTable("TEXTBAUSTEINE").To("CONTENT");
        }

        public override void Down()
        {
                
        }
    }
}
