/*
 * Creates two catalog tables, CAT_ANREDEN and CAT_MONATE, with the same column layout: a
 * 32-character string key, names, a required code and external numeric id, a soft-delete flag,
 * timestamps and a sort position. Each table also gets non-unique indexes on CODE and EXTERNALID.
 */
using System;
using System.Linq;
using FluentMigrator;

namespace MobileClientXT.Migration {
	[Migration(20150908145010)]
	public class Migration20150908145010 : FluentMigrator.Migration {
		
		public override void Up() {
			// CAT_ANREDEN
			Create.Table("CAT_ANREDEN")
				.WithColumn("ID").AsString(32).NotNullable().PrimaryKey()
				.WithColumn("NAME").AsString(255)
				.WithColumn("SHORTNAME").AsString(128)
				.WithColumn("CODE").AsString(128).NotNullable()
				.WithColumn("EXTERNALID").AsInt64().NotNullable()
				.WithColumn("DELETED").AsInt16().WithDefaultValue(0)
				.WithColumn("CREATED_ON").AsDateTime()
				.WithColumn("UPDATED_ON").AsDateTime()
				.WithColumn("POS").AsInt32().WithDefaultValue(-1);

			// DELETED defaults to 0 and POS to -1 when an insert leaves them out; the indexes have
			// no Unique flag, so duplicate codes or external ids are accepted.
			Create.Index("IX_CAT_ANREDEN_CODE").OnTable("CAT_ANREDEN").OnColumn("CODE");
			Create.Index("IX_CAT_ANREDEN_EXTID").OnTable("CAT_ANREDEN").OnColumn("EXTERNALID");

			// CAT_MONATE
			Create.Table("CAT_MONATE")
				.WithColumn("ID").AsString(32).NotNullable().PrimaryKey()
				.WithColumn("NAME").AsString(255)
				.WithColumn("SHORTNAME").AsString(128)
				.WithColumn("CODE").AsString(128).NotNullable()
				.WithColumn("EXTERNALID").AsInt64().NotNullable()
				.WithColumn("DELETED").AsInt16().WithDefaultValue(0)
				.WithColumn("CREATED_ON").AsDateTime()
				.WithColumn("UPDATED_ON").AsDateTime()
				.WithColumn("POS").AsInt32().WithDefaultValue(-1);

			Create.Index("IX_CAT_MONATE_CODE").OnTable("CAT_MONATE").OnColumn("CODE");
			Create.Index("IX_CAT_MONATE_EXTID").OnTable("CAT_MONATE").OnColumn("EXTERNALID");

		}
		
		public override void Down() {
		}



	}

}
