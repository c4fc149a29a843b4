/*
 * Upgrades a Firebird database schema as a FluentMigrator migration, version 20151019160721; the
 * BLOB SUB_TYPE column types and the RECREATE PROCEDURE statement are Firebird syntax. Up first
 * renames two columns on both LM_PROBENAHMEN and FM_PROBENAHMEN. It then creates the
 * HYG_PROBENAHMEN sample table and the HYG_TEIL_PROBENAHMEN sub-sample table. It adds a stored
 * procedure that deletes one sub-sample, three catalog tables of identical shape and two link
 * tables with composite keys. Each index is declared after its table, because FluentMigrator runs
 * the expressions in the order they are declared. The migration stops at the first failing
 * expression, so a rerun after a failure must account for the steps that already ran.
 */
using FluentMigrator;
using System;

namespace MobileClientXT.Migration
{
    /// <summary>
    /// Migration version 15 10 19 16 07 21
    /// </summary>
    [Migration(20151019160721)]
    public class Migration20151019160721 : FluentMigrator.Migration
    {

        /// <summary>
        /// Upgrades the database
        /// </summary>
        public override void Up()
        {
            
            // LM: 
            Rename.Column("CAT_LAGER_ID").OnTable("LM_PROBENAHMEN").To("C_AUFBEWAHRUNG_BIS_VERSAND_ID");
            // FM_PROBENAHMEN gets the same new name as LM_PROBENAHMEN, so both tables and the new
            // HYG_PROBENAHMEN share the column name C_AUFBEWAHRUNG_BIS_VERSAND_ID. A rename whose
            // source column is already missing makes the migration fail at this point.
            Rename.Column("CAT_LAGER_ID").OnTable("FM_PROBENAHMEN").To("C_AUFBEWAHRUNG_BIS_VERSAND_ID");
            // CAT_ANLIEFERORT_ID becomes C_LABOR_SACHGEBIET_ID, not an delivery-place column.
            // HYG_PROBENAHMEN below keeps C_LABOR_SACHGEBIET_ID and C_ANLIEFER_ORT_ID as two
            // separate columns, so values copied between these tables must not mix the two.
            Rename.Column("CAT_ANLIEFERORT_ID").OnTable("LM_PROBENAHMEN").To("C_LABOR_SACHGEBIET_ID");
            // Same rename on FM_PROBENAHMEN, keeping its columns aligned with LM_PROBENAHMEN for
            // any code that reads either table with one set of column names.
            Rename.Column("CAT_ANLIEFERORT_ID").OnTable("FM_PROBENAHMEN").To("C_LABOR_SACHGEBIET_ID");
            
            //HYG: CreateTable HYG_PROBENAHMEN
            Create.Table("HYG_PROBENAHMEN") // creating new full hyg_probenahmen table
                .WithColumn("ID").AsString(32).NotNullable().PrimaryKey() // id
                .WithColumn("DELETED").AsInt16().WithDefaultValue(0)
                .WithColumn("CREATED_ON").AsDateTime()
                .WithColumn("UPDATED_ON").AsDateTime()
                .WithColumn("STATE").AsInt16().NotNullable()
                .WithColumn("STATE_TEXT").AsString(128)
                .WithColumn("TRANSMISSION_DATE").AsDateTime()
                .WithColumn("BEZEICHNUNG").AsString(256)
                .WithColumn("BETRIEBE_ID").AsString(32) // betriebeid
                .WithColumn("ACCOUNTS_ID").AsString(32)
                .WithColumn("START_TIME").AsDateTime().NotNullable()
                .WithColumn("END_TIME").AsDateTime()
                .WithColumn("UEBERWACHERVORNAME").AsString(128) // überwacher
                .WithColumn("UEBERWACHERNACHNAME").AsString(128)
                .WithColumn("NR").AsString(50)
                .WithColumn("BEMERKUNG").AsCustom("BLOB SUB_TYPE TEXT") // memo
                .WithColumn("EXTENDED_PROPERTIES").AsCustom("BLOB SUB_TYPE  BINARY SEGMENT SIZE 1024")
                .WithColumn("BEANSTANDUNGEN").AsCustom("BLOB SUB_TYPE TEXT") // memo - von Feldprobennahme
                .WithColumn("BETRIEBSARTEN_ID").AsString(32) // betriebe_art
                .WithColumn("BETRIEBSART_BEZ").AsString(256) // betriebsart
                .WithColumn("VERANTWORTLICHERVORNAME").AsString(128) // ansp
                .WithColumn("VERANTWORTLICHERNACHNAME").AsString(128)
                .WithColumn("CAT_PROBENARTEN_ID").AsString(32) // probenart_id
                .WithColumn("STAND_AUSGANG").AsString(128)
                .WithColumn("IS_UNTERSCHRIEBEN").AsInt16()
                .WithColumn("VERSAND_DATUM").AsDateTime()
                .WithColumn("VERSAND_TEMPERATUR").AsDouble()
                .WithColumn("CAT_VERSANDARTEN_ID").AsString(32)
                .WithColumn("LOGGER_NR").AsString(128)
                .WithColumn("C_AUFBEWAHRUNG_BIS_VERSAND_ID").AsString(32)
                .WithColumn("LABOR_ID").AsString(32)
                .WithColumn("LABOR_ADV_KENNUNG").AsString(32) // labor_kennung
                .WithColumn("LABOR_BEZ").AsString(255)
                .WithColumn("C_LABOR_SACHGEBIET_ID").AsString(32) // sachgebietid
                .WithColumn("LABOR_NR").AsString(32) // laborbezeichnung
                .WithColumn("SELECTED_EXTENSIONS_AND_REPORTS").AsCustom("BLOB SUB_TYPE TEXT SEGMENT SIZE 20")
                .WithColumn("C_ANLIEFER_ORT_ID").AsString(32)
                .WithColumn("TEMPERATUR_MESSUNG").AsString(48); // temperaturmessungsart_id
                
            //add indexes
            Create.Index("IX_HYG_P_DELETED").OnTable("HYG_PROBENAHMEN").OnColumn("DELETED");
            // The number column NR is indexed under an explicit name, which keeps the index name
            // stable across runs and databases.
            Create.Index("IX_HYG_P_NUMMER").OnTable("HYG_PROBENAHMEN").OnColumn("NR");
            // BETRIEBE_ID has no foreign key, so this index only speeds up lookups by business id;
            // the database does not check that the id exists.
            Create.Index("IX_HYG_P_BETRIEBE_ID").OnTable("HYG_PROBENAHMEN").OnColumn("BETRIEBE_ID");
            // STATE is NOT NULL and indexed, which supports filtering samples by state together
            // with the DELETED index above.
            Create.Index("IX_HYG_P_STATE").OnTable("HYG_PROBENAHMEN").OnColumn("STATE");
            
            //HYG: CreateTable HYG_TEIL_PROBENAHMEN
            Create.Table("HYG_TEIL_PROBENAHMEN") // all new
                .WithColumn("ID").AsString(32).NotNullable().PrimaryKey() // id (guid)
                .WithColumn("DELETED").AsInt16().WithDefaultValue(0)
                .WithColumn("CREATED_ON").AsDateTime()
                .WithColumn("UPDATED_ON").AsDateTime()
                
                .WithColumn("NUMMER").AsInt32() 
                .WithColumn("CAT_MATERIAL_ID").AsString(32)
                .WithColumn("BETRIEBS_KONTROLLBEREICHE_ID").AsString(32)
                .WithColumn("ENTNAHME_ORT").AsString(128) //see-wasser
                .WithColumn("CAT_TIERART_ID").AsString(32);
                
            // Create the procedure for hygtp
            Execute.Sql("RECREATE PROCEDURE DELETE_HYGTP_BY_ID ( HYGTP_ID VARCHAR(32) ) AS BEGIN DELETE FROM HYG_TEIL_PROBENAHMEN WHERE ID = :HYGTP_ID; END");
            
            //HYG: CreateTable CAT_HYGP_SCHWERPUNKTE
            Create.Table("CAT_HYGP_SCHWERPUNKTE")
                .WithColumn("ID").AsString(32).NotNullable().PrimaryKey() // id (guid)
                .WithColumn("NAME").AsString(255)
                .WithColumn("SHORTNAME").AsString(128)
                .WithColumn("POS").AsInt32() // sign - display order
                .WithColumn("CODE").AsString(128).NotNullable() // code
                .WithColumn("EXTERNALID").AsInt64().NotNullable() // id
                
                .WithColumn("DELETED").AsInt16().WithDefaultValue(0)
                .WithColumn("CREATED_ON").AsDateTime()
                .WithColumn("UPDATED_ON").AsDateTime();
                
            //add indexes
            Create.Index().OnTable("CAT_HYGP_SCHWERPUNKTE").OnColumn("CODE");
            // The CODE index above has no name, so FluentMigrator generates one. The EXTERNALID
            // index is named explicitly; at 28 characters the name stays within the 31-character
            // identifier length that Firebird traditionally allows.
            Create.Index("IX_CAT_HYGP_SCHWERPKTE_EXTID").OnTable("CAT_HYGP_SCHWERPUNKTE").OnColumn("EXTERNALID");
            
            //HYG: create table CAT_HYG_PROBENARTEN
            
            Create.Table("CAT_HYG_PROBENARTEN")
                .WithColumn("ID").AsString(32).NotNullable().PrimaryKey() // id (guid)
                .WithColumn("NAME").AsString(255)
                .WithColumn("SHORTNAME").AsString(128)
                .WithColumn("POS").AsInt32() // sign - display order
                .WithColumn("CODE").AsString(128).NotNullable() // code
                .WithColumn("EXTERNALID").AsInt64().NotNullable() // id
                
                .WithColumn("DELETED").AsInt16().WithDefaultValue(0)
                .WithColumn("CREATED_ON").AsDateTime()
                .WithColumn("UPDATED_ON").AsDateTime();
                
            //add indexes
            Create.Index().OnTable("CAT_HYG_PROBENARTEN").OnColumn("CODE");
            // CAT_HYG_PROBENARTEN repeats the catalog shape of CAT_HYGP_SCHWERPUNKTE: a
            // 32-character string id, a required CODE and a required 64-bit EXTERNALID. Each of
            // the two required columns is indexed for lookups.
            Create.Index("IX_CAT_HYG_PROBENARTEN_EXTID").OnTable("CAT_HYG_PROBENARTEN").OnColumn("EXTERNALID");
                
            
            //HYG: create table CAT_MATERIAL
            Create.Table("CAT_MATERIAL")
                .WithColumn("ID").AsString(32).NotNullable().PrimaryKey() // id (guid)
                .WithColumn("NAME").AsString(255)
                .WithColumn("SHORTNAME").AsString(128)
                .WithColumn("POS").AsInt32() // sign - display order
                .WithColumn("CODE").AsString(128).NotNullable() // code
                .WithColumn("EXTERNALID").AsInt64().NotNullable() // id
                
                .WithColumn("DELETED").AsInt16().WithDefaultValue(0)
                .WithColumn("CREATED_ON").AsDateTime()
                .WithColumn("UPDATED_ON").AsDateTime();
                
            //add indexes
            Create.Index().OnTable("CAT_MATERIAL").OnColumn("CODE");
            // CAT_MATERIAL is the third catalog with the same shape;
            // HYG_TEIL_PROBENAHMEN.CAT_MATERIAL_ID holds its ids without a declared foreign key.
            Create.Index("IX_CAT_MATERIAL_EXTID").OnTable("CAT_MATERIAL").OnColumn("EXTERNALID");
            
            //HYG: create table PROBENAHMEN_CAT_HYGP_SCHWERPKTE
            Create.Table("PROBENAHMEN_CAT_HYGP_SCHWERPKTE")
                .WithColumn("PROBENAHMEN_ID").AsString(32).NotNullable().PrimaryKey()
                .WithColumn("CAT_HYGP_SCHWERPUNKTE_ID").AsString(32).NotNullable().PrimaryKey();
                
            //add indexes
            Create.Index("IX_P_C_HYGPSCHWPKT_PROBEN_ID").OnTable("PROBENAHMEN_CAT_HYGP_SCHWERPKTE").OnColumn("PROBENAHMEN_ID");
            // Both columns are marked PrimaryKey, which forms one composite key, so each sample
            // and focus pair can appear only once. The two single-column indexes let lookups start
            // from either side. The table name is exactly 31 characters long.
            Create.Index("IX_P_C_HYGPSCHWPKT_SCHWPK_ID").OnTable("PROBENAHMEN_CAT_HYGP_SCHWERPKTE").OnColumn("CAT_HYGP_SCHWERPUNKTE_ID");
            
            //HYG: create table PROBENAHMEN_HYG_TEILPROBENAHMEN
            
            Create.Table("PROBENAHMEN_HYG_TEILPROBENAHMEN")
                .WithColumn("PROBENAHMEN_ID").AsString(32).NotNullable().PrimaryKey()
                .WithColumn("HYG_TEIL_PROBENAHME_ID").AsString(32).NotNullable().PrimaryKey();
                
            //add indexes
            Create.Index("IX_PROBENAHMEN_P_HYG_TP_ID").OnTable("PROBENAHMEN_HYG_TEILPROBENAHMEN").OnColumn("PROBENAHMEN_ID");
            // Like the link table above, this one uses a composite key of sample id and sub-sample
            // id and one index per column. No foreign keys are declared, so the writing code alone
            // keeps these ids consistent with HYG_TEIL_PROBENAHMEN. DELETE_HYGTP_BY_ID removes
            // rows only from HYG_TEIL_PROBENAHMEN and does not touch this table.
            Create.Index("IX_HYGTP_P_HYG_TP_ID").OnTable("PROBENAHMEN_HYG_TEILPROBENAHMEN").OnColumn("HYG_TEIL_PROBENAHME_ID");


        }

        /// <summary>
        /// Downgrades the database (rollback)
        /// </summary>
        public override void Down()
        {
        }
    }
}
