/*
 * Creates CAT_SACHKUNDENACHWEISE with the ID, CODE and EXTERNALID layout shared by the other CAT_
 * tables. It then creates BETRIEBSPERSONAL_CAT_SACHKUNDE, whose rows pair a BETRIEBSPERSONAL_ID
 * with a CAT_SACHKUNDENACHWEIS_ID, so one person row can be linked to many entries and one entry
 * to many persons.
 */
using System;
using FluentMigrator;

namespace MobileClientXT.Migration
{
	[Migration(20161021141917)]
    public class Migration20161021141917 : FluentMigrator.Migration
	{
		public override void Up()
		{
		    #region CAT_SACHKUNDENACHWEISE

		    Create.Table("CAT_SACHKUNDENACHWEISE")
		          .WithColumn("ID").AsString(32).NotNullable().PrimaryKey()
				.WithColumn("NAME").AsString(255)
				.WithColumn("SHORTNAME").AsString(128)
				.WithColumn("POS").AsInt32()
				.WithColumn("CODE").AsString(128).NotNullable()
				.WithColumn("EXTERNALID").AsInt64().NotNullable()
				.WithColumn("DELETED").AsInt16().WithDefaultValue(0)
				.WithColumn("CREATED_ON").AsDateTime()
				.WithColumn("UPDATED_ON").AsDateTime();

			Create.Index().OnTable("CAT_SACHKUNDENACHWEISE").OnColumn("CODE");
            Create.Index("IX_CAT_SACHKUNDENACHW_EXTID").OnTable("CAT_SACHKUNDENACHWEISE").OnColumn("EXTERNALID");
            #endregion

            #region BETRIEBSPERSONAL_CAT_SACHKUNDE

		    // The link table has no primary key, unique constraint or foreign keys, and both
		    // columns are nullable, so duplicate pairs and IDs missing on either side are
		    // accepted.
		    Create.Table("BETRIEBSPERSONAL_CAT_SACHKUNDE")
		          .WithColumn("BETRIEBSPERSONAL_ID").AsString(32)
		          .WithColumn("CAT_SACHKUNDENACHWEIS_ID").AsString(32);

            // One index per column lets lookups start from either side of a pairing.
            Create.Index("IX_BETRPERS_CSACHK_1").OnTable("BETRIEBSPERSONAL_CAT_SACHKUNDE").OnColumn("BETRIEBSPERSONAL_ID");
		    Create.Index("IX_BETRPERS_CSACHK_2").OnTable("BETRIEBSPERSONAL_CAT_SACHKUNDE").OnColumn("CAT_SACHKUNDENACHWEIS_ID");

            #endregion
        }

		public override void Down()
		{
		}
	}
}
