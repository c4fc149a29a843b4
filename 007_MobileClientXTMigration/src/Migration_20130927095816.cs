using FluentMigrator;

namespace MobileClientXT.Migration
{
    [Migration(20130927095816)]
    public class Migration_20130927095816 : Migration
    {
        /// <summary>
        /// Clearing the system-table null flag makes BETRIEBSPERSONAL.EXTERNALID nullable without
        /// recreating the column.
        /// </summary>
        public override void Up()
        {
            // Dirty!!!!
            Execute.Sql("UPDATE RDB$RELATION_FIELDS SET RDB$NULL_FLAG = NULL WHERE RDB$FIELD_NAME = 'EXTERNALID' AND RDB$RELATION_NAME = 'BETRIEBSPERSONAL'");
        }

        public override void Down()
        {
            // Restoring the flag does not check existing rows, so NULLs stored meanwhile remain.
            Execute.Sql("UPDATE RDB$RELATION_FIELDS SET RDB$NULL_FLAG = 1 WHERE RDB$FIELD_NAME = 'EXTERNALID' AND RDB$RELATION_NAME = 'BETRIEBSPERSONAL'");
        }
    }
}
