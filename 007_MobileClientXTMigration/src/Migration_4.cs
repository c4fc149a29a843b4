/*
 * Seeds one fixed row into CAT_ENTNAHMEPLATZARTEN, so that table must already exist when this
 * runs. Down removes the row again by its ID alone.
 */
using MobileClientXT.Foundation;
using FluentMigrator;

namespace MobileClientXT.Migration
{
	[Migration(20110418113500)]
	public class Migration_4 : FluentMigrator.Migration
	{
		public override void Up ()
		{
            // EXTERNALID and both timestamps are passed as strings, so the database has to convert
            // them to the column types. The ID stays fixed so that later migrations can target
            // this row.
            Insert
                .IntoTable("CAT_ENTNAHMEPLATZARTEN")
                .Row(
                    new
                    {
                        ID = "2DC807CD48E7457E87B98A680C85922F",
                        EXTERNALID = "0",
                        DELETED = 0,
                        NAME = "Alle Kontrollbereiche",
                        SHORTNAME = "Alle Kontrollbereiche",
                        CREATED_ON = "2011-04-18 11:38:00",
                        UPDATED_ON = "2011-04-18 11:38:00"
                    }
                );
		}

		public override void Down ()
		{
            // Only the ID is used to match, so the row is removed even if its other values have
            // changed since the insert.
            Delete                 
                .FromTable("CAT_ENTNAHMEPLATZARTEN")
                .Row(
                    new
                    {
                        ID = "2DC807CD48E7457E87B98A680C85922F",

                    }
                );			
		}
	}
}
