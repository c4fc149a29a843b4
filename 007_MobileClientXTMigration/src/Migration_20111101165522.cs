/*
 * Adds phone and fax columns to ACCOUNTS. It also adds thirteen columns to LM_KONTROLLEN in two
 * parallel groups, VERANTW_ and GEWERBET_, plus ANZAHL_ANLAGEN. Every column is nullable with no
 * default, so existing rows read NULL. Down deletes each column Up adds, one statement per column.
 */
using System.Xml.Serialization;
using System.Xml.Schema;

using FluentMigrator;

using MobileClientXT.Migration;
using MobileClientXT.Foundation;


namespace MobileClientXT.Migration
{
	[Migration(20111101165522L)]
	public class Migration_20111101165522 : FluentMigrator.Migration
	{
		public override void Up()
		{
		    this.Alter
				.Table("ACCOUNTS")
				.AddColumn("PERSONAL_TELEFON").AsString(48);
		    this.Alter
				.Table("ACCOUNTS")
				.AddColumn("PERSONAL_FAX").AsString(48);

		    this.Alter
				.Table("LM_KONTROLLEN")
				.AddColumn("VERANTW_FUNKTION").AsString(48);
		    // The GEBDATUM columns are 32-character strings, not date types, so values are stored
		    // as free text and the database does no date checking or ordering on them.
		    this.Alter
				.Table("LM_KONTROLLEN")
				.AddColumn("VERANTW_GEBDATUM").AsString(32);
		    this.Alter
				.Table("LM_KONTROLLEN")
				.AddColumn("VERANTW_GEBORT").AsString(48);
		    this.Alter
				.Table("LM_KONTROLLEN")
				.AddColumn("VERANTW_ANSCHRIFT").AsString(64);
		    this.Alter
				.Table("LM_KONTROLLEN")
				.AddColumn("VERANTW_TELEFON").AsString(32);
		    // The ANGABENUNVERAENDERT columns are Int16, the same type the schema uses for its
		    // DELETED columns.
		    this.Alter
				.Table("LM_KONTROLLEN")
				.AddColumn("VERANTW_ANGABENUNVERAENDERT").AsInt16();
		    // The GEWERBET_ group mirrors the VERANTW_ group, except that FUNKTION is replaced by
		    // the two name columns VNAME and NNAME.
		    this.Alter
				.Table("LM_KONTROLLEN")
				.AddColumn("GEWERBET_VNAME").AsString(48);
		    this.Alter
				.Table("LM_KONTROLLEN")
				.AddColumn("GEWERBET_NNAME").AsString(48);
		    this.Alter
				.Table("LM_KONTROLLEN")
				.AddColumn("GEWERBET_GEBDATUM").AsString(32);
		    this.Alter
				.Table("LM_KONTROLLEN")
				.AddColumn("GEWERBET_GEBORT").AsString(48);
		    this.Alter
				.Table("LM_KONTROLLEN")
				.AddColumn("GEWERBET_ANSCHRIFT").AsString(64);
		    this.Alter
				.Table("LM_KONTROLLEN")
				.AddColumn("GEWERBET_TELEFON").AsString(32);
		    this.Alter
				.Table("LM_KONTROLLEN")
				.AddColumn("GEWERBET_ANGABENUNVERAENDERT").AsInt16();
		    // ANZAHL_ANLAGEN is Int16, so it holds values up to 32767.
		    this.Alter
				.Table("LM_KONTROLLEN")
				.AddColumn("ANZAHL_ANLAGEN").AsInt16();
		}

		public override void Down()
		{
		    // Each added column needs its own delete here. A column missing from this list would
		    // survive a rollback, and a later rerun of Up would fail on it.
		    this.Delete
				.Column("PERSONAL_TELEFON")
				.FromTable("ACCOUNTS");
		    this.Delete
				.Column("PERSONAL_FAX")
				.FromTable("ACCOUNTS");

		    this.Delete
				.Column("VERANTW_FUNKTION")
				.FromTable("LM_KONTROLLEN");
		    this.Delete
				.Column("VERANTW_GEBDATUM")
				.FromTable("LM_KONTROLLEN");
		    this.Delete
				.Column("VERANTW_GEBORT")
				.FromTable("LM_KONTROLLEN");
		    this.Delete
				.Column("VERANTW_ANSCHRIFT")
				.FromTable("LM_KONTROLLEN");
		    this.Delete
				.Column("VERANTW_TELEFON")
				.FromTable("LM_KONTROLLEN");
		    this.Delete
				.Column("VERANTW_ANGABENUNVERAENDERT")
				.FromTable("LM_KONTROLLEN");
		    this.Delete
				.Column("GEWERBET_VNAME")
				.FromTable("LM_KONTROLLEN");
		    this.Delete
				.Column("GEWERBET_NNAME")
				.FromTable("LM_KONTROLLEN");
		    this.Delete
				.Column("GEWERBET_GEBDATUM")
				.FromTable("LM_KONTROLLEN");
		    this.Delete
				.Column("GEWERBET_GEBORT")
				.FromTable("LM_KONTROLLEN");
		    this.Delete
				.Column("GEWERBET_ANSCHRIFT")
				.FromTable("LM_KONTROLLEN");
		    this.Delete
				.Column("GEWERBET_TELEFON")
				.FromTable("LM_KONTROLLEN");
		    this.Delete
				.Column("GEWERBET_ANGABENUNVERAENDERT")
				.FromTable("LM_KONTROLLEN");
		    this.Delete
				.Column("ANZAHL_ANLAGEN")
				.FromTable("LM_KONTROLLEN");
		}

	}

}
