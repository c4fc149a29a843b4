/*
 * Adds a nullable QM_NUMMER text column of up to 30 characters to CHECKLIST_DEFINITIONS, so
 * existing definitions get NULL.
 */
using FluentMigrator;

namespace MobileClientXT.Migration
{
    [Migration(20151126112703)]
    public class Migration20151126112703 : FluentMigrator.Migration
    {
        public override void Up()
        {
            Alter.Table("CHECKLIST_DEFINITIONS").AddColumn("QM_NUMMER").AsString(30);
        }

        public override void Down()
        {
        }
    }
}
