/*
 * Creates the table CAT_VORGAENGE and adds a C_VORGANG_ID column of 32 characters to five
 * PROBENAHMEN tables and four KONTROLLEN tables. That length matches the ID key of CAT_VORGAENGE.
 * No foreign keys are declared, so the database never checks that a C_VORGANG_ID value exists in
 * CAT_VORGAENGE, and existing rows get NULL in the new column.
 */
using System;
using FluentMigrator;

namespace MobileClientXT.Migration
{
	[Migration(20160922101315)]
    public class Migration20160922101315 : FluentMigrator.Migration
	{
		public override void Up()
		{
		    #region CAT_VORGAENGE

			// This layout is shared with CAT_MASSNAHME_STATUS and CAT_SACHKUNDENACHWEISE: a
			// 32-character ID key, NOT NULL CODE and EXTERNALID, and DELETED defaulting to 0.
			Create.Table("CAT_VORGAENGE")
				.WithColumn("ID").AsString(32).NotNullable().PrimaryKey()
				.WithColumn("NAME").AsString(255)
				.WithColumn("SHORTNAME").AsString(128)
				.WithColumn("POS").AsInt32()
				.WithColumn("CODE").AsString(128).NotNullable()
				.WithColumn("EXTERNALID").AsInt64().NotNullable()
				.WithColumn("DELETED").AsInt16().WithDefaultValue(0)
				.WithColumn("CREATED_ON").AsDateTime()
				.WithColumn("UPDATED_ON").AsDateTime();

			// Create.Index() without a name lets FluentMigrator generate one, while the EXTERNALID
			// index is named explicitly; neither is unique, so duplicate CODE or EXTERNALID values
			// are accepted.
			Create.Index().OnTable("CAT_VORGAENGE").OnColumn("CODE");
			Create.Index("IX_CAT_VORGAENGE_EXTID").OnTable("CAT_VORGAENGE").OnColumn("EXTERNALID");

            #endregion

            // LM
            Alter.Table("LM_PROBENAHMEN")
                .AddColumn("C_VORGANG_ID").AsString(32);

            // HYG
            Alter.Table("HYG_PROBENAHMEN")
                .AddColumn("C_VORGANG_ID").AsString(32);

            // NRKP
            Alter.Table("NRKP_PROBENAHMEN")
                .AddColumn("C_VORGANG_ID").AsString(32);

            // FM
            Alter.Table("FM_PROBENAHMEN")
                .AddColumn("C_VORGANG_ID").AsString(32);

            // DM
            Alter.Table("DM_PROBENAHMEN")
                .AddColumn("C_VORGANG_ID").AsString(32);

		    #region KONTROLLEN

            // LM
            Alter.Table("LM_KONTROLLEN")
                .AddColumn("C_VORGANG_ID").AsString(32);

		    // FM
            Alter.Table("FM_KONTROLLEN")
                .AddColumn("C_VORGANG_ID").AsString(32);

		    // TAM
		    Alter.Table("TAM_KONTROLLEN")
		        .AddColumn("C_VORGANG_ID").AsString(32);

            // DM
            Alter.Table("DM_KONTROLLEN")
                .AddColumn("C_VORGANG_ID").AsString(32);

            #endregion
        }

		public override void Down()
		{
		}
	}
}
