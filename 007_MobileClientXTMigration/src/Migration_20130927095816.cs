using FluentMigrator;

namespace MobileClientXT.Migration
{
    [Migration(20130927095816)]
    public class Migration_20130927095816 : FluentMigrator.Migration
    {
        /// <summary>
        /// Dropping the NOT NULL constraint makes BETRIEBSPERSONAL.EXTERNALID nullable without
        /// recreating the column.
        /// </summary>
        public override void Up()
        {
            Execute.Sql("ALTER TABLE BETRIEBSPERSONAL ALTER EXTERNALID DROP NOT NULL");
        }

        public override void Down()
        {
            // Firebird checks existing rows here, so this fails while NULLs are stored.
            Execute.Sql("ALTER TABLE BETRIEBSPERSONAL ALTER EXTERNALID SET NOT NULL");
        }
    }
}
