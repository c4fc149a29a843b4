/*
 * Adds a nullable DATUM_ENDE datetime column to LM_KONTROLLEN. Existing rows get null, and Down
 * drops the column together with any values stored in it.
 */
using MobileClientXT.Foundation;

namespace MobileClientXT.Migration
{
    [FluentMigrator.Migration(20120313165253)]
    public class Migration_20120313165253 : FluentMigrator.Migration
    {
        public override void Up()
        {
            Alter.Table("LM_KONTROLLEN").AddColumn("DATUM_ENDE").AsDateTime();
        }
      
        public override void Down()
        {
            Delete.Column("DATUM_ENDE").FromTable("LM_KONTROLLEN");
        }
    }
}
