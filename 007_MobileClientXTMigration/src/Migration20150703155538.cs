/*
 * Adds IS_BETRIEB_DATA_CHANGED to BETRIEBE as a small integer flag, which defaults to 0 for new
 * inserts.
 */
using FluentMigrator;
namespace MobileClientXT.Migration
{
    [Migration(20150703155538)]
    public class Migration20150703155538 : FluentMigrator.Migration
    {
        public override void Up()
        {
            Alter.Table("BETRIEBE")
                .AddColumn("IS_BETRIEB_DATA_CHANGED").AsInt16().WithDefaultValue(0);
        }

        public override void Down()
        {
        }
    }
}
