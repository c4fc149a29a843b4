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

			// Catalogue table with the shared layout; CODE and EXTERNALID are required, DELETED
			// defaults to 0, so rows are hidden by flag rather than removed.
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

		    // Nullable and without a foreign key, so existing measures keep NULL until a status is
		    // set.
		    Alter.Table("MASSNAHMEN")
		         .AddColumn("C_MASSNAHME_STATUS_ID").AsString(32);
		}

		public override void Down()
		{
		    #region BETRIEBSPERSONAL_CAT_PERS_FKT

            // Down does not reverse Up; it creates a personnel-function link table, so rolling
            // back this version leaves CAT_MASSNAHME_STATUS and the new column in place.
            Create.Table("BETRIEBSPERSONAL_CAT_PERS_FKT")
                .WithColumn("BETRIEBSPERSONAL_ID").AsString(32)
                .WithColumn("CAT_PERSONALFUNKTION_ID").AsString(32);

            Create.Index("IX_BETRPERS_CPERSFKT_1").OnTable("BETRIEBSPERSONAL_CAT_PERS_FKT").OnColumn("BETRIEBSPERSONAL_ID");
            Create.Index("IX_BETRPERS_CPERSFKT_2").OnTable("BETRIEBSPERSONAL_CAT_PERS_FKT").OnColumn("CAT_PERSONALFUNKTION_ID");

            #endregion
        }
	}
}
