/*
 * Adds an Int16 column IS_EMAIL_VERSAND with default 1 to eleven tables, then sets it to 1 on
 * every row already there. FluentMigrator runs Up only while this version is not yet recorded as
 * applied, and records the version afterwards.
 */
namespace MobileClientXT.Migration
{
    using FluentMigrator;
    using MobileClientXT.Foundation;

    /// <summary>
    /// The version number fixes where this migration falls in FluentMigrator's ascending run order,
    /// so it runs before 20181106131454.
    /// </summary>
    [Migration(20180831103451)]
    public class Migration20180831103451 : Migration
    {
        public override void Up()
        {
            // Kontrollen - Mail-Versand
            this.Alter.Table("FM_KONTROLLEN").AddColumn("IS_EMAIL_VERSAND").AsInt16().WithDefaultValue(1);
            // The explicit UPDATE puts 1 into rows that existed before the column was added, so
            // they do not depend on how the database fills a new column's default into old rows.
            this.Execute.Sql("UPDATE FM_KONTROLLEN SET IS_EMAIL_VERSAND = 1");
            this.Alter.Table("LM_KONTROLLEN").AddColumn("IS_EMAIL_VERSAND").AsInt16().WithDefaultValue(1);
            this.Execute.Sql("UPDATE LM_KONTROLLEN SET IS_EMAIL_VERSAND = 1");
            this.Alter.Table("TAM_KONTROLLEN").AddColumn("IS_EMAIL_VERSAND").AsInt16().WithDefaultValue(1);
            this.Execute.Sql("UPDATE TAM_KONTROLLEN SET IS_EMAIL_VERSAND = 1");
            
            // Probenahmen
            this.Alter.Table("LM_PROBENAHMEN").AddColumn("IS_EMAIL_VERSAND").AsInt16().WithDefaultValue(1);
            this.Execute.Sql("UPDATE LM_PROBENAHMEN SET IS_EMAIL_VERSAND = 1");
            
            this.Alter.Table("FM_PROBENAHMEN").AddColumn("IS_EMAIL_VERSAND").AsInt16().WithDefaultValue(1);
            this.Execute.Sql("UPDATE FM_PROBENAHMEN SET IS_EMAIL_VERSAND = 1");
            
            this.Alter.Table("HYG_PROBENAHMEN").AddColumn("IS_EMAIL_VERSAND").AsInt16().WithDefaultValue(1);
            this.Execute.Sql("UPDATE HYG_PROBENAHMEN SET IS_EMAIL_VERSAND = 1");
            
            this.Alter.Table("NRKP_PROBENAHMEN").AddColumn("IS_EMAIL_VERSAND").AsInt16().WithDefaultValue(1);
            this.Execute.Sql("UPDATE NRKP_PROBENAHMEN SET IS_EMAIL_VERSAND = 1");
            
            // Betriebsbesuch
            this.Alter.Table("BETRIEBS_BESUCHE").AddColumn("IS_EMAIL_VERSAND").AsInt16().WithDefaultValue(1);
            this.Execute.Sql("UPDATE BETRIEBS_BESUCHE SET IS_EMAIL_VERSAND = 1");
            
            // Weitere Tätigkeiten
            this.Alter.Table("WEITERE_TAETIGKEITEN").AddColumn("IS_EMAIL_VERSAND").AsInt16().WithDefaultValue(1);
            this.Execute.Sql("UPDATE WEITERE_TAETIGKEITEN SET IS_EMAIL_VERSAND = 1");

            // Risiko-Bewertungen
            this.Alter.Table("RISIKO_BEWERTUNGEN").AddColumn("IS_EMAIL_VERSAND").AsInt16().WithDefaultValue(1);
            this.Execute.Sql("UPDATE RISIKO_BEWERTUNGEN SET IS_EMAIL_VERSAND = 1");

            // The same add-then-update pair applies here, and the UPDATE must stay after AddColumn
            // because the column does not exist before it.
            this.Alter.Table("TAETIGKEIT_HISTORIE").AddColumn("IS_EMAIL_VERSAND").AsInt16().WithDefaultValue(1);
            this.Execute.Sql("UPDATE TAETIGKEIT_HISTORIE SET IS_EMAIL_VERSAND = 1");
        }

        /// <summary>
        /// Down makes no change, so rolling back this version leaves all eleven columns and their
        /// values in place.
        /// </summary>
        public override void Down()
        {
        }
    }
}
