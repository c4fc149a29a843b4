/*
 * Adds the text column ADDITIONAL_CONTENT to TEXTBAUSTEINE.
 */
using FluentMigrator;

namespace MobileClientXT.Migration
{
    [Migration(20170406140930)]
    public class Migration20170406140930 : global::FluentMigrator.Migration
    {
        public override void Up()
        {
            // AsCustom sends Firebird's text BLOB type verbatim, which ties this statement to that
            // dialect.
            Alter.Table("TEXTBAUSTEINE")
                .AddColumn("ADDITIONAL_CONTENT").AsCustom("BLOB SUB_TYPE TEXT SEGMENT SIZE 20");
        }

        public override void Down()
        {
        }
    }
}
