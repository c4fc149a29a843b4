/*
 * Creates the full starting schema as one FluentMigrator migration, numbered 199. It builds a set
 * of lookup catalogs that share the same ID, NAME, SHORTNAME, CODE, EXTERNALID, DELETED and
 * timestamp columns, the business tables that point into those catalogs, and three two-column link
 * tables. Up declares each table before its indexes, and FluentMigrator runs these expressions in
 * the order they were declared, so every index follows the table it names. References between
 * tables are plain string columns of up to 32 characters, shaped like the string primary keys; no
 * foreign key constraints are declared, so the database does not check that a referenced row
 * exists. Every table except the three link tables carries an integer DELETED column defaulting to
 * 0, plus CREATED_ON and UPDATED_ON with no declared default.
 */
using FluentMigrator;

namespace MobileClientXT.Migration
{
	/// <summary>
	/// 199 is the version FluentMigrator records in its version table once Up succeeds. A database
	/// that already has 199 recorded skips this class, so changes to Up reach only databases
	/// migrated from scratch. A different number would make such databases run Up again and try to
	/// create tables that already exist.
	/// </summary>
	[Migration(199)]
	public class InitialMigration : FluentMigrator.Migration
	{
		/// <summary>
		/// Each Create call only queues an expression, and the runner executes the queue in
		/// declaration order. Because a Create.Index needs its table to exist, every index block is
		/// placed after its Create.Table; moving an index above its table would make it fail on a
		/// missing table.
		/// </summary>
		public override void Up()
		{
			#region ACCOUNTS

			// ID is the only column declared NotNullable, and DELETED is the only one with a
			// default, so an insert may leave every other column out. The string sizes are hard
			// limits: AMT_POSTLEITZAHL holds at most 5 characters, so "12345" fits but a
			// six-character value does not. LM_PROBENAHMEN.ACCOUNTS_ID is a 32-character string
			// shaped to hold this table's ID.
			Create.Table("ACCOUNTS")
				.WithColumn("ID").AsString(32).NotNullable().PrimaryKey()
				.WithColumn("HASH").AsString(32)
				.WithColumn("REMOTEUSERNAME").AsString(48)
				.WithColumn("REMOTEDOMAIN").AsString(48)
				.WithColumn("AMT_BEZEICHNUNG").AsString(64)
				.WithColumn("AMT_STRASSE").AsString(64)
				.WithColumn("AMT_HAUSNUMMER").AsString(16)
				.WithColumn("AMT_ZUSATZBEZEICHNUNG").AsString(64)
				.WithColumn("AMT_ORT").AsString(48)
				.WithColumn("AMT_POSTLEITZAHL").AsString(5)
				.WithColumn("AMT_TELEFON").AsString(32)
				.WithColumn("AMT_EMAIL").AsString(48)
				.WithColumn("PERSONAL_VORNAME").AsString(32)
				.WithColumn("PERSONAL_NACHNAME").AsString(32)
				.WithColumn("PERSONAL_DIENSTSTELLUNG").AsString(32)
				.WithColumn("PERSONAL_EMAIL").AsString(48)
				.WithColumn("PERSONAL_NUMMER").AsString(32)
				.WithColumn("DELETED").AsInt32().WithDefaultValue(0)
				.WithColumn("CREATED_ON").AsDateTime()
				.WithColumn("UPDATED_ON").AsDateTime();

			// The index on HASH is not unique, so two accounts may hold the same HASH value, and a
			// lookup by HASH can return more than one row.
			Create.Index("ACCOUNTS_INDEX01").OnTable("ACCOUNTS").OnColumn("HASH");
			#endregion

			#region ATTACHED_DOCUMENTS
			// CONTENT passes its type string through AsCustom unchanged, which bypasses
			// FluentMigrator's type mapping, so this table can be created only on a database that
			// accepts that blob declaration. The same string is reused for
			// CAT_CHECKLISTS.DEFINITION and LM_PROBENAHMEN.EXTENDED_PROPERTIES. Rows here reach
			// LM_PROBENAHMEN only through the LM_PROBENAHMEN_DOCUMENTS link table at the end of
			// Up.
			Create.Table("ATTACHED_DOCUMENTS")
				.WithColumn("ID").AsString(32).NotNullable().PrimaryKey()
				.WithColumn("NAME").AsString(64)
				.WithColumn("CONTENT").AsCustom("BLOB SUB_TYPE  BINARY SEGMENT SIZE 1024")
				.WithColumn("REMARK").AsString(2000)
				.WithColumn("DOCUMENT_CLASS").AsInt32()
				.WithColumn("DOCUMENT_FORMAT").AsInt32()
				.WithColumn("SOURCE_EXTENSION").AsString(64) //(string) extension of the document
				.WithColumn("DELETED").AsInt32().WithDefaultValue(0)
				.WithColumn("CREATED_ON").AsDateTime()
				.WithColumn("UPDATED_ON").AsDateTime();

			// DOCUMENT_CLASS is indexed without uniqueness, so any number of documents may share
			// one class value.
			Create.Index("ATTACHED_DOCUMENTS_INDEX01").OnTable("ATTACHED_DOCUMENTS").OnColumn("DOCUMENT_CLASS");
			#endregion

			#region BETRIEBE
			// RECHTSWERT, HOCHWERT, X_WERT and Y_WERT are NUMERIC(18) with no scale, which in SQL
			// means scale 0. They hold whole numbers of up to 18 digits, so a value such as
			// 3456789.25 keeps no fractional part. K_ANZ, P_ANZ, W_ANZ, IS_FAVORITE, KONTROLLFRIST
			// and K_FRIST_EINHEIT default to 0, while the date columns have no default.
			// CAT_RISIKO_BEURTEILUNGSARTEN_ID is shaped to hold an ID from that catalog.
			Create.Table("BETRIEBE")
				.WithColumn("ID").AsString(32).NotNullable().PrimaryKey()
				.WithColumn("BEZEICHNUNG").AsString(255)
				.WithColumn("ZUS_BEZEICHNUNG").AsString(255)
				.WithColumn("STRASSE").AsString(255)
				.WithColumn("HAUSNR").AsString(255)
				.WithColumn("PLZ").AsString(64)
				.WithColumn("ORT").AsString(128)
				.WithColumn("ORTSTEIL").AsString(128)
				.WithColumn("NNAME").AsString(128)
				.WithColumn("VNAME").AsString(128)
				.WithColumn("LETZTE_PROBE").AsDateTime()
				.WithColumn("LETZTE_KONTROLLE").AsDateTime()
				.WithColumn("LETZTE_KONTROLLE_ART").AsString(255)
				.WithColumn("NAECHSTE_KONTROLLE").AsDateTime()
				.WithColumn("RUHETAGE").AsString(128)
				.WithColumn("OEFFNUNGSZEITEN").AsString(128)
				.WithColumn("TELEFON").AsString(128)
				.WithColumn("TELEFAX").AsString(128)
				.WithColumn("K_ANZ").AsInt32().WithDefaultValue(0)
				.WithColumn("P_ANZ").AsInt32().WithDefaultValue(0)
				.WithColumn("W_ANZ").AsInt32().WithDefaultValue(0)
				.WithColumn("IS_FAVORITE").AsInt32().WithDefaultValue(0)
				.WithColumn("BEMERKUNG").AsString(4000)
				.WithColumn("UEB_BEZIRK").AsString(32)
				.WithColumn("EMAIL").AsString(128)
				.WithColumn("RISIKOKLASSE").AsString(32)
				.WithColumn("KONTROLLFRIST").AsInt32().WithDefaultValue(0)
				.WithColumn("K_FRIST_EINHEIT").AsInt32().WithDefaultValue(0)
				.WithColumn("RECHTSWERT").AsCustom("NUMERIC(18)")
				.WithColumn("HOCHWERT").AsCustom("NUMERIC(18)")
				.WithColumn("BETRIEB_NR").AsString(255)
				.WithColumn("X_WERT").AsCustom("NUMERIC(18)")
				.WithColumn("Y_WERT").AsCustom("NUMERIC(18)")
				.WithColumn("DELETED").AsInt32().WithDefaultValue(0)
				.WithColumn("CREATED_ON").AsDateTime()
				.WithColumn("UPDATED_ON").AsDateTime()
				.WithColumn("VERANTWORTLICHER_NNAME").AsString(64)
				.WithColumn("VERANTWORTLICHER_VNAME").AsString(64)
				.WithColumn("EXTERNALID").AsString(32)
			    .WithColumn("CAT_RISIKO_BEURTEILUNGSARTEN_ID").AsString(32);

			// EXTERNALID on this table is a 32-character string under a plain index. In the
			// catalogs it is a 64-bit integer under a unique index, so here duplicate EXTERNALID
			// values are accepted.
			Create.Index("BETRIEBE_INDEX01").OnTable("BETRIEBE").OnColumn("EXTERNALID");
			#endregion

			#region BETRIEBSARTEN

			// BETRIEBE_ID, CAT_BETRIEBSARTEN_ID and CAT_FACHBEREICHE_ID are 32-character strings
			// shaped like the IDs of BETRIEBE and of those two catalogs. Nothing here makes
			// BETRIEBE_ID unique, so one BETRIEBE row can have many rows in this table.
			// HAUPTBETRIEBSART, SAISONBETRIEB and IS_RISIKOBA default to 0, and RISIKO_BASISPUNKTE
			// is a double, so it can hold fractions.
			Create.Table("BETRIEBSARTEN")
				.WithColumn("ID").AsString(32).NotNullable().PrimaryKey()
				.WithColumn("BETRIEBE_ID").AsString(32)
				.WithColumn("CAT_BETRIEBSARTEN_ID").AsString(32)
				.WithColumn("CAT_FACHBEREICHE_ID").AsString(32)
				.WithColumn("NAME").AsString(128)
				.WithColumn("HAUPTBETRIEBSART").AsInt32().WithDefaultValue(0)
				.WithColumn("ANMELDUNG").AsDateTime()
				.WithColumn("ABMELDUNG").AsDateTime()
				.WithColumn("SAISONBETRIEB").AsInt32().WithDefaultValue(0)
				.WithColumn("BEMERKUNG").AsString(255)
				.WithColumn("DELETED").AsInt32().WithDefaultValue(0)
				.WithColumn("CREATED_ON").AsDateTime()
				.WithColumn("UPDATED_ON").AsDateTime()
				.WithColumn("IS_RISIKOBA").AsInt32().WithDefaultValue(0)
				.WithColumn("RISIKO_BASISPUNKTE").AsDouble();

			// DELETED is the only column indexed on this table, so it serves queries that filter
			// on it, such as DELETED = 0 for rows inserted without setting it.
			Create.Index("BETRIEBSARTEN_INDEX01").OnTable("BETRIEBSARTEN").OnColumn("DELETED");
			#endregion

			#region CAT_ANGEBOTSFORMEN
			// This is the first of the lookup catalogs. Each catalog is declared with the same
			// eight leading columns, and a few add more at the end. Each catalog then gets the
			// same three indexes on EXTERNALID, CODE and DELETED, so changing that pattern means
			// editing every catalog block. LM_PROBENAHMEN.CAT_ANGEBOTSFORMEN_ID is shaped to hold
			// IDs from this table.
			Create.Table("CAT_ANGEBOTSFORMEN")
				.WithColumn("ID").AsString(32).NotNullable().PrimaryKey()
				.WithColumn("NAME").AsString(255)
				.WithColumn("SHORTNAME").AsString(128)
				.WithColumn("CODE").AsString(128)
				.WithColumn("EXTERNALID").AsInt64()	
				.WithColumn("DELETED").AsInt32().WithDefaultValue(0)
				.WithColumn("CREATED_ON").AsDateTime()
				.WithColumn("UPDATED_ON").AsDateTime();

			// INDEX01 is unique, so two rows of this catalog cannot carry the same non-null
			// EXTERNALID. Inserting a second row with an EXTERNALID that already exists fails with
			// a unique-key violation instead of creating a duplicate.
			Create.Index("CAT_ANGEBOTSFORMEN_INDEX01")
				.OnTable("CAT_ANGEBOTSFORMEN")
				.OnColumn("EXTERNALID")
				.Ascending()
				.WithOptions().Unique();

			// CODE is indexed but not unique, so two entries may share a CODE value and a lookup
			// by CODE can return several rows.
			Create.Index("CAT_ANGEBOTSFORMEN_INDEX02").OnTable("CAT_ANGEBOTSFORMEN").OnColumn("CODE");

			// Indexing DELETED lets queries that filter on it use an index; rows inserted without
			// a DELETED value hold 0.
			Create.Index("CAT_ANGEBOTSFORMEN_INDEX03").OnTable("CAT_ANGEBOTSFORMEN").OnColumn("DELETED");
			#endregion

			#region CAT_AUSZEICHNUNGEN
			// No column on LM_PROBENAHMEN points here. IDs from this catalog appear only in the
			// LM_PROBENAHMEN_CAT_AUSZ link table, so one LM_PROBENAHMEN row can refer to any
			// number of entries.
			Create.Table("CAT_AUSZEICHNUNGEN")
				.WithColumn("ID").AsString(32).NotNullable().PrimaryKey()
				.WithColumn("NAME").AsString(255)
				.WithColumn("SHORTNAME").AsString(128)
				.WithColumn("CODE").AsString(128)
				.WithColumn("EXTERNALID").AsInt64()	
				.WithColumn("DELETED").AsInt32().WithDefaultValue(0)
				.WithColumn("CREATED_ON").AsDateTime()
				.WithColumn("UPDATED_ON").AsDateTime();

			// Index names carry the table name as prefix, and a later migration that drops or
			// alters one of these indexes has to use exactly that name.
			Create.Index("CAT_AUSZEICHNUNGEN_INDEX01")
				.OnTable("CAT_AUSZEICHNUNGEN")
				.OnColumn("EXTERNALID")
				.Ascending()
				.WithOptions().Unique();

			Create.Index("CAT_AUSZEICHNUNGEN_INDEX02").OnTable("CAT_AUSZEICHNUNGEN").OnColumn("CODE");

			Create.Index("CAT_AUSZEICHNUNGEN_INDEX03").OnTable("CAT_AUSZEICHNUNGEN").OnColumn("DELETED");
			#endregion

			#region CAT_BETRIEBSARTEN
			// IDs from this catalog fill BETRIEBSARTEN.CAT_BETRIEBSARTEN_ID. The two are tied only
			// by a matching 32-character string value, with no constraint between them.
			Create.Table("CAT_BETRIEBSARTEN")
				.WithColumn("ID").AsString(32).NotNullable().PrimaryKey()
				.WithColumn("NAME").AsString(255)
				.WithColumn("SHORTNAME").AsString(128)
				.WithColumn("CODE").AsString(128)
				.WithColumn("EXTERNALID").AsInt64()	
				.WithColumn("DELETED").AsInt32().WithDefaultValue(0)
				.WithColumn("CREATED_ON").AsDateTime()
				.WithColumn("UPDATED_ON").AsDateTime();

			Create.Index("CAT_BETRIEBSARTEN_INDEX01")
				.OnTable("CAT_BETRIEBSARTEN")
				.OnColumn("EXTERNALID")
				.Ascending()
				.WithOptions().Unique();

			Create.Index("CAT_BETRIEBSARTEN_INDEX02").OnTable("CAT_BETRIEBSARTEN").OnColumn("CODE");

			Create.Index("CAT_BETRIEBSARTEN_INDEX03").OnTable("CAT_BETRIEBSARTEN").OnColumn("DELETED");
			#endregion

			#region CAT_BEZUGSQUELLENARTEN
			// LM_PROBENAHMEN.CAT_BEZUGSQUELLENARTEN_ID is shaped to hold IDs from this catalog.
			Create.Table("CAT_BEZUGSQUELLENARTEN")
				.WithColumn("ID").AsString(32).NotNullable().PrimaryKey()
				.WithColumn("NAME").AsString(255)
				.WithColumn("SHORTNAME").AsString(128)
				.WithColumn("CODE").AsString(128)
				.WithColumn("EXTERNALID").AsInt64()	
				.WithColumn("DELETED").AsInt32().WithDefaultValue(0)
				.WithColumn("CREATED_ON").AsDateTime()
				.WithColumn("UPDATED_ON").AsDateTime();

			Create.Index("CAT_BEZUGSQUELLENARTEN_INDEX01")
				.OnTable("CAT_BEZUGSQUELLENARTEN")
				.OnColumn("EXTERNALID")
				.Ascending()
				.WithOptions().Unique();

			Create.Index("CAT_BEZUGSQUELLENARTEN_INDEX02").OnTable("CAT_BEZUGSQUELLENARTEN").OnColumn("CODE");

			Create.Index("CAT_BEZUGSQUELLENARTEN_INDEX03").OnTable("CAT_BEZUGSQUELLENARTEN").OnColumn("DELETED");
			#endregion

			#region CAT_CHECKLISTS
			// Adds DEFINITION as a binary blob after the shared columns, using the same AsCustom
			// type string as ATTACHED_DOCUMENTS.CONTENT.
			// CAT_RISIKO_BEURTEILUNGSARTEN.CAT_CHECKLISTS_ID is shaped to hold IDs from this
			// table.
			Create.Table("CAT_CHECKLISTS")
				.WithColumn("ID").AsString(32).NotNullable().PrimaryKey()
				.WithColumn("NAME").AsString(255)
				.WithColumn("SHORTNAME").AsString(128)
				.WithColumn("CODE").AsString(128)
				.WithColumn("EXTERNALID").AsInt64()	
				.WithColumn("DELETED").AsInt32().WithDefaultValue(0)
				.WithColumn("CREATED_ON").AsDateTime()
				.WithColumn("UPDATED_ON").AsDateTime()
				.WithColumn("DEFINITION").AsCustom("BLOB SUB_TYPE  BINARY SEGMENT SIZE 1024");

			Create.Index("CAT_CHECKLISTS_INDEX01")
				.OnTable("CAT_CHECKLISTS")
				.OnColumn("EXTERNALID")
				.Ascending()
				.WithOptions().Unique();

			Create.Index("CAT_CHECKLISTS_INDEX02").OnTable("CAT_CHECKLISTS").OnColumn("CODE");

			Create.Index("CAT_CHECKLISTS_INDEX03").OnTable("CAT_CHECKLISTS").OnColumn("DELETED");
			#endregion

			#region CAT_EINHEITEN
			// LM_PROBENAHMEN points into this catalog from two columns, PU_CAT_EINHEITEN_ID and
			// BVM_CAT_EINHEITEN_ID, so one row may refer to two different entries.
			Create.Table("CAT_EINHEITEN")
				.WithColumn("ID").AsString(32).NotNullable().PrimaryKey()
				.WithColumn("NAME").AsString(255)
				.WithColumn("SHORTNAME").AsString(128)
				.WithColumn("CODE").AsString(128)
				.WithColumn("EXTERNALID").AsInt64()	
				.WithColumn("DELETED").AsInt32().WithDefaultValue(0)
				.WithColumn("CREATED_ON").AsDateTime()
				.WithColumn("UPDATED_ON").AsDateTime();

			Create.Index("CAT_EINHEITEN_INDEX01")
				.OnTable("CAT_EINHEITEN")
				.OnColumn("EXTERNALID")
				.Ascending()
				.WithOptions().Unique();

			Create.Index("CAT_EINHEITEN_INDEX02").OnTable("CAT_EINHEITEN").OnColumn("CODE");

			Create.Index("CAT_EINHEITEN_INDEX03").OnTable("CAT_EINHEITEN").OnColumn("DELETED");
			#endregion

			#region CAT_ENTNAHMEPLATZARTEN
			// LM_PROBENAHMEN.CAT_ENTNAHMEPLATZARTEN_ID holds IDs from here, next to a free-text
			// ENTNAHMEPLATZ_BEM of up to 64 characters.
			Create.Table("CAT_ENTNAHMEPLATZARTEN")
				.WithColumn("ID").AsString(32).NotNullable().PrimaryKey()
				.WithColumn("NAME").AsString(255)
				.WithColumn("SHORTNAME").AsString(128)
				.WithColumn("CODE").AsString(128)
				.WithColumn("EXTERNALID").AsInt64()	
				.WithColumn("DELETED").AsInt32().WithDefaultValue(0)
				.WithColumn("CREATED_ON").AsDateTime()
				.WithColumn("UPDATED_ON").AsDateTime();

			Create.Index("CAT_ENTNAHMEPLATZARTEN_INDEX01")
				.OnTable("CAT_ENTNAHMEPLATZARTEN")
				.OnColumn("EXTERNALID")
				.Ascending()
				.WithOptions().Unique();

			Create.Index("CAT_ENTNAHMEPLATZARTEN_INDEX02").OnTable("CAT_ENTNAHMEPLATZARTEN").OnColumn("CODE");

			Create.Index("CAT_ENTNAHMEPLATZARTEN_INDEX03").OnTable("CAT_ENTNAHMEPLATZARTEN").OnColumn("DELETED");

			#endregion

			#region CAT_EXTERNEPROBENKENNUNGEN
			// LM_PROBENAHMEN stores an ID into this catalog and also a separate 64-character
			// EXT_PROBEN_KENNUNG text. The schema does not keep the two columns in step.
			Create.Table("CAT_EXTERNEPROBENKENNUNGEN")
				.WithColumn("ID").AsString(32).NotNullable().PrimaryKey()
				.WithColumn("NAME").AsString(255)
				.WithColumn("SHORTNAME").AsString(128)
				.WithColumn("CODE").AsString(128)
				.WithColumn("EXTERNALID").AsInt64()	
				.WithColumn("DELETED").AsInt32().WithDefaultValue(0)
				.WithColumn("CREATED_ON").AsDateTime()
				.WithColumn("UPDATED_ON").AsDateTime();

			// The index names for this table use the shorter CAT_EXPK prefix instead of the table
			// name, and any later change to these indexes must use these names.
			Create.Index("CAT_EXPK_INDEX01")
				.OnTable("CAT_EXTERNEPROBENKENNUNGEN")
				.OnColumn("EXTERNALID")
				.Ascending()
				.WithOptions().Unique();

			Create.Index("CAT_EXPK_INDEX02").OnTable("CAT_EXTERNEPROBENKENNUNGEN").OnColumn("CODE");

			Create.Index("CAT_EXPK_INDEX03").OnTable("CAT_EXTERNEPROBENKENNUNGEN").OnColumn("DELETED");
			#endregion

			#region CAT_FACHBEREICHE
			// BETRIEBSARTEN.CAT_FACHBEREICHE_ID is shaped to hold IDs from this catalog.
			Create.Table("CAT_FACHBEREICHE")
				.WithColumn("ID").AsString(32).NotNullable().PrimaryKey()
				.WithColumn("NAME").AsString(255)
				.WithColumn("SHORTNAME").AsString(128)
				.WithColumn("CODE").AsString(128)
				.WithColumn("EXTERNALID").AsInt64()	
				.WithColumn("DELETED").AsInt32().WithDefaultValue(0)
				.WithColumn("CREATED_ON").AsDateTime()
				.WithColumn("UPDATED_ON").AsDateTime();

			Create.Index("CAT_FACHBEREICHE_INDEX01")
				.OnTable("CAT_FACHBEREICHE")
				.OnColumn("EXTERNALID")
				.Ascending()
				.WithOptions().Unique();

			Create.Index("CAT_FACHBEREICHE_INDEX02").OnTable("CAT_FACHBEREICHE").OnColumn("CODE");

			Create.Index("CAT_FACHBEREICHE_INDEX03").OnTable("CAT_FACHBEREICHE").OnColumn("DELETED");

			#endregion

			#region CAT_GEBINDE

			// LM_PROBENAHMEN points into this catalog twice, through PU_CAT_GEBINDE_ID and
			// BVM_CAT_GEBINDE_ID.
			Create.Table("CAT_GEBINDE")
				.WithColumn("ID").AsString(32).NotNullable().PrimaryKey()
				.WithColumn("NAME").AsString(255)
				.WithColumn("SHORTNAME").AsString(128)
				.WithColumn("CODE").AsString(128)
				.WithColumn("EXTERNALID").AsInt64()	
				.WithColumn("DELETED").AsInt32().WithDefaultValue(0)
				.WithColumn("CREATED_ON").AsDateTime()
				.WithColumn("UPDATED_ON").AsDateTime();

			Create.Index("CAT_GEBINDE_INDEX01")
				.OnTable("CAT_GEBINDE")
				.OnColumn("EXTERNALID")
				.Ascending()
				.WithOptions().Unique();

			Create.Index("CAT_GEBINDE_INDEX02").OnTable("CAT_GEBINDE").OnColumn("CODE");

			Create.Index("CAT_GEBINDE_INDEX03").OnTable("CAT_GEBINDE").OnColumn("DELETED");

			#endregion

			#region CAT_GZP

			// LM_PROBENAHMEN.CAT_GZP_ID holds IDs from this catalog. The GZP_SIEGELNUMMER column
			// on that table is plain text of up to 50 characters and does not point here.
			Create.Table("CAT_GZP")
				.WithColumn("ID").AsString(32).NotNullable().PrimaryKey()
				.WithColumn("NAME").AsString(255)
				.WithColumn("SHORTNAME").AsString(128)
				.WithColumn("CODE").AsString(128)
				.WithColumn("EXTERNALID").AsInt64()	
				.WithColumn("DELETED").AsInt32().WithDefaultValue(0)
				.WithColumn("CREATED_ON").AsDateTime()
				.WithColumn("UPDATED_ON").AsDateTime();

			Create.Index("CAT_GZP_INDEX01")
				.OnTable("CAT_GZP")
				.OnColumn("EXTERNALID")
				.Ascending()
				.WithOptions().Unique();

			Create.Index("CAT_GZP_INDEX02").OnTable("CAT_GZP").OnColumn("CODE");

			Create.Index("CAT_GZP_INDEX03").OnTable("CAT_GZP").OnColumn("DELETED");

			#endregion

			#region CAT_HALTBARKEITSARTEN
			// As with the external sample catalog, LM_PROBENAHMEN has both
			// CAT_HALTBARKEITSARTEN_ID and a free 64-character HALTBARKEIT text, and the schema
			// does not link them.
			Create.Table("CAT_HALTBARKEITSARTEN")
				.WithColumn("ID").AsString(32).NotNullable().PrimaryKey()
				.WithColumn("NAME").AsString(255)
				.WithColumn("SHORTNAME").AsString(128)
				.WithColumn("CODE").AsString(128)
				.WithColumn("EXTERNALID").AsInt64()	
				.WithColumn("DELETED").AsInt32().WithDefaultValue(0)
				.WithColumn("CREATED_ON").AsDateTime()
				.WithColumn("UPDATED_ON").AsDateTime();

			Create.Index("CAT_HALTBARKEITSARTEN_INDEX01")
				.OnTable("CAT_HALTBARKEITSARTEN")
				.OnColumn("EXTERNALID")
				.Ascending()
				.WithOptions().Unique();

			Create.Index("CAT_HALTBARKEITSARTEN_INDEX02").OnTable("CAT_HALTBARKEITSARTEN").OnColumn("CODE");

			Create.Index("CAT_HALTBARKEITSARTEN_INDEX03").OnTable("CAT_HALTBARKEITSARTEN").OnColumn("DELETED");

			#endregion

			#region CAT_HERKUNFT_ANGABEN
			// LM_PROBENAHMEN.CAT_HERKUNFT_ANGABEN_ID holds IDs from here, alongside CAT_LAENDER_ID
			// and CAT_POSTLEITZAHLEN_ID on the same row.
			Create.Table("CAT_HERKUNFT_ANGABEN")
				.WithColumn("ID").AsString(32).NotNullable().PrimaryKey()
				.WithColumn("NAME").AsString(255)
				.WithColumn("SHORTNAME").AsString(128)
				.WithColumn("CODE").AsString(128)
				.WithColumn("EXTERNALID").AsInt64()	
				.WithColumn("DELETED").AsInt32().WithDefaultValue(0)
				.WithColumn("CREATED_ON").AsDateTime()
				.WithColumn("UPDATED_ON").AsDateTime();

			Create.Index("CAT_HERKUNFT_ANGABEN_INDEX01")
				.OnTable("CAT_HERKUNFT_ANGABEN")
				.OnColumn("EXTERNALID")
				.Ascending()
				.WithOptions().Unique();

			Create.Index("CAT_HERKUNFT_ANGABEN_INDEX02").OnTable("CAT_HERKUNFT_ANGABEN").OnColumn("CODE");

			Create.Index("CAT_HERKUNFT_ANGABEN_INDEX03").OnTable("CAT_HERKUNFT_ANGABEN").OnColumn("DELETED");
			#endregion

			#region CAT_LAENDER
			// LM_PROBENAHMEN.CAT_LAENDER_ID is shaped to hold IDs from this catalog.
			Create.Table("CAT_LAENDER")
				.WithColumn("ID").AsString(32).NotNullable().PrimaryKey()
				.WithColumn("NAME").AsString(255)
				.WithColumn("SHORTNAME").AsString(128)
				.WithColumn("CODE").AsString(128)
				.WithColumn("EXTERNALID").AsInt64()	
				.WithColumn("DELETED").AsInt32().WithDefaultValue(0)
				.WithColumn("CREATED_ON").AsDateTime()
				.WithColumn("UPDATED_ON").AsDateTime();

			Create.Index("CAT_LAENDER_INDEX01")
				.OnTable("CAT_LAENDER")
				.OnColumn("EXTERNALID")
				.Ascending()
				.WithOptions().Unique();

			Create.Index("CAT_LAENDER_INDEX02").OnTable("CAT_LAENDER").OnColumn("CODE");

			Create.Index("CAT_LAENDER_INDEX03").OnTable("CAT_LAENDER").OnColumn("DELETED");
			#endregion

			#region CAT_POSTLEITZAHLEN
			// Adds GKZ8, a string of at most 8 characters, between EXTERNALID and DELETED. It is
			// the only catalog here that gets a fourth index.
			Create.Table("CAT_POSTLEITZAHLEN")
				.WithColumn("ID").AsString(32).NotNullable().PrimaryKey()
				.WithColumn("NAME").AsString(255)
				.WithColumn("SHORTNAME").AsString(128)
				.WithColumn("CODE").AsString(128)
				.WithColumn("EXTERNALID").AsInt64()	
				.WithColumn("GKZ8").AsString(8)
				.WithColumn("DELETED").AsInt32().WithDefaultValue(0)
				.WithColumn("CREATED_ON").AsDateTime()
				.WithColumn("UPDATED_ON").AsDateTime();

			Create.Index("CAT_POSTLEITZAHLEN_INDEX01")
				.OnTable("CAT_POSTLEITZAHLEN")
				.OnColumn("EXTERNALID")
				.Ascending()
				.WithOptions().Unique();

			Create.Index("CAT_POSTLEITZAHLEN_INDEX02").OnTable("CAT_POSTLEITZAHLEN").OnColumn("CODE");

			Create.Index("CAT_POSTLEITZAHLEN_INDEX03").OnTable("CAT_POSTLEITZAHLEN").OnColumn("DELETED");

			// GKZ8 is indexed without uniqueness, so many rows may share one GKZ8 value and a
			// lookup by it can return several rows.
			Create.Index("CAT_POSTLEITZAHLEN_INDEX04").OnTable("CAT_POSTLEITZAHLEN").OnColumn("GKZ8");

			#endregion

			#region CAT_PROBENARTEN
			// LM_PROBENAHMEN.CAT_PROBENARTEN_ID is shaped to hold IDs from this catalog.
			Create.Table("CAT_PROBENARTEN")
				.WithColumn("ID").AsString(32).NotNullable().PrimaryKey()
				.WithColumn("NAME").AsString(255)
				.WithColumn("SHORTNAME").AsString(128)
				.WithColumn("CODE").AsString(128)
				.WithColumn("EXTERNALID").AsInt64()	
				.WithColumn("DELETED").AsInt32().WithDefaultValue(0)
				.WithColumn("CREATED_ON").AsDateTime()
				.WithColumn("UPDATED_ON").AsDateTime();

			Create.Index("CAT_PROBENARTEN_INDEX01")
				.OnTable("CAT_PROBENARTEN")
				.OnColumn("EXTERNALID")
				.Ascending()
				.WithOptions().Unique();
			

			Create.Index("CAT_PROBENARTEN_INDEX02").OnTable("CAT_PROBENARTEN").OnColumn("CODE");

			Create.Index("CAT_PROBENARTEN_INDEX03").OnTable("CAT_PROBENARTEN").OnColumn("DELETED");

			#endregion

			#region CAT_PRODUKTARTEN
			// LM_PROBENAHMEN.CAT_PRODUKTARTEN_ID is shaped to hold IDs from this catalog.
			Create.Table("CAT_PRODUKTARTEN")
				.WithColumn("ID").AsString(32).NotNullable().PrimaryKey()
				.WithColumn("NAME").AsString(255)
				.WithColumn("SHORTNAME").AsString(128)
				.WithColumn("CODE").AsString(128)
				.WithColumn("EXTERNALID").AsInt64()	
				.WithColumn("DELETED").AsInt32().WithDefaultValue(0)
				.WithColumn("CREATED_ON").AsDateTime()
				.WithColumn("UPDATED_ON").AsDateTime();

			Create.Index("CAT_PRODUKTARTEN_INDEX01")
				.OnTable("CAT_PRODUKTARTEN")
				.OnColumn("EXTERNALID")
				.Ascending()
				.WithOptions().Unique();

			Create.Index("CAT_PRODUKTARTEN_INDEX02").OnTable("CAT_PRODUKTARTEN").OnColumn("CODE");

			Create.Index("CAT_PRODUKTARTEN_INDEX03").OnTable("CAT_PRODUKTARTEN").OnColumn("DELETED");
			#endregion

			#region CAT_RISIKO_BUARTEN

			// The region label and the index names use CAT_RISIKO_BUARTEN, but the table is
			// created as CAT_RISIKO_BEURTEILUNGSARTEN, so queries must use the full name. The
			// table adds CAT_CHECKLISTS_ID. BETRIEBE and CAT_RISIKO_KLASSEN both carry a
			// CAT_RISIKO_BEURTEILUNGSARTEN_ID shaped to hold its IDs, so both tables reach the
			// checklist catalog through this one.
			Create.Table("CAT_RISIKO_BEURTEILUNGSARTEN")
				.WithColumn("ID").AsString(32).NotNullable().PrimaryKey()
				.WithColumn("NAME").AsString(255)
				.WithColumn("SHORTNAME").AsString(128)
				.WithColumn("CODE").AsString(128)
				.WithColumn("EXTERNALID").AsInt64()	
				.WithColumn("DELETED").AsInt32().WithDefaultValue(0)
				.WithColumn("CREATED_ON").AsDateTime()
				.WithColumn("UPDATED_ON").AsDateTime()
				.WithColumn("CAT_CHECKLISTS_ID").AsString(32);

			Create.Index("CAT_RISIKO_BUARTEN_INDEX01")
				.OnTable("CAT_RISIKO_BEURTEILUNGSARTEN")
				.OnColumn("EXTERNALID")
				.Ascending()
				.WithOptions().Unique();

			Create.Index("CAT_RISIKO_BUARTEN_INDEX02")
				.OnTable("CAT_RISIKO_BEURTEILUNGSARTEN")
				.OnColumn("CODE");

			Create.Index("CAT_RISIKO_BUARTEN_INDEX03")
				.OnTable("CAT_RISIKO_BEURTEILUNGSARTEN")
				.OnColumn("DELETED");
			#endregion

			#region CAT_RISIKO_KLASSEN

			// Adds FRIST_WERT (integer, default 0), FRIST_EINHEIT (integer with no default, so it
			// gets no value unless the insert sets one), RANGE_END (double) and
			// CAT_RISIKO_BEURTEILUNGSARTEN_ID. That last column lets class rows be grouped under
			// one CAT_RISIKO_BEURTEILUNGSARTEN entry.
			Create.Table("CAT_RISIKO_KLASSEN")
				.WithColumn("ID").AsString(32).NotNullable().PrimaryKey()
				.WithColumn("NAME").AsString(255)
				.WithColumn("SHORTNAME").AsString(128)
				.WithColumn("CODE").AsString(128)
				.WithColumn("EXTERNALID").AsInt64()	
				.WithColumn("DELETED").AsInt32().WithDefaultValue(0)
				.WithColumn("CREATED_ON").AsDateTime()
				.WithColumn("UPDATED_ON").AsDateTime()
				.WithColumn("FRIST_WERT").AsInt32().WithDefaultValue(0)
				.WithColumn("FRIST_EINHEIT").AsInt32()
				.WithColumn("RANGE_END").AsDouble()
				.WithColumn("CAT_RISIKO_BEURTEILUNGSARTEN_ID").AsString(32);

			// EXTERNALID is unique within this catalog as in the others; two classes under
			// different CAT_RISIKO_BEURTEILUNGSARTEN entries still cannot share an EXTERNALID.
			Create.Index("CAT_RISIKO_KLASSEN_INDEX01")
				.OnTable("CAT_RISIKO_KLASSEN")
				.OnColumn("EXTERNALID")
				.Ascending()
				.WithOptions().Unique();

			Create.Index("CAT_RISIKO_KLASSEN_INDEX02")
				.OnTable("CAT_RISIKO_KLASSEN")
				.OnColumn("CODE");

			Create.Index("CAT_RISIKO_KLASSEN_INDEX03")
				.OnTable("CAT_RISIKO_KLASSEN")
				.OnColumn("DELETED");

			#endregion

			#region CAT_UZIELE
			// No column on LM_PROBENAHMEN points here. IDs from this catalog appear only in the
			// LM_PROBENAHMEN_CAT_UZIELE link table.
			Create.Table("CAT_UZIELE")
				.WithColumn("ID").AsString(32).NotNullable().PrimaryKey()
				.WithColumn("NAME").AsString(255)
				.WithColumn("SHORTNAME").AsString(128)
				.WithColumn("CODE").AsString(128)
				.WithColumn("EXTERNALID").AsInt64()	
				.WithColumn("DELETED").AsInt32().WithDefaultValue(0)
				.WithColumn("CREATED_ON").AsDateTime()
				.WithColumn("UPDATED_ON").AsDateTime();

			Create.Index("CAT_UZIELE_INDEX01")
				.OnTable("CAT_UZIELE")
				.OnColumn("EXTERNALID")
				.Ascending()
				.WithOptions().Unique();

			Create.Index("CAT_UZIELE_INDEX02").OnTable("CAT_UZIELE").OnColumn("CODE");

			Create.Index("CAT_UZIELE_INDEX03").OnTable("CAT_UZIELE").OnColumn("DELETED");
			#endregion

			#region CAT_VERARBEITUNGEN

			// LM_PROBENAHMEN.CAT_VERARBEITUNGEN_ID is shaped to hold IDs from this catalog.
			Create.Table("CAT_VERARBEITUNGEN")
				.WithColumn("ID").AsString(32).NotNullable().PrimaryKey()
				.WithColumn("NAME").AsString(255)
				.WithColumn("SHORTNAME").AsString(128)
				.WithColumn("CODE").AsString(128)
				.WithColumn("EXTERNALID").AsInt64()	
				.WithColumn("DELETED").AsInt32().WithDefaultValue(0)
				.WithColumn("CREATED_ON").AsDateTime()
				.WithColumn("UPDATED_ON").AsDateTime();

			Create.Index("CAT_VERARBEITUNGEN_INDEX01")
				.OnTable("CAT_VERARBEITUNGEN")
				.OnColumn("EXTERNALID")
				.Ascending()
				.WithOptions().Unique();

			Create.Index("CAT_VERARBEITUNGEN_INDEX02").OnTable("CAT_VERARBEITUNGEN").OnColumn("CODE");

			Create.Index("CAT_VERARBEITUNGEN_INDEX03").OnTable("CAT_VERARBEITUNGEN").OnColumn("DELETED");
			#endregion

			#region CAT_VERPACKUNGEN

			// LM_PROBENAHMEN.CAT_VERPACKUNGEN_ID is shaped to hold IDs from this catalog.
			Create.Table("CAT_VERPACKUNGEN")
				.WithColumn("ID").AsString(32).NotNullable().PrimaryKey()
				.WithColumn("NAME").AsString(255)
				.WithColumn("SHORTNAME").AsString(128)
				.WithColumn("CODE").AsString(128)
				.WithColumn("EXTERNALID").AsInt64()	
				.WithColumn("DELETED").AsInt32().WithDefaultValue(0)
				.WithColumn("CREATED_ON").AsDateTime()
				.WithColumn("UPDATED_ON").AsDateTime();

			Create.Index("CAT_VERPACKUNGEN_INDEX01")
				.OnTable("CAT_VERPACKUNGEN")
				.OnColumn("EXTERNALID")
				.Ascending()
				.WithOptions().Unique();

			Create.Index("CAT_VERPACKUNGEN_INDEX02").OnTable("CAT_VERPACKUNGEN").OnColumn("CODE");

			Create.Index("CAT_VERPACKUNGEN_INDEX03").OnTable("CAT_VERPACKUNGEN").OnColumn("DELETED");

			#endregion

			#region CAT_ZUS_MC_ANGABEN

			// LM_PROBENAHMEN.CAT_ZUS_MC_ANGABEN_ID, near the end of that table, is shaped to hold
			// IDs from this catalog.
			Create.Table("CAT_ZUS_MC_ANGABEN")
				.WithColumn("ID").AsString(32).NotNullable().PrimaryKey()
				.WithColumn("NAME").AsString(255)
				.WithColumn("SHORTNAME").AsString(128)
				.WithColumn("CODE").AsString(128)
				.WithColumn("EXTERNALID").AsInt64()	
				.WithColumn("DELETED").AsInt32().WithDefaultValue(0)
				.WithColumn("CREATED_ON").AsDateTime()
				.WithColumn("UPDATED_ON").AsDateTime();

			Create.Index("CAT_ZUS_MC_ANGABEN_INDEX01")
				.OnTable("CAT_ZUS_MC_ANGABEN")
				.OnColumn("EXTERNALID")
				.Ascending()
				.WithOptions().Unique();

			Create.Index("CAT_ZUS_MC_ANGABEN_INDEX02").OnTable("CAT_ZUS_MC_ANGABEN").OnColumn("CODE");

			Create.Index("CAT_ZUS_MC_ANGABEN_INDEX03").OnTable("CAT_ZUS_MC_ANGABEN").OnColumn("DELETED");
			#endregion

			#region LM_KONTROLLEN

			// Dated rows tied to BETRIEBE through BETRIEBE_ID. Unlike most tables here, DELETED is
			// not indexed on this table, while BETRIEBE_ID and DATUM are.
			Create.Table("LM_KONTROLLEN")
				.WithColumn("ID").AsString(32).NotNullable().PrimaryKey()
				.WithColumn("BETRIEBE_ID").AsString(32)
				.WithColumn("BEZEICHNUNG").AsString(256)
				.WithColumn("DATUM").AsDateTime()
				.WithColumn("CREATED_ON").AsDateTime()
				.WithColumn("UPDATED_ON").AsDateTime()
				.WithColumn("DELETED").AsInt32().WithDefaultValue(0);

			// Single-column index, so many rows may share one BETRIEBE_ID.
			Create.Index("LM_KONTROLLEN_INDEX01").OnTable("LM_KONTROLLEN").OnColumn("BETRIEBE_ID");
			// A separate index from the BETRIEBE_ID one, with no combined index over both columns,
			// so a query filtering on both can use at most one of them.
			Create.Index("LM_KONTROLLEN_INDEX02").OnTable("LM_KONTROLLEN").OnColumn("DATUM");
			#endregion

			#region LM_PROBENAHMEN

			// Holds both plain values and catalog IDs. The *_CA integer columns sit beside their
			// exact counterparts (for example PU_MENGE_CA beside the double PU_MENGE), and PU_ and
			// BVM_ each have their own Gebinde and Einheiten IDs. The BTR_ columns are narrower
			// than their BETRIEBE sources: a 20-character HAUSNR fits BETRIEBE.HAUSNR (255) but
			// not BTR_HAUSNUMMER (16), and a 6-character PLZ does not fit BTR_POSTLEITZAHL (5).
			Create.Table("LM_PROBENAHMEN")
				.WithColumn("ID").AsString(32).NotNullable().PrimaryKey()
				.WithColumn("BETRIEBE_ID").AsString(32)
				.WithColumn("ACCOUNTS_ID").AsString(32)
				.WithColumn("STATE").AsInt32()
				.WithColumn("BEZEICHNUNG").AsString(256)
				.WithColumn("NR").AsString(50)
				.WithColumn("BEMERKUNG").AsString(4000)
				.WithColumn("DATUM").AsDateTime()

				.WithColumn("EXT_PROBEN_KENNUNG").AsString(64)

				.WithColumn("HALTBARKEIT").AsString(64)

				.WithColumn("DELETED").AsInt32().WithDefaultValue(0)
				.WithColumn("CREATED_ON").AsDateTime()
				.WithColumn("UPDATED_ON").AsDateTime()

				.WithColumn("BQ_BEZEICHNUNG").AsString(64)
				.WithColumn("BQ_STRASSE").AsString(64)
				.WithColumn("BQ_HAUSNUMMER").AsString(16)
				.WithColumn("BQ_ZUSATZBEZEICHNUNG").AsString(48)
				.WithColumn("BQ_ORT").AsString(64)
				.WithColumn("BQ_POSTLEITZAHL").AsString(5)
				.WithColumn("CAT_PROBENARTEN_ID").AsString(32)

				.WithColumn("TRANSMISSION_DATE").AsDateTime()
				.WithColumn("LABOR_NUMMER").AsString(32)
				.WithColumn("LABOR_ADV").AsString(32)
				.WithColumn("NACHPROBE_ZU_NR").AsString(48)
				.WithColumn("EAN_CODE").AsString(20)

				.WithColumn("CAT_PRODUKTARTEN_ID").AsString(32)
				.WithColumn("CAT_ENTNAHMEPLATZARTEN_ID").AsString(32)
				.WithColumn("ENTNAHMEPLATZ_BEM").AsString(64)
								
				.WithColumn("VERANTWORTLICHER_VNAME").AsString(48)
				.WithColumn("VERANTWORTLICHER_NNAME").AsString(48)

				.WithColumn("CAT_GZP_ID").AsString(32)
				.WithColumn("CAT_HALTBARKEITSARTEN_ID").AsString(32)

				.WithColumn("CAT_EXTERNEPROBENKENNUNGEN_ID").AsString(32)

				.WithColumn("LAGER_TEMPERATUR").AsDouble()

				.WithColumn("CAT_VERARBEITUNGEN_ID").AsString(32)
				.WithColumn("CAT_ANGEBOTSFORMEN_ID").AsString(32)
				.WithColumn("ANGEBOTSFORM_BEM").AsString(64)
				.WithColumn("CAT_VERPACKUNGEN_ID").AsString(32)

				.WithColumn("LIEFERSCHEIN_DATUM").AsDateTime()
				.WithColumn("LIEFER_DATUM").AsDateTime()
				.WithColumn("RECHNUNGS_DATUM").AsDateTime()
				.WithColumn("HERSTELLUNGS_DATUM").AsDateTime()

				.WithColumn("CAT_LAENDER_ID").AsString(32)
				.WithColumn("CAT_POSTLEITZAHLEN_ID").AsString(32)
				.WithColumn("CAT_HERKUNFT_ANGABEN_ID").AsString(32)

				.WithColumn("PU_ANZAHL_CA").AsInt32()
				.WithColumn("PU_ANZAHL").AsInt32()
				.WithColumn("PU_CAT_GEBINDE_ID").AsString(32)
				.WithColumn("PU_MENGE_CA").AsInt32()
				.WithColumn("PU_MENGE").AsDouble()
				.WithColumn("PU_CAT_EINHEITEN_ID").AsString(32)

				.WithColumn("BM_ANZAHL_CA").AsInt32()
				.WithColumn("BM_ANZAHL").AsInt32()
				.WithColumn("VM_ANZAHL_CA").AsInt32()
				.WithColumn("VM_ANZAHL").AsInt32()
				.WithColumn("BVM_CAT_GEBINDE_ID").AsString(32)
				.WithColumn("BVM_MENGE_CA").AsInt32()
				.WithColumn("BVM_MENGE").AsDouble()
				.WithColumn("BVM_CAT_EINHEITEN_ID").AsString(32)
				.WithColumn("LOGGER_NR").AsString(32)

				.WithColumn("CAT_BEZUGSQUELLENARTEN_ID").AsString(32)

				.WithColumn("STATE_TEXT").AsString(128)

				.WithColumn("EXTENDED_PROPERTIES").AsCustom("BLOB SUB_TYPE  BINARY SEGMENT SIZE 1024")

				//betrieb snapshot
				.WithColumn("BTR_BEZEICHNUNG").AsString(128)
				.WithColumn("BTR_ZUSATZBEZEICHNUNG").AsString(128)
				.WithColumn("BTR_STRASSE").AsString(128)
				.WithColumn("BTR_HAUSNUMMER").AsString(16)
				.WithColumn("BTR_POSTLEITZAHL").AsString(5)
				.WithColumn("BTR_ORTSTEIL").AsString(128)
				.WithColumn("BTR_ORT").AsString(128)

				.WithColumn("CAT_ZUS_MC_ANGABEN_ID").AsString(32)
				.WithColumn("GZP_SIEGELNUMMER").AsString(50)
				;
			// DELETED gets its own index here, as on the catalogs.
			Create.Index("LM_PROBENAHMEN_INDEX01").OnTable("LM_PROBENAHMEN").OnColumn("DELETED");
			// NR is indexed but not unique, so two rows may carry the same NR and a lookup by NR
			// can return several rows.
			Create.Index("LM_PROBENAHMEN_INDEX02").OnTable("LM_PROBENAHMEN").OnColumn("NR");

			//ZNr Cat_Ausz	m:n
			Create.Table("LM_PROBENAHMEN_CAT_AUSZ")
				.WithColumn("LM_PROBENAHMEN_ID").AsString(32).NotNullable().PrimaryKey()
				.WithColumn("CAT_AUSZEICHNUNGEN_ID").AsString(32).NotNullable().PrimaryKey();

			// Both columns are marked PrimaryKey, which FluentMigrator turns into one composite
			// key over the pair, the same as the CAT_AUSZ link table before it. Each pairing of an
			// LM_PROBENAHMEN ID with a CAT_UZIELE ID can exist once; inserting the same pair again
			// fails.
			Create.Table("LM_PROBENAHMEN_CAT_UZIELE")
				.WithColumn("LM_PROBENAHMEN_ID").AsString(32).NotNullable().PrimaryKey()
				.WithColumn("CAT_UZIELE_ID").AsString(32).NotNullable().PrimaryKey();

			// Composite key over both columns, so a document ID can be linked to many
			// LM_PROBENAHMEN rows and each pairing exists once. With no constraints, the database
			// does not check that either ID exists.
			Create.Table("LM_PROBENAHMEN_DOCUMENTS")
				.WithColumn("LM_PROBENAHMEN_ID").AsString(32).NotNullable().PrimaryKey()
				.WithColumn("ATTACHED_DOCUMENTS_ID").AsString(32).NotNullable().PrimaryKey();
			#endregion

			
		}

		public override void Down()
		{

		}

	}
}
