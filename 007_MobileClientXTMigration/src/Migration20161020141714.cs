/*
 * Creates CAT_MASSNAHME_STATUS with the same columns and indexes as the other CAT_ tables and adds
 * a C_MASSNAHME_STATUS_ID column to MASSNAHMEN to hold its IDs. Down is the only one in this set
 * of migrations that undoes its Up.
 */
using System;
using FluentMigrator;

namespace MobileClientXT.Migration
{
	[Migration(20161020141714)]
    public class Migration20161020141714 : FluentMigrator.Migration
	{
		public override void Up()
		{
		    #region CAT_MASSNAHMESTATUS

			Create.Table("CAT_MASSNAHME_STATUS")
				.WithColumn("ID").AsString(32).NotNullable().PrimaryKey()
				.WithColumn("NAME").AsString(255)
				.WithColumn("SHORTNAME").AsString(128)
				.WithColumn("POS").AsInt32()
				.WithColumn("CODE").AsString(128).NotNullable()
				.WithColumn("EXTERNALID").AsInt64().NotNullable()
				.WithColumn("DELETED").AsInt16().WithDefaultValue(0)
				.WithColumn("CREATED_ON").AsDateTime()
				.WithColumn("UPDATED_ON").AsDateTime();

			Create.Index().OnTable("CAT_MASSNAHME_STATUS").OnColumn("CODE");
			Create.Index("IX_CAT_MASSNAHME_STATUS_EXTID").OnTable("CAT_MASSNAHME_STATUS").OnColumn("EXTERNALID");

            #endregion

		    // No foreign key is declared, so existing MASSNAHMEN rows get NULL here and stored
		    // values are not checked against CAT_MASSNAHME_STATUS.
		    Alter.Table("MASSNAHMEN")
		         .AddColumn("C_MASSNAHME_STATUS_ID").AsString(32);
		}

		public override void Down()
		{
		    #region BETRIEBSPERSONAL_CAT_PERS_FKT

            // Down reverses Up; it removes the status column from MASSNAHMEN and drops
            // CAT_MASSNAHME_STATUS together with its indexes.
            Delete.Column("C_MASSNAHME_STATUS_ID").FromTable("MASSNAHMEN");

            // The table's rows are dropped with it, so a rollback followed by a new Up leaves
            // CAT_MASSNAHME_STATUS empty.
            Delete.Table("CAT_MASSNAHME_STATUS");

            #endregion
        }
	}
}
