using FluentMigrator;

namespace MobileClientXT.Migration
{
    /// <summary>
    /// Setzt www02xxx.a25 auf den 1.1.1900, damit die Suche nach Labors immer alle Positionen liefert.
    /// </summary>
    [FluentMigrator.Migration(20160331102129)]
    public class Migration20160331102129 : FluentMigrator.Migration
    {
        /// <summary>
        /// Spielt die Migration aus.
        /// </summary>
        public override void Up()
        {
            // Setting 1900-01-01 makes the next lab search return all positions.
            this.Execute.Sql("UPDATE CENTRAL_CONFIG_ITEMS SET VALUE_DATETIME = '1900-01-01' WHERE IDENT='a25'");

            // Duplicate codes must be removed first, or the subselects below return several rows
            // and the update fails. Only the row with the highest id for each code is kept.
            this.Execute.Sql(@"delete
                            from CAT_UAEMTER cu1
                            where exists(select null from CAT_UAEMTER cu2 where cu2.CODE = cu1.CODE and cu2.id > cu1.id)");
            // Rows whose code has no catalogue match get C_LABOR_ID set to null, which overwrites
            // any value they already had.
            this.Execute.Sql(@"UPDATE LM_PROBENAHMEN lmp SET lmp.C_LABOR_ID = (select id from CAT_UAEMTER cu where cu.code = lmp.LABOR_ADV_KENNUNG)");
            this.Execute.Sql(@"UPDATE FM_PROBENAHMEN lmp SET lmp.C_LABOR_ID = (select id from CAT_UAEMTER cu where cu.code = lmp.LABOR_ADV_KENNUNG)");
        }

        public override void Down()
        {

        }
    }
}
