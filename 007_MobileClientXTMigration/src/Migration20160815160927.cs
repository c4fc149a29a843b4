/*
 * Adds CAT_TIERART_ID as VARCHAR(32) to HYG_TEIL_PROBENAHMEN only if Firebird's
 * RDB$RELATION_FIELDS catalog shows the column is absent, so Up succeeds whether or not the column
 * already exists.
 */
using FluentMigrator;

namespace MobileClientXT.Migration
{
    [Migration(20160815160927)]
	public class Migration20160815160927 : FluentMigrator.Migration
	{
		public override void Up()
		{
            // The ALTER runs through execute statement because DDL cannot appear directly inside a
            // Firebird EXECUTE BLOCK.
            Execute.Sql("EXECUTE block as BEGIN " +
                "if (not exists ( " +
                "select 1 from RDB$RELATION_FIELDS rf where rf.RDB$RELATION_NAME = 'HYG_TEIL_PROBENAHMEN' and rf.RDB$FIELD_NAME = 'CAT_TIERART_ID')) then " +
                "execute statement 'ALTER TABLE HYG_TEIL_PROBENAHMEN ADD CAT_TIERART_ID VARCHAR(32)'; " +
                "END");
		}

		public override void Down()
		{
		}
	}
}
