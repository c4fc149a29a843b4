/*
 * Creates a two-column table that pairs LM_KONTROLLEN_ID with BETRIEBSPERSONAL_ID. It has no
 * primary key and both columns are nullable. Each column gets its own named index so that lookups
 * work from either side, and Down drops the table.
 */
using System;
using System.Linq;
using MobileClientXT.Foundation;

namespace MobileClientXT.Migration
{
	[FluentMigrator.Migration(20120315175433)]
	public class Migration_20120315175433 : FluentMigrator.Migration
	{
		public override void Up()
		{
			this.Create.Table("LM_KONTROLLEN_BETRIEBSPERSONAL")
				.WithColumn("LM_KONTROLLEN_ID").AsString(32)
				.WithColumn("BETRIEBSPERSONAL_ID").AsString(32)
				;

			this.Create.Index("IX_LM_KONTROLLEN_BPERSON_LMKID").OnTable("LM_KONTROLLEN_BETRIEBSPERSONAL").OnColumn("LM_KONTROLLEN_ID");
			this.Create.Index("IX_LM_KONTROLLEN_BPERSON_BPID").OnTable("LM_KONTROLLEN_BETRIEBSPERSONAL").OnColumn("BETRIEBSPERSONAL_ID");
		}

		public override void Down()
		{
			this.Delete.Table("LM_KONTROLLEN_BETRIEBSPERSONAL");
		}
	}
}
