/*
 * Creates two separate single-column indexes on TERMINE, over IS_ERLEDIGT and TERMINART; neither
 * is given a name, so FluentMigrator derives one.
 */
using System;
using System.Linq;

using FluentMigrator;

namespace MobileClientXT.Migration
{
    [Migration(20150220141614)]
    public class Migration20150220141614 : FluentMigrator.Migration {
        public override void Up()
        {
            Create.Index()
                .OnTable("TERMINE")
                .OnColumn("IS_ERLEDIGT");

            Create.Index()
                .OnTable("TERMINE")
                .OnColumn("TERMINART");
        }

        public override void Down()
        {
                
        }
    }
}
