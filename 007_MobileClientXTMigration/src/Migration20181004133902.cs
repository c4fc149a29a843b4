/*
 * Adds to RECHTSNORM_TEXTE a column TEXT_CONTENT whose type, BLOB SUB_TYPE TEXT, is passed to the
 * database verbatim through AsCustom.
 */
using FluentMigrator;
using FluentMigrator.Expressions;
using FluentMigrator.Runner;
using FluentMigrator.Runner.Initialization;
using MobileClientXT.Foundation;

namespace MobileClientXT.Migration
{
    [Migration(20181004133902)]
    public class Migration20181004133902 : FluentMigrator.Migration
    {

        /// <summary>
        /// Update information and sqlcommands
        /// </summary>
        public override void Up()
        {
            // Unlike the remark columns on BETRIEBE, this type gives no SEGMENT SIZE, so the
            // database's own default applies.
            Alter.Table("RECHTSNORM_TEXTE")
                .AddColumn("TEXT_CONTENT").AsCustom("BLOB SUB_TYPE TEXT");
        }

        public override void Down()
        {

        }
    }
}
