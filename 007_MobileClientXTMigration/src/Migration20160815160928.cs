/*
 * Creates or replaces the Firebird procedure DELETE_HYGTP_BY_ID, which deletes the
 * HYG_TEIL_PROBENAHMEN row whose ID equals its argument; RECREATE drops any earlier definition
 * first.
 */
using FluentMigrator;

namespace MobileClientXT.Migration
{
	[Migration(20160815160928)]
    public class Migration20160815160928 : FluentMigrator.Migration
	{
		public override void Up()
		{
            Execute.Sql("RECREATE PROCEDURE DELETE_HYGTP_BY_ID ( HYGTP_ID VARCHAR(32) ) AS BEGIN DELETE FROM HYG_TEIL_PROBENAHMEN WHERE ID = :HYGTP_ID; END");
		}

		public override void Down()
		{
		}
	}
}
