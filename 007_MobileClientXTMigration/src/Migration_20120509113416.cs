/*
 * Adds five columns to SORTIMENTS_POSITIONEN and three to the BEFUNDE table created by migration
 * 20120502091849; Down removes exactly these eight columns.
 */
using FluentMigrator;


namespace MobileClientXT.Migration
{
	[Migration(20120509113416)]
	public class Migration_20120509113416 : FluentMigrator.Migration
	{
		public override void Up()
		{
			// The four IS_ flags are Int16 with default 0, so new rows that leave them out get 0.
			this.Alter.Table("SORTIMENTS_POSITIONEN")
				.AddColumn("IS_HERSTELLUNG").AsInt16().WithDefaultValue(0);
			this.Alter.Table("SORTIMENTS_POSITIONEN")
				.AddColumn("IS_INVERKEHRBRINGER").AsInt16().WithDefaultValue(0);
			this.Alter.Table("SORTIMENTS_POSITIONEN")
				.AddColumn("IS_DRITTLAND").AsInt16().WithDefaultValue(0);
			this.Alter.Table("SORTIMENTS_POSITIONEN")
				.AddColumn("IS_IMPORT").AsInt16().WithDefaultValue(0);
			this.Alter.Table("SORTIMENTS_POSITIONEN")
				.AddColumn("TIERARTEN").AsString(256);

			// These columns extend BEFUNDE, so this migration has to run after the one that
			// creates that table, and its higher version number ensures that.
			this.Alter.Table("BEFUNDE")
				.AddColumn("BEW_DEKL_GEHALT").AsString(2048);
			this.Alter.Table("BEFUNDE")
				.AddColumn("ERGEBNIS").AsString(256);
			this.Alter.Table("BEFUNDE")
				.AddColumn("EINHEIT_DEKL_GEHALT").AsString(64);
		}

		public override void Down()
		{
			// Each Delete.Column matches one AddColumn in Up, so rolling back leaves both tables
			// with the columns they had before this version, and any values in them are lost.
			this.Delete.Column("IS_HERSTELLUNG").FromTable("SORTIMENTS_POSITIONEN");
			this.Delete.Column("IS_INVERKEHRBRINGER").FromTable("SORTIMENTS_POSITIONEN");
			this.Delete.Column("IS_DRITTLAND").FromTable("SORTIMENTS_POSITIONEN");
			this.Delete.Column("IS_IMPORT").FromTable("SORTIMENTS_POSITIONEN");
			this.Delete.Column("TIERARTEN").FromTable("SORTIMENTS_POSITIONEN");

			this.Delete.Column("BEW_DEKL_GEHALT").FromTable("BEFUNDE");
			this.Delete.Column("ERGEBNIS").FromTable("BEFUNDE");
			this.Delete.Column("EINHEIT_DEKL_GEHALT").FromTable("BEFUNDE");
		}
	}
}
