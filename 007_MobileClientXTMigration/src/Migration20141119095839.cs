/*
 * Applies one forward schema change through FluentMigrator, with every step in Up run in the order
 * written. It creates two catalog tables of identical shape and several two-column link tables
 * tied to SORTIMENTS_POSITIONEN, BETRIEBSPERSONAL and BETRIEBE, and adds columns to the
 * inspection, business and measure tables. Two stored procedures are written as raw SQL so that
 * removing a business's positions, or a sampling's quotas, also clears the rows that depend on
 * them. Existing columns are rebuilt by copying through a temporary column: once for
 * CAT_FUTTERMITTELARTEN_ID, and many times to turn text columns of LM_KONTROLLEN, FM_KONTROLLEN
 * and TAM_KONTROLLEN into text BLOBs. Several steps only work because an earlier step has already
 * run.
 */
using FluentMigrator;


namespace MobileClientXT.Migration
{
    /// <summary>
    /// FluentMigrator orders migrations by this number and records it once Up has succeeded, so a
    /// database that already holds the number skips this class. Changing the number would make
    /// databases that already carry these tables run it again.
    /// </summary>
    [FluentMigrator.Migration(20141119095839)]
	public class Migration20141119095839 : FluentMigrator.Migration
    {
        #region implemented abstract members of Migration

		/// <summary>
		/// Each builder call is queued and executed in sequence. Later steps rely on earlier ones:
		/// an index is dropped before its column, and a column is copied before it is removed.
		/// Reordering lines can therefore fail the run or lose data.
		/// </summary>
		public override void Up()
		{
            // ID is a 32-character primary key. CODE and EXTERNALID are mandatory. POS starts at
            // -1 and DELETED at 0 when no value is given. Name columns and timestamps stay
            // nullable.
            base.Create.Table("CAT_VERTRIEBSORGANISATION")
                .WithColumn("ID").AsString(32).NotNullable().PrimaryKey()
    			.WithColumn("NAME").AsString(255)
    			.WithColumn("SHORTNAME").AsString(128)
    			.WithColumn("CODE").AsString(128).NotNullable()
    			.WithColumn("EXTERNALID").AsInt64().NotNullable()
    			.WithColumn("POS").AsInt32().WithDefaultValue(-1)
    			.WithColumn("DELETED").AsInt16().WithDefaultValue(0)
    			.WithColumn("CREATED_ON").AsDateTime()
    			.WithColumn("UPDATED_ON").AsDateTime();

            // No index name is passed, so FluentMigrator generates one from its naming convention.
            // The index is not unique, so two rows may share a CODE.
            base.Create.Index().OnTable("CAT_VERTRIEBSORGANISATION").OnColumn("CODE");
            // Non-unique as well. Lookups by EXTERNALID use it, but the schema does not stop two
            // rows from carrying the same external id.
            base.Create.Index("IX_CAT_VERTRIEBSORGA_EXID").OnTable("CAT_VERTRIEBSORGANISATION").OnColumn("EXTERNALID");

            // Cafumi erweitern
            base.Alter.Table("CAT_TIERARTEN").AddColumn("AUSWAHL").AsInt16().WithDefaultValue(1);
            // Both catalog tables get the same nullable AUSWAHL small integer with default 1,
            // applied the same way to each.
            base.Alter.Table("CAT_FUTTERMITTELARTEN").AddColumn("AUSWAHL").AsInt16().WithDefaultValue(1);
            
            // UA-Profile -> CAT-UA-Zuordnungstabelle
            base.Create.Table("UAUFTRAGSPROFILE_CAT_UA_EXTID")
                .WithColumn("UA_PROFIL_NAME").AsString(128).NotNullable().PrimaryKey()
                .WithColumn("CAT_UA_EXTERNALID").AsInt64().NotNullable().PrimaryKey();
            
            // The two PrimaryKey() calls form one composite key. Each profile-name/external-id
            // pair can exist only once, while one profile may map to many ids. The two
            // single-column indexes serve lookups starting from either side.
            base.Create.Index("IX_UAROFILE_PROFILNAME").OnTable("UAUFTRAGSPROFILE_CAT_UA_EXTID").OnColumn("UA_PROFIL_NAME");
            base.Create.Index("IX_UAROFILE_EXTERNALID").OnTable("UAUFTRAGSPROFILE_CAT_UA_EXTID").OnColumn("CAT_UA_EXTERNALID");

            // Sortimentspositionen erweitern
            base.Create.Table("SORT_POS_BETRIEBSART")
                .WithColumn("SORTIMENTS_POSITIONEN_ID").AsString(32)
                .WithColumn("BETRIEBSART_ID").AsString(32);
            
            // SORT_POS_BETRIEBSART has no primary key, no NOT NULL and no foreign key, so the
            // schema accepts duplicate or empty pairs. One index per column lets queries start
            // from the position or from the Betriebsart.
            base.Create.Index("IX_SORTPOS_CBETR_1").OnTable("SORT_POS_BETRIEBSART").OnColumn("SORTIMENTS_POSITIONEN_ID");
            base.Create.Index("IX_SORTPOS_CBETR_2").OnTable("SORT_POS_BETRIEBSART").OnColumn("BETRIEBSART_ID");

            // This table and the two after it follow the same two-column link pattern, each paired
            // with an index per column. Together with SORT_POS_BETRIEBSART, they are the four
            // tables cleared by DELETE_SORT_POS_BY_BETRIEB.
            base.Create.Table("SORT_POS_CAT_LAENDER")
                .WithColumn("SORTIMENTS_POSITIONEN_ID").AsString(32)
                .WithColumn("CAT_LAENDER_ID").AsString(32);

            base.Create.Index("IX_SORTPOS_CLAND_1").OnTable("SORT_POS_CAT_LAENDER").OnColumn("SORTIMENTS_POSITIONEN_ID");
            base.Create.Index("IX_SORTPOS_CLAND_2").OnTable("SORT_POS_CAT_LAENDER").OnColumn("CAT_LAENDER_ID");
            
            // Same link pattern, keyed on CAT_TIERARTEN_ID.
            base.Create.Table("SORT_POS_CAT_TIERARTEN")
                .WithColumn("SORTIMENTS_POSITIONEN_ID").AsString(32)
                .WithColumn("CAT_TIERARTEN_ID").AsString(32);

            base.Create.Index("IX_SORTPOS_CTIER_1").OnTable("SORT_POS_CAT_TIERARTEN").OnColumn("SORTIMENTS_POSITIONEN_ID");
            base.Create.Index("IX_SORTPOS_CTIER_2").OnTable("SORT_POS_CAT_TIERARTEN").OnColumn("CAT_TIERARTEN_ID");
            
            // Same link pattern, keyed on CAT_ZUSATZSTOFFE_ID.
            base.Create.Table("SORT_POS_CAT_ZUSATZSTOFFE")
                .WithColumn("SORTIMENTS_POSITIONEN_ID").AsString(32)
                .WithColumn("CAT_ZUSATZSTOFFE_ID").AsString(32);

            base.Create.Index("IX_SORTPOS_CZUS_1").OnTable("SORT_POS_CAT_ZUSATZSTOFFE").OnColumn("SORTIMENTS_POSITIONEN_ID");
            base.Create.Index("IX_SORTPOS_CZUS_2").OnTable("SORT_POS_CAT_ZUSATZSTOFFE").OnColumn("CAT_ZUSATZSTOFFE_ID");

            // The values in the dropped SORTIMENTS_POSITIONEN columns are not copied anywhere
            // first. The new link tables therefore start empty for existing positions.
            base.Delete.Column("IS_HERSTELLUNG").FromTable("SORTIMENTS_POSITIONEN");
            base.Delete.Column("IS_INVERKEHRBRINGER").FromTable("SORTIMENTS_POSITIONEN");
            base.Delete.Column("IS_DRITTLAND").FromTable("SORTIMENTS_POSITIONEN");
            base.Delete.Column("IS_IMPORT").FromTable("SORTIMENTS_POSITIONEN");
            // TIERARTEN goes the same way. Nothing fills SORT_POS_CAT_TIERARTEN from it, so that
            // table starts empty for existing positions.
            base.Delete.Column("TIERARTEN").FromTable("SORTIMENTS_POSITIONEN");

            // New nullable 32-character column, so every existing position holds NULL here until
            // something writes it.
            base.Alter.Table("SORTIMENTS_POSITIONEN").AddColumn("EXTERNAL_ID").AsString(32);
            
            // Recreate CAT_FUTTERMITTELARTEN_ID via a temporary column
            base.Alter.Table("SORTIMENTS_POSITIONEN").AddColumn("TMP_CAFUMIA").AsString(32);
            // Copies every row's value before the column is dropped. Without this copy, the
            // re-added column below would come back empty for all existing positions.
            base.Execute.Sql("UPDATE SORTIMENTS_POSITIONEN SET TMP_CAFUMIA = CAT_FUTTERMITTELARTEN_ID");

            // The index references CAT_FUTTERMITTELARTEN_ID, so it has to go before that column
            // can be deleted. It is rebuilt under the same name once the column exists again.
            base.Delete.Index("IX_SORTIMENTS_POSITIONEN_CFID").OnTable("SORTIMENTS_POSITIONEN");
            
            // From here until the copy-back, the values exist only in TMP_CAFUMIA.
            base.Delete.Column("CAT_FUTTERMITTELARTEN_ID").FromTable("SORTIMENTS_POSITIONEN");
            // The new column carries only its type and length. Any constraint or default the old
            // column had is not re-applied here, and the column now sits after the other columns.
            base.Alter.Table("SORTIMENTS_POSITIONEN").AddColumn("CAT_FUTTERMITTELARTEN_ID").AsString(32);

            // Restores the saved values row by row. Rows that were NULL before stay NULL.
            base.Execute.Sql("UPDATE SORTIMENTS_POSITIONEN SET CAT_FUTTERMITTELARTEN_ID = TMP_CAFUMIA");

            // Safe to drop only now, after the copy-back has run. Moving this line up would
            // discard the saved data.
            base.Delete.Column("TMP_CAFUMIA").FromTable("SORTIMENTS_POSITIONEN");

            // Reuses the name freed by the earlier Delete.Index; creating it before that drop
            // would clash. The procedure that follows first clears the four link tables, joining
            // through SORTIMENTS_POSITIONEN by BETRIEBE_ID, and only then deletes the positions.
            // If the positions were deleted first, those joins would find nothing and the link
            // rows would stay. RECREATE replaces an existing procedure of that name instead of
            // failing.
            base.Create.Index("IX_SORTIMENTS_POSITIONEN_CFID").OnTable("SORTIMENTS_POSITIONEN").OnColumn("CAT_FUTTERMITTELARTEN_ID");

            // Alle SortPos-Abhängigen Connections löschen (bei Delete-SortPos)
            base.Execute.Sql("RECREATE PROCEDURE DELETE_SORT_POS_BY_BETRIEB ( BETR_ID VARCHAR(32)) " +
                "AS " +
                "BEGIN " +
                "DELETE FROM SORT_POS_BETRIEBSART WHERE SORT_POS_BETRIEBSART.SORTIMENTS_POSITIONEN_ID IN (SELECT SORTIMENTS_POSITIONEN_ID from SORTIMENTS_POSITIONEN a join SORT_POS_BETRIEBSART b ON a.ID = b.SORTIMENTS_POSITIONEN_ID WHERE a.BETRIEBE_ID= :BETR_ID);" +
                "DELETE FROM SORT_POS_CAT_LAENDER WHERE SORT_POS_CAT_LAENDER.SORTIMENTS_POSITIONEN_ID IN (SELECT SORTIMENTS_POSITIONEN_ID from SORTIMENTS_POSITIONEN a join SORT_POS_CAT_LAENDER b ON a.ID = b.SORTIMENTS_POSITIONEN_ID WHERE a.BETRIEBE_ID= :BETR_ID);" +
                "DELETE FROM SORT_POS_CAT_TIERARTEN WHERE SORT_POS_CAT_TIERARTEN.SORTIMENTS_POSITIONEN_ID IN (SELECT SORTIMENTS_POSITIONEN_ID from SORTIMENTS_POSITIONEN a join SORT_POS_CAT_TIERARTEN b ON a.ID = b.SORTIMENTS_POSITIONEN_ID WHERE a.BETRIEBE_ID= :BETR_ID);" +
                "DELETE FROM SORT_POS_CAT_ZUSATZSTOFFE WHERE SORT_POS_CAT_ZUSATZSTOFFE.SORTIMENTS_POSITIONEN_ID IN (SELECT SORTIMENTS_POSITIONEN_ID from SORTIMENTS_POSITIONEN a join SORT_POS_CAT_ZUSATZSTOFFE b ON a.ID = b.SORTIMENTS_POSITIONEN_ID WHERE a.BETRIEBE_ID= :BETR_ID);" +
                "DELETE FROM SORTIMENTS_POSITIONEN WHERE BETRIEBE_ID = :BETR_ID; " +
                "END");
            
            // Berichte ---

            base.Alter.Table("LM_KONTROLLEN")
                .AddColumn("REP_VERTEILWEG_POST").AsInt16()
                .AddColumn("REP_VERTEILWEG_EMAIL").AsInt16()
                .AddColumn("REP_VERTEILWEG_FAX").AsInt16();
            
            // FM_KONTROLLEN gets the same three nullable small-integer REP_VERTEILWEG columns as
            // LM_KONTROLLEN. None has a default, so existing inspections hold NULL in all three.
            base.Alter.Table("FM_KONTROLLEN")
                .AddColumn("REP_VERTEILWEG_POST").AsInt16()
                .AddColumn("REP_VERTEILWEG_EMAIL").AsInt16()
                .AddColumn("REP_VERTEILWEG_FAX").AsInt16();

            // TAM_KONTROLLEN completes the set with the identical three columns.
            base.Alter.Table("TAM_KONTROLLEN")
                .AddColumn("REP_VERTEILWEG_POST").AsInt16()
                .AddColumn("REP_VERTEILWEG_EMAIL").AsInt16()
                .AddColumn("REP_VERTEILWEG_FAX").AsInt16();

            // New nullable column; existing samplings hold NULL.
            base.Alter.Table("FM_PROBENAHMEN").AddColumn("BETRIEBSARTEN_ID").AsString(32);

            // Einmischquoten der Fütterungsprobennahme dürfen nicht via
            // ON UPDATE CASCADE verändert werden!!
            // Einmischquoten bestimmen welche Sorimentspositionen für eine
            // Betriebsart gültig ist.
            base.Alter.Table("FM_EINMISCHQUOTEN").AddColumn("FM_PROBENAHMEN_ID").AsString(32);
            // This index serves the WHERE clause of DELETE_FM_PROBENAHME_TIERARTEN below, which
            // selects quotas by FM_PROBENAHMEN_ID.
            base.Create.Index("IX_FMEQ_FM_PROBENAHMEN_ID").OnTable("FM_EINMISCHQUOTEN").OnColumn("FM_PROBENAHMEN_ID");

            // The rows of PROBENAHMEN_EINMISCHQUOTEN are dropped with the table and are not copied
            // into FM_EINMISCHQUOTEN.FM_PROBENAHMEN_ID, which starts NULL for existing quotas. The
            // procedure below deletes every quota whose FM_PROBENAHMEN_ID equals its argument.
            // Passing NULL matches no row, because a comparison with NULL is never true.
            base.Delete.Table("PROBENAHMEN_EINMISCHQUOTEN");
            
            // Alle FM-Probenahme-Einmischquoten löschen (bei Delete-FmProbenahme)
            base.Execute.Sql("RECREATE PROCEDURE DELETE_FM_PROBENAHME_TIERARTEN ( FM_PROBENAHME_ID VARCHAR(32)) " +
                "AS " +
                "BEGIN " +
                "DELETE FROM FM_EINMISCHQUOTEN WHERE FM_EINMISCHQUOTEN.FM_PROBENAHMEN_ID = :FM_PROBENAHME_ID; " +
                "END");
            
            // Vertriebsorganisation für Betriebe
            base.Alter.Table("BETRIEBE")
                .AddColumn("CAT_VERTRIEBSORGANISATION_ID").AsString(32)
                .AddColumn("TROCKNUNG_INDIREKT").AsInt16()
                .AddColumn("TROCKNUNG_SONST_GAS").AsInt16()
                .AddColumn("TROCKNUNG_SONST_OEL").AsInt16()
                .AddColumn("TROCKNUNG_SONST_FEST").AsInt16()
                .AddColumn("TROCKNUNG_GRAS_GAS").AsInt16()
                .AddColumn("TROCKNUNG_GRAS_OEL").AsInt16()
                .AddColumn("TROCKNUNG_GRAS_FEST").AsInt16();

            // "inverse Attribution" des Inverkehrbringers nur wenn IBEXPORT
            base.Alter.Table("KENNZ_KONTROLL_POSITIONEN")
                .AddColumn("CAT_INVERKEHRBRINGERARTEN_ID").AsString(32)
                .AddColumn("INVERKEHRBRINGER_ID").AsString(32);
            
            // Indexes on the two new nullable KENNZ_KONTROLL_POSITIONEN columns. Both are
            // non-unique, so many control positions may point at the same type or the same
            // Inverkehrbringer.
            base.Create.Index("IX_KKP_CAT_INVB_ID").OnTable("KENNZ_KONTROLL_POSITIONEN").OnColumn("CAT_INVERKEHRBRINGERARTEN_ID");
            base.Create.Index("IX_KKP_INVERKEHRB_ID").OnTable("KENNZ_KONTROLL_POSITIONEN").OnColumn("INVERKEHRBRINGER_ID");
            
			// 09.12.2014 ---

            // Personalfunktion -----------------------

            base.Create.Table("CAT_PERSONALFUNKTION")
                .WithColumn("ID").AsString(32).NotNullable().PrimaryKey()
                .WithColumn("NAME").AsString(255)
                .WithColumn("SHORTNAME").AsString(128)
                .WithColumn("CODE").AsString(128).NotNullable()
                .WithColumn("EXTERNALID").AsInt64().NotNullable()
                .WithColumn("POS").AsInt32().WithDefaultValue(-1)
                .WithColumn("DELETED").AsInt16().WithDefaultValue(0)
                .WithColumn("CREATED_ON").AsDateTime()
                .WithColumn("UPDATED_ON").AsDateTime();

            // Unnamed non-unique CODE index, the same as for CAT_VERTRIEBSORGANISATION. The table
            // above repeats that catalog's column set exactly, including the -1 and 0 defaults.
            base.Create.Index().OnTable("CAT_PERSONALFUNKTION").OnColumn("CODE");
            base.Create.Index("IX_CAT_PERSONALFUNKTION_EXID").OnTable("CAT_PERSONALFUNKTION").OnColumn("EXTERNALID");
            
            // Zentrale-UA Personalfunktion
            base.Alter.Table("BETRIEBE").AddColumn("IS_INFO_RISIKOKATEGORIE_ERFOLGT").AsInt16().AddColumn("INFO_RISIKOKATEGORIE_DATUM").AsDateTime();
            // Adds a nullable 32-character personnel reference and a 128-character free-text field
            // to MASSNAHMEN. Existing measures hold NULL in both.
            base.Alter.Table("MASSNAHMEN").AddColumn("BETRIEBSPERSONAL_ID").AsString(32).AddColumn("PERSONAL_INFO").AsString(128);

            // EDITABLE_CL_ENTRIES_ID is a 64-bit integer, unlike the 32-character string ids used
            // by the other link tables here. Like them, it has no key or NOT NULL constraint.
            base.Create.Table("BETRIEBE_EDITABLE_CL_ENTRIES")
                .WithColumn("BETRIEBE_ID").AsString(32)
                .WithColumn("EDITABLE_CL_ENTRIES_ID").AsInt64();

            base.Create.Index("IX_BET_ED_CL_ENT_BID").OnTable("BETRIEBE_EDITABLE_CL_ENTRIES").OnColumn("BETRIEBE_ID");
            base.Create.Index("IX_BET_ED_CL_ENT_ECID").OnTable("BETRIEBE_EDITABLE_CL_ENTRIES").OnColumn("EDITABLE_CL_ENTRIES_ID");

            // Links BETRIEBSPERSONAL rows to CAT_PERSONALFUNKTION rows, so one person can hold
            // several functions. The indexes below serve lookups from each side.
            base.Create.Table("BETRIEBSPERSONAL_CAT_PERS_FKT")
                .WithColumn("BETRIEBSPERSONAL_ID").AsString(32)
                .WithColumn("CAT_PERSONALFUNKTION_ID").AsString(32);

            base.Create.Index("IX_BETRPERS_CPERSFKT_1").OnTable("BETRIEBSPERSONAL_CAT_PERS_FKT").OnColumn("BETRIEBSPERSONAL_ID");
            base.Create.Index("IX_BETRPERS_CPERSFKT_2").OnTable("BETRIEBSPERSONAL_CAT_PERS_FKT").OnColumn("CAT_PERSONALFUNKTION_ID");

            // BETRIEBE and BETREIBER each get the same two nullable 128-character columns.
            base.Alter.Table("BETRIEBE").AddColumn("MOBIL").AsString(128).AddColumn("INTERNET").AsString(128);
            base.Alter.Table("BETREIBER").AddColumn("MOBIL").AsString(128).AddColumn("INTERNET").AsString(128);

			// 03.01.2015 --

            // Sortengenaue Überwachung (Profile)
            base.Alter.Table("KENNZ_KONTROLL_POSITIONEN").AddColumn("SORTIMENTS_POSITIONEN_ID").AsString(32);
            // Non-unique index on the new SORTIMENTS_POSITIONEN_ID column, for finding control
            // positions by sortiment position.
            base.Create.Index("IX_KKP_SORTIMENTS_P_ID").OnTable("KENNZ_KONTROLL_POSITIONEN").OnColumn("SORTIMENTS_POSITIONEN_ID");

            // New nullable 128-character column; existing rows hold NULL.
            base.Alter.Table("WEITERE_TAETIGKEITEN").AddColumn("STATE_TEXT").AsString(128);
            
            // Adds a small-integer type field and a 128-character text field. Both are nullable,
            // with no default.
            base.Alter.Table("FM_PROBENAHMEN")
                .AddColumn("PROBEN_KENNZ_PRUEFUNG_TYP").AsInt16()
                .AddColumn("PROBEN_KENNZ_PRUEFUNG_TEXT").AsString(128);

            // Sortimentspositionkennzeichenkontrollzuordnung
            base.Alter.Table("KENNZ_KONTROLL_POSITIONEN").AddColumn("FM_PROBENAHMEN_ID").AsString(32);
            // Non-unique index, so many control positions can share one sampling.
            base.Create.Index("IX_KKP_FM_PROBENAHMEN_ID").OnTable("KENNZ_KONTROLL_POSITIONEN").OnColumn("FM_PROBENAHMEN_ID");

            // IsNichtKontrolliert from 3.2
            base.Alter.Table("LM_KONTROLLEN").AddColumn("IS_NICHT_KONTROLLIERT").AsInt16();
            // FM_KONTROLLEN and TAM_KONTROLLEN get the same nullable flag as LM_KONTROLLEN, with
            // no default, so existing inspections hold NULL.
            base.Alter.Table("FM_KONTROLLEN").AddColumn("IS_NICHT_KONTROLLIERT").AsInt16();
            base.Alter.Table("TAM_KONTROLLEN").AddColumn("IS_NICHT_KONTROLLIERT").AsInt16();

            // Bugfixing
            base.Alter.Table("LM_KONTROLLEN").AddColumn("BEZEICHNUNG_TMP").AsCustom("BLOB SUB_TYPE TEXT SEGMENT SIZE 20");
            // Each column below is converted in four steps: add a text BLOB column named with
            // _TMP, copy every row into it with one UPDATE, drop the old column, and rename the
            // new one to the old name. Any value the copy cannot convert fails the statement.
            base.Execute.Sql("UPDATE LM_KONTROLLEN SET BEZEICHNUNG_TMP = BEZEICHNUNG");
            // The old column must be gone before the rename, because its name is still taken until
            // this line runs.
            base.Delete.Column("BEZEICHNUNG").FromTable("LM_KONTROLLEN");
            // After the rename, the column keeps its old name but sits after the other columns. It
            // is nullable, since AsCustom is given no NOT NULL.
            base.Rename.Column("BEZEICHNUNG_TMP").OnTable("LM_KONTROLLEN").To("BEZEICHNUNG");

            base.Alter.Table("LM_KONTROLLEN").AddColumn("KONTROLL_STATUS_TMP").AsCustom("BLOB SUB_TYPE TEXT SEGMENT SIZE 20");
            // Same four-step conversion, for KONTROLL_STATUS.
            base.Execute.Sql("UPDATE LM_KONTROLLEN SET KONTROLL_STATUS_TMP = KONTROLL_STATUS");
            base.Delete.Column("KONTROLL_STATUS").FromTable("LM_KONTROLLEN");
            base.Rename.Column("KONTROLL_STATUS_TMP").OnTable("LM_KONTROLLEN").To("KONTROLL_STATUS");

            base.Alter.Table("LM_KONTROLLEN").AddColumn("MERKBLAETTER_TMP").AsCustom("BLOB SUB_TYPE TEXT SEGMENT SIZE 20");
            // Same conversion, for MERKBLAETTER.
            base.Execute.Sql("UPDATE LM_KONTROLLEN SET MERKBLAETTER_TMP = MERKBLAETTER");
            base.Delete.Column("MERKBLAETTER").FromTable("LM_KONTROLLEN");
            base.Rename.Column("MERKBLAETTER_TMP").OnTable("LM_KONTROLLEN").To("MERKBLAETTER");

            base.Alter.Table("LM_KONTROLLEN").AddColumn("STATE_TEXT_TMP").AsCustom("BLOB SUB_TYPE TEXT SEGMENT SIZE 20");
            // Same conversion, for STATE_TEXT on LM_KONTROLLEN.
            base.Execute.Sql("UPDATE LM_KONTROLLEN SET STATE_TEXT_TMP = STATE_TEXT");
            base.Delete.Column("STATE_TEXT").FromTable("LM_KONTROLLEN");
            base.Rename.Column("STATE_TEXT_TMP").OnTable("LM_KONTROLLEN").To("STATE_TEXT");

            base.Alter.Table("LM_KONTROLLEN").AddColumn("UEBERWACHERVORNAME_TMP").AsCustom("BLOB SUB_TYPE TEXT SEGMENT SIZE 20");
            // Same conversion, for UEBERWACHERVORNAME.
            base.Execute.Sql("UPDATE LM_KONTROLLEN SET UEBERWACHERVORNAME_TMP = UEBERWACHERVORNAME");
            base.Delete.Column("UEBERWACHERVORNAME").FromTable("LM_KONTROLLEN");
            base.Rename.Column("UEBERWACHERVORNAME_TMP").OnTable("LM_KONTROLLEN").To("UEBERWACHERVORNAME");

            base.Alter.Table("LM_KONTROLLEN").AddColumn("UEBERWACHERNACHNAME_TMP").AsCustom("BLOB SUB_TYPE TEXT SEGMENT SIZE 20");
            // Same conversion, for UEBERWACHERNACHNAME.
            base.Execute.Sql("UPDATE LM_KONTROLLEN SET UEBERWACHERNACHNAME_TMP = UEBERWACHERNACHNAME");
            base.Delete.Column("UEBERWACHERNACHNAME").FromTable("LM_KONTROLLEN");
            base.Rename.Column("UEBERWACHERNACHNAME_TMP").OnTable("LM_KONTROLLEN").To("UEBERWACHERNACHNAME");

            base.Alter.Table("LM_KONTROLLEN").AddColumn("KONTROLLART_BEZ_TMP").AsCustom("BLOB SUB_TYPE TEXT SEGMENT SIZE 20");
            // Last of the seven LM_KONTROLLEN columns converted here.
            base.Execute.Sql("UPDATE LM_KONTROLLEN SET KONTROLLART_BEZ_TMP = KONTROLLART_BEZ");
            base.Delete.Column("KONTROLLART_BEZ").FromTable("LM_KONTROLLEN");
            base.Rename.Column("KONTROLLART_BEZ_TMP").OnTable("LM_KONTROLLEN").To("KONTROLLART_BEZ");

            base.Alter.Table("FM_KONTROLLEN").AddColumn("BEZEICHNUNG_TMP").AsCustom("BLOB SUB_TYPE TEXT SEGMENT SIZE 20");
            // FM_KONTROLLEN follows with eleven columns. The _TMP names repeat those used on
            // LM_KONTROLLEN, which is fine because each temporary column exists only within its
            // own table and only until its rename.
            base.Execute.Sql("UPDATE FM_KONTROLLEN SET BEZEICHNUNG_TMP = BEZEICHNUNG");
            base.Delete.Column("BEZEICHNUNG").FromTable("FM_KONTROLLEN");
            base.Rename.Column("BEZEICHNUNG_TMP").OnTable("FM_KONTROLLEN").To("BEZEICHNUNG");

            base.Alter.Table("FM_KONTROLLEN").AddColumn("KONTROLL_STATUS_TMP").AsCustom("BLOB SUB_TYPE TEXT SEGMENT SIZE 20");
            base.Execute.Sql("UPDATE FM_KONTROLLEN SET KONTROLL_STATUS_TMP = KONTROLL_STATUS");
            base.Delete.Column("KONTROLL_STATUS").FromTable("FM_KONTROLLEN");
            base.Rename.Column("KONTROLL_STATUS_TMP").OnTable("FM_KONTROLLEN").To("KONTROLL_STATUS");

            base.Alter.Table("FM_KONTROLLEN").AddColumn("BEGLEIT_PERSONAL_TMP").AsCustom("BLOB SUB_TYPE TEXT SEGMENT SIZE 20");
            // The trailing space inside the SQL text has no effect on the statement.
            base.Execute.Sql("UPDATE FM_KONTROLLEN SET BEGLEIT_PERSONAL_TMP = BEGLEIT_PERSONAL ");
            base.Delete.Column("BEGLEIT_PERSONAL").FromTable("FM_KONTROLLEN");
            base.Rename.Column("BEGLEIT_PERSONAL_TMP").OnTable("FM_KONTROLLEN").To("BEGLEIT_PERSONAL");

            base.Alter.Table("FM_KONTROLLEN").AddColumn("BETRIEBS_PERSONAL_TMP").AsCustom("BLOB SUB_TYPE TEXT SEGMENT SIZE 20");
            // Same conversion, for BETRIEBS_PERSONAL.
            base.Execute.Sql("UPDATE FM_KONTROLLEN SET BETRIEBS_PERSONAL_TMP = BETRIEBS_PERSONAL ");
            base.Delete.Column("BETRIEBS_PERSONAL").FromTable("FM_KONTROLLEN");
            base.Rename.Column("BETRIEBS_PERSONAL_TMP").OnTable("FM_KONTROLLEN").To("BETRIEBS_PERSONAL");

            base.Alter.Table("FM_KONTROLLEN").AddColumn("BEMERKUNG_NACHKONTROLLE_TMP").AsCustom("BLOB SUB_TYPE TEXT SEGMENT SIZE 20");
            // Same conversion, for BEMERKUNG_NACHKONTROLLE.
            base.Execute.Sql("UPDATE FM_KONTROLLEN SET BEMERKUNG_NACHKONTROLLE_TMP = BEMERKUNG_NACHKONTROLLE ");
            base.Delete.Column("BEMERKUNG_NACHKONTROLLE").FromTable("FM_KONTROLLEN");
            base.Rename.Column("BEMERKUNG_NACHKONTROLLE_TMP").OnTable("FM_KONTROLLEN").To("BEMERKUNG_NACHKONTROLLE");

            base.Alter.Table("FM_KONTROLLEN").AddColumn("BEMERKUNG_WIEDERVORLAGE_TMP").AsCustom("BLOB SUB_TYPE TEXT SEGMENT SIZE 20");
            // Same conversion, for BEMERKUNG_WIEDERVORLAGE.
            base.Execute.Sql("UPDATE FM_KONTROLLEN SET BEMERKUNG_WIEDERVORLAGE_TMP = BEMERKUNG_WIEDERVORLAGE ");
            base.Delete.Column("BEMERKUNG_WIEDERVORLAGE").FromTable("FM_KONTROLLEN");
            base.Rename.Column("BEMERKUNG_WIEDERVORLAGE_TMP").OnTable("FM_KONTROLLEN").To("BEMERKUNG_WIEDERVORLAGE");

            base.Alter.Table("FM_KONTROLLEN").AddColumn("BEMERKUNG_TMP").AsCustom("BLOB SUB_TYPE TEXT SEGMENT SIZE 20");
            // Same conversion, for BEMERKUNG.
            base.Execute.Sql("UPDATE FM_KONTROLLEN SET BEMERKUNG_TMP = BEMERKUNG ");
            base.Delete.Column("BEMERKUNG").FromTable("FM_KONTROLLEN");
            base.Rename.Column("BEMERKUNG_TMP").OnTable("FM_KONTROLLEN").To("BEMERKUNG");

            base.Alter.Table("FM_KONTROLLEN").AddColumn("STATE_TEXT_TMP").AsCustom("BLOB SUB_TYPE TEXT SEGMENT SIZE 20");
            // Same conversion, for STATE_TEXT on FM_KONTROLLEN.
            base.Execute.Sql("UPDATE FM_KONTROLLEN SET STATE_TEXT_TMP = STATE_TEXT");
            base.Delete.Column("STATE_TEXT").FromTable("FM_KONTROLLEN");
            base.Rename.Column("STATE_TEXT_TMP").OnTable("FM_KONTROLLEN").To("STATE_TEXT");

            base.Alter.Table("FM_KONTROLLEN").AddColumn("UEBERWACHERVORNAME_TMP").AsCustom("BLOB SUB_TYPE TEXT SEGMENT SIZE 20");
            base.Execute.Sql("UPDATE FM_KONTROLLEN SET UEBERWACHERVORNAME_TMP = UEBERWACHERVORNAME");
            base.Delete.Column("UEBERWACHERVORNAME").FromTable("FM_KONTROLLEN");
            base.Rename.Column("UEBERWACHERVORNAME_TMP").OnTable("FM_KONTROLLEN").To("UEBERWACHERVORNAME");

            base.Alter.Table("FM_KONTROLLEN").AddColumn("UEBERWACHERNACHNAME_TMP").AsCustom("BLOB SUB_TYPE TEXT SEGMENT SIZE 20");
            // Same conversion, for UEBERWACHERNACHNAME on FM_KONTROLLEN.
            base.Execute.Sql("UPDATE FM_KONTROLLEN SET UEBERWACHERNACHNAME_TMP = UEBERWACHERNACHNAME");
            base.Delete.Column("UEBERWACHERNACHNAME").FromTable("FM_KONTROLLEN");
            base.Rename.Column("UEBERWACHERNACHNAME_TMP").OnTable("FM_KONTROLLEN").To("UEBERWACHERNACHNAME");

            base.Alter.Table("FM_KONTROLLEN").AddColumn("KONTROLLART_BEZ_TMP").AsCustom("BLOB SUB_TYPE TEXT SEGMENT SIZE 20");
            // Last of the eleven FM_KONTROLLEN columns.
            base.Execute.Sql("UPDATE FM_KONTROLLEN SET KONTROLLART_BEZ_TMP = KONTROLLART_BEZ");
            base.Delete.Column("KONTROLLART_BEZ").FromTable("FM_KONTROLLEN");
            base.Rename.Column("KONTROLLART_BEZ_TMP").OnTable("FM_KONTROLLEN").To("KONTROLLART_BEZ");

            base.Alter.Table("TAM_KONTROLLEN").AddColumn("BEZEICHNUNG_TMP").AsCustom("BLOB SUB_TYPE TEXT SEGMENT SIZE 20");
            // TAM_KONTROLLEN follows with twelve columns, using the same add, copy, drop and
            // rename order.
            base.Execute.Sql("UPDATE TAM_KONTROLLEN SET BEZEICHNUNG_TMP = BEZEICHNUNG");
            base.Delete.Column("BEZEICHNUNG").FromTable("TAM_KONTROLLEN");
            base.Rename.Column("BEZEICHNUNG_TMP").OnTable("TAM_KONTROLLEN").To("BEZEICHNUNG");

            base.Alter.Table("TAM_KONTROLLEN").AddColumn("KONTROLL_STATUS_TMP").AsCustom("BLOB SUB_TYPE TEXT SEGMENT SIZE 20");
            base.Execute.Sql("UPDATE TAM_KONTROLLEN SET KONTROLL_STATUS_TMP = KONTROLL_STATUS");
            base.Delete.Column("KONTROLL_STATUS").FromTable("TAM_KONTROLLEN");
            base.Rename.Column("KONTROLL_STATUS_TMP").OnTable("TAM_KONTROLLEN").To("KONTROLL_STATUS");

            base.Alter.Table("TAM_KONTROLLEN").AddColumn("MERKBLAETTER_TMP").AsCustom("BLOB SUB_TYPE TEXT SEGMENT SIZE 20");
            // Same conversion, for MERKBLAETTER on TAM_KONTROLLEN.
            base.Execute.Sql("UPDATE TAM_KONTROLLEN SET MERKBLAETTER_TMP = MERKBLAETTER");
            base.Delete.Column("MERKBLAETTER").FromTable("TAM_KONTROLLEN");
            base.Rename.Column("MERKBLAETTER_TMP").OnTable("TAM_KONTROLLEN").To("MERKBLAETTER");

            base.Alter.Table("TAM_KONTROLLEN").AddColumn("BEGLEIT_PERSONAL_TMP").AsCustom("BLOB SUB_TYPE TEXT SEGMENT SIZE 20");
            base.Execute.Sql("UPDATE TAM_KONTROLLEN SET BEGLEIT_PERSONAL_TMP = BEGLEIT_PERSONAL ");
            base.Delete.Column("BEGLEIT_PERSONAL").FromTable("TAM_KONTROLLEN");
            base.Rename.Column("BEGLEIT_PERSONAL_TMP").OnTable("TAM_KONTROLLEN").To("BEGLEIT_PERSONAL");

            base.Alter.Table("TAM_KONTROLLEN").AddColumn("BETRIEBS_PERSONAL_TMP").AsCustom("BLOB SUB_TYPE TEXT SEGMENT SIZE 20");
            // Same conversion, for BETRIEBS_PERSONAL on TAM_KONTROLLEN.
            base.Execute.Sql("UPDATE TAM_KONTROLLEN SET BETRIEBS_PERSONAL_TMP = BETRIEBS_PERSONAL ");
            base.Delete.Column("BETRIEBS_PERSONAL").FromTable("TAM_KONTROLLEN");
            base.Rename.Column("BETRIEBS_PERSONAL_TMP").OnTable("TAM_KONTROLLEN").To("BETRIEBS_PERSONAL");

            base.Alter.Table("TAM_KONTROLLEN").AddColumn("BEMERKUNG_NACHKONTROLLE_TMP").AsCustom("BLOB SUB_TYPE TEXT SEGMENT SIZE 20");
            base.Execute.Sql("UPDATE TAM_KONTROLLEN SET BEMERKUNG_NACHKONTROLLE_TMP = BEMERKUNG_NACHKONTROLLE ");
            base.Delete.Column("BEMERKUNG_NACHKONTROLLE").FromTable("TAM_KONTROLLEN");
            base.Rename.Column("BEMERKUNG_NACHKONTROLLE_TMP").OnTable("TAM_KONTROLLEN").To("BEMERKUNG_NACHKONTROLLE");

            base.Alter.Table("TAM_KONTROLLEN").AddColumn("BEMERKUNG_WIEDERVORLAGE_TMP").AsCustom("BLOB SUB_TYPE TEXT SEGMENT SIZE 20");
            // Same conversion, for BEMERKUNG_WIEDERVORLAGE on TAM_KONTROLLEN.
            base.Execute.Sql("UPDATE TAM_KONTROLLEN SET BEMERKUNG_WIEDERVORLAGE_TMP = BEMERKUNG_WIEDERVORLAGE ");
            base.Delete.Column("BEMERKUNG_WIEDERVORLAGE").FromTable("TAM_KONTROLLEN");
            base.Rename.Column("BEMERKUNG_WIEDERVORLAGE_TMP").OnTable("TAM_KONTROLLEN").To("BEMERKUNG_WIEDERVORLAGE");

            base.Alter.Table("TAM_KONTROLLEN").AddColumn("BEMERKUNG_TMP").AsCustom("BLOB SUB_TYPE TEXT SEGMENT SIZE 20");
            base.Execute.Sql("UPDATE TAM_KONTROLLEN SET BEMERKUNG_TMP = BEMERKUNG ");
            base.Delete.Column("BEMERKUNG").FromTable("TAM_KONTROLLEN");
            base.Rename.Column("BEMERKUNG_TMP").OnTable("TAM_KONTROLLEN").To("BEMERKUNG");

            base.Alter.Table("TAM_KONTROLLEN").AddColumn("STATE_TEXT_TMP").AsCustom("BLOB SUB_TYPE TEXT SEGMENT SIZE 20");
            // Same conversion, for STATE_TEXT on TAM_KONTROLLEN.
            base.Execute.Sql("UPDATE TAM_KONTROLLEN SET STATE_TEXT_TMP = STATE_TEXT");
            base.Delete.Column("STATE_TEXT").FromTable("TAM_KONTROLLEN");
            base.Rename.Column("STATE_TEXT_TMP").OnTable("TAM_KONTROLLEN").To("STATE_TEXT");

            base.Alter.Table("TAM_KONTROLLEN").AddColumn("UEBERWACHERVORNAME_TMP").AsCustom("BLOB SUB_TYPE TEXT SEGMENT SIZE 20");
            base.Execute.Sql("UPDATE TAM_KONTROLLEN SET UEBERWACHERVORNAME_TMP = UEBERWACHERVORNAME");
            base.Delete.Column("UEBERWACHERVORNAME").FromTable("TAM_KONTROLLEN");
            base.Rename.Column("UEBERWACHERVORNAME_TMP").OnTable("TAM_KONTROLLEN").To("UEBERWACHERVORNAME");

            base.Alter.Table("TAM_KONTROLLEN").AddColumn("UEBERWACHERNACHNAME_TMP").AsCustom("BLOB SUB_TYPE TEXT SEGMENT SIZE 20");
            base.Execute.Sql("UPDATE TAM_KONTROLLEN SET UEBERWACHERNACHNAME_TMP = UEBERWACHERNACHNAME");
            base.Delete.Column("UEBERWACHERNACHNAME").FromTable("TAM_KONTROLLEN");
            base.Rename.Column("UEBERWACHERNACHNAME_TMP").OnTable("TAM_KONTROLLEN").To("UEBERWACHERNACHNAME");

            base.Alter.Table("TAM_KONTROLLEN").AddColumn("KONTROLLART_BEZ_TMP").AsCustom("BLOB SUB_TYPE TEXT SEGMENT SIZE 20");
            // Last of the twelve TAM_KONTROLLEN columns. After it, all three inspection tables
            // store these fields as text BLOBs.
            base.Execute.Sql("UPDATE TAM_KONTROLLEN SET KONTROLLART_BEZ_TMP = KONTROLLART_BEZ");
            base.Delete.Column("KONTROLLART_BEZ").FromTable("TAM_KONTROLLEN");
            base.Rename.Column("KONTROLLART_BEZ_TMP").OnTable("TAM_KONTROLLEN").To("KONTROLLART_BEZ");

			
            // CheckList Check message
            base.Alter.Table("CHECKLIST_ENTRY_DEFINITIONS").AddColumn("IS_EXCLUSIVE_CHECKBOX_SELECTION").AsInt16().WithDefaultValue(0);
            // Writes 0 into every existing row explicitly. Existing definitions therefore hold 0
            // whether or not the database applies the column default to rows that were there
            // before the column was added.
            base.Execute.Sql("UPDATE CHECKLIST_ENTRY_DEFINITIONS SET IS_EXCLUSIVE_CHECKBOX_SELECTION = 0");
		}
		
		public override void Down()
		{

		}

        #endregion

    }
}
