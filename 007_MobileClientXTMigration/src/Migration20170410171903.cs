/*
 * Adds eight columns to BETRIEBE and then creates the lookup table CAT_PROBENPLAN_JAHR, indexed on
 * CODE and EXTERNALID. The IS_ flags and STRECKENGESCHAEFT_ANTEIL default to 0. The two C_PP_
 * columns are 32 characters wide, the same width as the ID keys of the lookup tables created in
 * this document. Each AddColumn call runs as its own ALTER TABLE step.
 */
using System;
using System.Linq;
using FluentMigrator;

namespace MobileClientXT.Migration
{
    [Migration(20170410171903)]
    public class Migration20170410171903 : global::FluentMigrator.Migration
    {
        public override void Up()
        {
            Alter.Table("BETRIEBE").AddColumn("IS_STRECKENGESCHAEFT").AsInt16().WithDefaultValue(0);
            Alter.Table("BETRIEBE").AddColumn("STRECKENGESCHAEFT_ANTEIL").AsInt32().WithDefaultValue(0);
            Alter.Table("BETRIEBE").AddColumn("IS_PP_GESETZT").AsInt16().WithDefaultValue(0);
            Alter.Table("BETRIEBE").AddColumn("C_PP_GESETZT_JAHR").AsString(32);
            Alter.Table("BETRIEBE").AddColumn("C_PP_GESETZT_BETRIEB_KATEGORIE").AsString(32);
            // The free-text column uses Firebird's text BLOB type, which AsCustom passes through
            // unchanged.
            Alter.Table("BETRIEBE").AddColumn("PP_GESETZT_BEMERKUNG").AsCustom("BLOB SUB_TYPE TEXT SEGMENT SIZE 20");
            Alter.Table("BETRIEBE").AddColumn("IS_EINFACHE_MFM").AsInt16().WithDefaultValue(0);
            Alter.Table("BETRIEBE").AddColumn("IS_UMSCHLAG_FM_IA").AsInt16().WithDefaultValue(0);

            // Create table CAT_PROBENPLAN_JAHR
            Create.Table("CAT_PROBENPLAN_JAHR")
            .WithColumn("ID").AsString(32).NotNullable().PrimaryKey()
            .WithColumn("NAME").AsString(255)
            .WithColumn("SHORTNAME").AsString(128)
            .WithColumn("POS").AsInt32()
            .WithColumn("CODE").AsString(128).NotNullable()
            .WithColumn("EXTERNALID").AsInt64().NotNullable()
            .WithColumn("DELETED").AsInt16().WithDefaultValue(0)
            .WithColumn("CREATED_ON").AsDateTime()
            .WithColumn("UPDATED_ON").AsDateTime();
            // This index has no name, so FluentMigrator derives one; the EXTERNALID index below is
            // named explicitly.
            Create.Index()
                .OnTable("CAT_PROBENPLAN_JAHR").OnColumn("CODE");
            Create.Index("IX_CAT_PROBENPLAN_JAHR_EXTID")
                .OnTable("CAT_PROBENPLAN_JAHR").OnColumn("EXTERNALID");
        }

        /// <summary>
        /// Down is empty, so rolling back leaves all these columns and the table in place.
        /// </summary>
        public override void Down()
        {
        }
    }
}
