/*
 * Upper-cases every existing CAT_PROBENUMMERN.CODE value in one SQL statement, and Down leaves the
 * values as they are.
 */
using FluentMigrator;

namespace MobileClientXT.Migration
{
    [Migration(20180809112454)]
    public class Migration20180809112454 : FluentMigrator.Migration
    {
        public override void Up()
        {
            Execute.Sql("UPDATE CAT_PROBENUMMERN SET CODE = UPPER(CODE)");
        }

        public override void Down()
        {
        }
    }
}
