/*
 * Adds an ADV_CODE string column of up to 10 characters to CAT_HYG_TIERART and then to
 * CAT_HYG_MATERIAL; both tables must already exist.
 */
namespace MobileClientXT.Migration
{
    using FluentMigrator;

    [Migration(20180226152950)]
    public class Migration20180226152950 : Migration
    {
        public override void Up()
        {
          Alter.Table("CAT_HYG_TIERART")
            .AddColumn("ADV_CODE").AsString(10);

          Alter.Table("CAT_HYG_MATERIAL")
            .AddColumn("ADV_CODE").AsString(10);
        }

        public override void Down()
        {
        }
    }
}
