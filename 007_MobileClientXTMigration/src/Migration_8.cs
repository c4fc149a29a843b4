/*
 * Extends LM_KONTROLLEN with an account reference, the responsible person's surname and first
 * name, and a status text. It also indexes the account reference. Down removes the four columns
 * one at a time.
 */
using System;
using System.Linq;
using MobileClientXT.Foundation;
using FluentMigrator;

namespace MobileClientXT.Migration
{
	[Migration(20110427113600)]
		public class Migration_8 : FluentMigrator.Migration
		{
			public override void Up ()
			{
				// None of the added columns sets a nullability rule or a default value.
				Alter.Table("LM_KONTROLLEN").AddColumn("ACCOUNTS_ID").AsString(32)
					.AddColumn("VERANTWORTLICHER_NNAME").AsString(64)
					.AddColumn("VERANTWORTLICHER_VNAME").AsString(64)
					.AddColumn("KONTROLL_STATUS").AsString(128);
				
				// An unnamed index on ACCOUNTS_ID.
				Create.Index().OnTable("LM_KONTROLLEN").OnColumn("ACCOUNTS_ID");
			}

			public override void Down ()
			{
				Delete.Column("ACCOUNTS_ID").FromTable("LM_KONTROLLEN");
				Delete.Column("VERANTWORTLICHER_NNAME").FromTable("LM_KONTROLLEN");
				Delete.Column("VERANTWORTLICHER_VNAME").FromTable("LM_KONTROLLEN");
				Delete.Column("KONTROLL_STATUS").FromTable("LM_KONTROLLEN");
			}
		}
}
