using FluentMigrator;

namespace MobileClientXT.Migration
{
    /// <summary>
    /// Setzt TEXTBAUSTEIN auf EXTERNALID.
    /// </summary>
    [FluentMigrator.Migration(20160331102131)]
    public class Migration20160331102131 : FluentMigrator.Migration
    {
        /// <summary>
        /// Spielt die Migration aus.
        /// </summary>
        public override void Up()
        {
            // This changes primary keys in place. Any row that refers to the old ID no longer
            // matches, and two rows with the same EXTERNALID would break the key.
            Execute.Sql(@"UPDATE TEXTBAUSTEINE SET ID=EXTERNALID WHERE EXTERNALID IS NOT NULL");
        }

        public override void Down()
        {
        }
    }
}
