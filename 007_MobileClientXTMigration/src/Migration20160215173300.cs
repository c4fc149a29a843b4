/*
 * Adds a nullable ABMELDEDATUM date-time column to the BETRIEBE table, and its empty Down leaves
 * the column in place on rollback.
 */
using FluentMigrator;

namespace MobileClientXT.Migration
{
    [Migration(20160215173300)]
    public class Migration20160215173300 : FluentMigrator.Migration
    {
        public override void Up()
        {
            Alter.Table("BETRIEBE")
                 .AddColumn("ABMELDEDATUM").AsDateTime();
        }

        public override void Down()
        {
            
        }
    }
}
