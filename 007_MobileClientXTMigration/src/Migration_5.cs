/*
 * Renames the row seeded by the previous migration, setting NAME and SHORTNAME, and finds it by
 * its ID.
 */
using System.Linq;
using MobileClientXT.Foundation;
using FluentMigrator;

namespace MobileClientXT.Migration
{
	[Migration(20110419113318)]
	public class Migration_5 : FluentMigrator.Migration
	{
		public override void Up ()
		{
            Update.Table("CAT_ENTNAHMEPLATZARTEN").Set(new { SHORTNAME = "Gesamte Betriebsstätte", NAME = "Gesamte Betriebsstätte" }).Where(new { ID = "2DC807CD48E7457E87B98A680C85922F" });
		}

		/// <summary>
		/// Down is empty, so rolling back keeps the new names.
		/// </summary>
		public override void Down ()
		{			
		}
	}
}
