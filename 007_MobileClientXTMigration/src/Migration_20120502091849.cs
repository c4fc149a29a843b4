/*
 * Creates the BEFUNDE table, keyed by a 32-character string ID, with TAETIGKEIT_ID and
 * TAETIGKEIT_TYPE columns that each get an index; Down drops it.
 */
using System;
using System.Linq;

using FluentMigrator;

namespace MobileClientXT.Migration
{
	[Migration(20120502091849)]
	public class Migration_20120502091849 : FluentMigrator.Migration
	{
		public override void Up()
		{
			this.Create.Table("BEFUNDE")
				.WithColumn("ID").AsString(32).PrimaryKey()
				.WithColumn("TAETIGKEIT_ID").AsString(32)
				.WithColumn("TAETIGKEIT_TYPE").AsInt16()
				.WithColumn("BEFUND_PARAMETER").AsString(256)
				.WithColumn("EINHEIT").AsString(64)
				.WithColumn("DEKL_GEHALT").AsString(128)
				.WithColumn("MESSWERT").AsString(128)
				.WithColumn("BEWERTUNG").AsString(2048)
				.WithColumn("DELETED").AsInt16().WithDefaultValue(0)
				.WithColumn("CREATED_ON").AsDateTime()
				.WithColumn("UPDATED_ON").AsDateTime();

			// These are two single-column indexes, so a lookup by either column alone can use one
			// of them.
			this.Create.Index("IX_BEFUNDE_TAETIGKEIT_ID").OnTable("BEFUNDE").OnColumn("TAETIGKEIT_ID");
			this.Create.Index("IX_BEFUNDE_TAETIGKEIT_TYPE").OnTable("BEFUNDE").OnColumn("TAETIGKEIT_TYPE");
		}

		public override void Down()
		{
			this.Delete.Table("BEFUNDE");
		}
	}
}
