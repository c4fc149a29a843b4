/*
 * Adds a GROUP_NAME column to CHECKLIST_DEFINITIONS, holding at most 30 characters; longer values
 * will not fit.
 */
using FluentMigrator;

namespace MobileClientXT.Migration
{
    [Migration(20170510111831)]
    public class Migration20170510111831 : global::FluentMigrator.Migration
    {
        public override void Up()
        {
            Alter.Table("CHECKLIST_DEFINITIONS")
                .AddColumn("GROUP_NAME").AsString(30);
        }

        public override void Down()
        {
        }
    }
}
