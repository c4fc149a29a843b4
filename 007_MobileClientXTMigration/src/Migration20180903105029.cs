using FluentMigrator;
using FluentMigrator.Expressions;
using FluentMigrator.Runner;
using FluentMigrator.Runner.Initialization;
using MobileClientXT.Foundation;

namespace MobileClientXT.Migration
{
    /// <summary>
    /// The version differs from the time stamp in the file name. Only this number decides the order
    /// of execution.
    /// </summary>
    [Migration(20180903105029)]
    public class Migration20180903105029 : FluentMigrator.Migration
    {

        /// <summary>
        /// Update information and sqlcommands
        /// </summary>
        public override void Up()
        {
            /* CENTRAL_CONFIG_ITEMS für DBVERSION entfernen da Speicherung nach */
            /* SharedPreferense jetzt erfolgt Datum kann auf älter gesetzt werden */
            Execute.Sql("UPDATE CENTRAL_CONFIG_ITEMS SET VALUE_DATETIME = '1900-01-01' WHERE IDENT='a011316_11_FM '");
        }

        /// <summary>
        /// No revert, so the previous VALUE_DATETIME is lost once Up has run.
        /// </summary>
        public override void Down()
        {

        }
    }
}
