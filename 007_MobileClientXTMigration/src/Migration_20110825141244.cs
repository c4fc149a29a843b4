/*
 * Adds Int16 columns IS_FRISTRELEVANT to LM_KONTROLLEN and CAT_KONTROLLARTEN, and a double plus an
 * Int16 column to MASSNAHMEN. It creates the catalogue table CAT_BEHOERDEN_PERSONAL and three link
 * tables, each pairing an LM_KONTROLLEN id with a catalogue id. Down drops the four tables first
 * and then removes the added columns.
 */
using System;
using System.Linq;
using System.Xml.Serialization;
using System.Xml.Schema;

using FluentMigrator;

using MobileClientXT.Migration;
using MobileClientXT.Foundation;


namespace MobileClientXT.Migration
{
	[Migration(20110825141244L)]
	public class Migration_20110825141244 : FluentMigrator.Migration
	{
		public override void Up()
		{
			//Konrolle -> FristRelevant
			this.Alter
				.Table("LM_KONTROLLEN")
				.AddColumn("IS_FRISTRELEVANT").AsInt16();
			this.Alter
				.Table("CAT_KONTROLLARTEN")
				.AddColumn("IS_FRISTRELEVANT").AsInt16();
			//Massnahme -> VerwarnGeld
			this.Alter
				.Table("MASSNAHMEN")
				.AddColumn("VERWARNGELD").AsDouble();
			// Neither MASSNAHMEN column has a default, so existing rows get NULL in VERWARNGELD
			// and IS_VERWARNGELD_BEZAHLT.
			this.Alter
				.Table("MASSNAHMEN")
				.AddColumn("IS_VERWARNGELD_BEZAHLT").AsInt16();
			 //Behoerdenpersonal
		    this.Create
				.Table("CAT_BEHOERDEN_PERSONAL")
				.WithColumn("ID").AsString(32).NotNullable().PrimaryKey()
				.WithColumn("NAME").AsString(255)
				.WithColumn("SHORTNAME").AsString(128)
				.WithColumn("CODE").AsString(128).NotNullable()
				.WithColumn("EXTERNALID").AsInt64().NotNullable()
				.WithColumn("POS").AsInt32().WithDefaultValue(-1)
				.WithColumn("DELETED").AsInt16().WithDefaultValue(0)
				.WithColumn("CREATED_ON").AsDateTime()
				.WithColumn("UPDATED_ON").AsDateTime();
			// Unlike every other index in this file, this index on the NOT NULL CODE column is
			// declared without a name.
			this.Create
				.Index()
				.OnTable("CAT_BEHOERDEN_PERSONAL")
				.OnColumn("CODE");
			// EXTERNALID is a NOT NULL Int64. This index is not unique, so the database itself
			// does not enforce distinct external ids.
			this.Create
				.Index("IX_CAT_BEHOERDEN_PERSONAL_EXID")
				.OnTable("CAT_BEHOERDEN_PERSONAL")
				.OnColumn("EXTERNALID");

			//Kontrolle -> LmkSchwerpunkte
			 this.Create
				.Table("LM_KONTROLLEN_CAT_LMKSCHW")
				.WithColumn("LM_KONTROLLEN_ID").AsString(32)
				.WithColumn("CAT_LMK_SCHWERPUNKTE_ID").AsString(32);
			// The link tables have no primary key or foreign keys and nullable id columns. Each
			// side gets its own index so rows can be found by either id.
			this.Create
				.Index("IX_LM_KONTROLLEN_CAT_LMKS_1")
				.OnTable("LM_KONTROLLEN_CAT_LMKSCHW")
				.OnColumn("LM_KONTROLLEN_ID");
			this.Create
				.Index("IX_LM_KONTROLLEN_CAT_LMKS_2")
				.OnTable("LM_KONTROLLEN_CAT_LMKSCHW")
				.OnColumn("CAT_LMK_SCHWERPUNKTE_ID");

			//Kontrolle -> Merkblaetter
			this.Create
				.Table("LM_KONTROLLEN_CAT_MERKB")
				.WithColumn("LM_KONTROLLEN_ID").AsString(32)
				.WithColumn("CAT_MERKBLAETTER_ID").AsString(32);
			this.Create
				.Index("IX_LM_KONTROLLEN_CAT_MERKB_1")
				.OnTable("LM_KONTROLLEN_CAT_MERKB")
				.OnColumn("LM_KONTROLLEN_ID");
			this.Create
				.Index("IX_LM_KONTROLLEN_CAT_MERKB_2")
				.OnTable("LM_KONTROLLEN_CAT_MERKB")
				.OnColumn("CAT_MERKBLAETTER_ID");

			//Kontrolle -> Behoerdenpersonal
		    this.Create
				.Table("LM_KONTROLLEN_CAT_BEPER")
				.WithColumn("LM_KONTROLLEN_ID").AsString(32)
				.WithColumn("CAT_BEHOERDEN_PERSONAL_ID").AsString(32);
			this.Create
				.Index("IX_LM_KONTROLLEN_CAT_BEPER_1")
				.OnTable("LM_KONTROLLEN_CAT_BEPER")
				.OnColumn("LM_KONTROLLEN_ID");
			this.Create
				.Index("IX_LM_KONTROLLEN_CAT_BEPER_2")
				.OnTable("LM_KONTROLLEN_CAT_BEPER")
				.OnColumn("CAT_BEHOERDEN_PERSONAL_ID");
		}

		public override void Down()
		{
		    // Tables are removed first. Dropping each table also drops the indexes created on it
		    // in Up, so no separate index deletes are needed.
		    this.Delete
				.Table("CAT_BEHOERDEN_PERSONAL");
			this.Delete
				.Table("LM_KONTROLLEN_CAT_LMKSCHW");
		    this.Delete
				.Table("LM_KONTROLLEN_CAT_MERKB");
			this.Delete
				.Table("LM_KONTROLLEN_CAT_BEPER");

            // These four deletes reverse the four AddColumn steps of Up; their stored values are
            // lost.
            this.Delete
				.Column("IS_FRISTRELEVANT")
				.FromTable("LM_KONTROLLEN");
		    this.Delete
				.Column("IS_FRISTRELEVANT")
				.FromTable("CAT_KONTROLLARTEN");
		    this.Delete
				.Column("VERWARNGELD")
				.FromTable("MASSNAHMEN");
		    this.Delete
				.Column("IS_VERWARNGELD_BEZAHLT")
				.FromTable("MASSNAHMEN");
		}

	}

}
