/*
 * Adds a SCHWERPUNKT_TEXT column of Firebird text-blob type to each of four KONTROLLEN tables,
 * with one AddColumn call per table.
 */
using FluentMigrator;

namespace MobileClientXT.Migration
{
    [Migration(20170825151905)]
    public class Migration20170825151905 : global::FluentMigrator.Migration
    {
		public override void Up()
		{
            // AsCustom hands the type string to the database unchanged, so this line only works on
            // a backend that understands Firebird BLOB syntax.
            Alter.Table("LM_KONTROLLEN").AddColumn("SCHWERPUNKT_TEXT").AsCustom("BLOB SUB_TYPE TEXT SEGMENT SIZE 32");
            Alter.Table("FM_KONTROLLEN").AddColumn("SCHWERPUNKT_TEXT").AsCustom("BLOB SUB_TYPE TEXT SEGMENT SIZE 32");
            Alter.Table("TAM_KONTROLLEN").AddColumn("SCHWERPUNKT_TEXT").AsCustom("BLOB SUB_TYPE TEXT SEGMENT SIZE 32");
            Alter.Table("DM_KONTROLLEN").AddColumn("SCHWERPUNKT_TEXT").AsCustom("BLOB SUB_TYPE TEXT SEGMENT SIZE 32");
        }

		public override void Down()
		{
		}
	}
}
