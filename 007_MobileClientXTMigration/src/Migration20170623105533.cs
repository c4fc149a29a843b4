/*
 * Sets TERMINART to 4 on each TERMINE row whose TERMINART_BEZEICHNUNG equals 'Letzte Probe'; other
 * rows keep their value.
 */
using FluentMigrator;

namespace MobileClientXT.Migration
{
    [Migration(20170623105533)]
    public class Migration20170623105533 : global::FluentMigrator.Migration
    {
        public override void Up()
        {
			Execute.Sql("UPDATE TERMINE SET TERMINART=4 WHERE TERMINART_BEZEICHNUNG = 'Letzte Probe'");
        }

        public override void Down()
        {
        }
    }
}
