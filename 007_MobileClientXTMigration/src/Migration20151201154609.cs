/*
 * Removes up to four columns from the FM_PROBENAHMEN table, checking each one separately so a
 * column that is already gone is skipped and the rest are still dropped.
 */
using FluentMigrator;

namespace MobileClientXT.Migration
{
	[FluentMigrator.Migration(20151201154609)]
	public class Migration20151201154609 : FluentMigrator.Migration
	{
		public override void Up()
		{
            // Each statement is a Firebird EXECUTE BLOCK. It looks the column up in the
            // RDB$RELATION_FIELDS system table and runs the ALTER TABLE through EXECUTE STATEMENT,
            // because DDL cannot be written directly inside a block. The names are compared in
            // uppercase, which is how Firebird stores unquoted identifiers.
            Execute.Sql("EXECUTE block as BEGIN if (exists ( select 1 from RDB$RELATION_FIELDS rf where rf.RDB$RELATION_NAME = 'FM_PROBENAHMEN' and rf.RDB$FIELD_NAME = 'PROBENPLAN_ID')) then execute statement 'ALTER TABLE FM_PROBENAHMEN DROP PROBENPLAN_ID'; END");
            Execute.Sql("EXECUTE block as BEGIN if (exists ( select 1 from RDB$RELATION_FIELDS rf where rf.RDB$RELATION_NAME = 'FM_PROBENAHMEN' and rf.RDB$FIELD_NAME = 'PROBEN_NR_EXTERN')) then execute statement 'ALTER TABLE FM_PROBENAHMEN DROP PROBEN_NR_EXTERN'; END");
            Execute.Sql("EXECUTE block as BEGIN if (exists ( select 1 from RDB$RELATION_FIELDS rf where rf.RDB$RELATION_NAME = 'FM_PROBENAHMEN' and rf.RDB$FIELD_NAME = 'PROBENPLAN_BEZ')) then execute statement 'ALTER TABLE FM_PROBENAHMEN DROP PROBENPLAN_BEZ'; END");
            Execute.Sql("EXECUTE block as BEGIN if (exists ( select 1 from RDB$RELATION_FIELDS rf where rf.RDB$RELATION_NAME = 'FM_PROBENAHMEN' and rf.RDB$FIELD_NAME = 'PROBENPLAN_ZUSATZ_BEZ')) then execute statement 'ALTER TABLE FM_PROBENAHMEN DROP PROBENPLAN_ZUSATZ_BEZ'; END");
		}

		public override void Down()
		{
		}
	}
}
