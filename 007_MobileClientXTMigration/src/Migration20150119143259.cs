/*
 * Turns the free-text appointment type in TERMINE into a numeric code. The text column is kept
 * under a new name, an integer TERMINART is added, and each row is classified by a
 * case-insensitive substring match.
 */
using System;
using FluentMigrator;

namespace MobileClientXT.Migration
{
    [Migration(20150119143259)]
    public class Migration20150119143259 : FluentMigrator.Migration
    {
        public override void Up()
        {
            Rename.Column("TERMIN_ART").OnTable("TERMINE").To("TERMINART_BEZEICHNUNG");
            Alter.Table("TERMINE").AddColumn("TERMINART").AsInt32().WithDefaultValue(0);

            Execute.Sql("UPDATE TERMINE SET TERMINART=0");
            Execute.Sql("UPDATE TERMINE SET TERMINART=1 WHERE UPPER(TERMINART_BEZEICHNUNG) Like '%PLAN%'");
            // This runs after the PLAN update, so a name that contains both words ends up as 2.
            Execute.Sql("UPDATE TERMINE SET TERMINART=2 WHERE UPPER(TERMINART_BEZEICHNUNG) Like '%WIEDER%'");

			Create.Index("IX_TERMINE_FAELLIGBIS").OnTable("TERMINE").OnColumn("FAELLIG_BIS");
		}

        public override void Down()
        {
        }
    }
}
