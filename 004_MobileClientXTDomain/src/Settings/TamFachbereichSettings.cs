/*
 * Gives the TAM department its fixed set of server interface definitions: company records, text
 * blocks, favourites, user data, checklist definitions, documents, legal norms and a list of
 * catalogs. Each definition is built once per settings instance in a readonly field, and the
 * overridden getters hand out that same object. GetServerExportDefinitions merges the catalog list
 * with six of the single definitions into a new list. The three sample-plan getters throw
 * NotSupportedException, so callers must not request sample plans for this department.
 */
using System.Collections.Generic;
using static MobileClientXT.Foundation.FbGlobal;
using MobileClientXT.Domain.Rechtsnormen;


namespace MobileClientXT.Domain.Settings
{
    #region TAM Tabakwaren
    /// <summary>
    /// Department settings for TAM, identified by GetId as "TAM" and by GetInternalFachbereich as
    /// MobilFachbereich.TAM.
    /// </summary>
    public class TamFachbereichSettings : FachbereichSettings
    {
        public override string GetId()
        {
            return "TAM";
        }

        /// <summary>
        /// Each definition takes six arguments: two names, a domain type or null, a type from
        /// External.Generated, a display label and a version string.
        /// </summary>
        private readonly ServerInterfaceDefinition betriebServerExpDef = new ServerInterfaceDefinition("betrieb", "d0101_TAM", typeof(Betrieb), typeof(External.Generated.betriebType), "Betriebe", "1.5");
        public override ServerInterfaceDefinition GetDefaultBetriebeServerExportDefintion()
        {
            return betriebServerExpDef;
        }

        private readonly ServerInterfaceDefinition textBausteineServerExpDef = new ServerInterfaceDefinition("textBausteineInstance", "textbausteine_TAM", typeof(TextBaustein), typeof(External.Generated.textbausteinXTType), "TextBausteine TAM", "1.1");
        public override ServerInterfaceDefinition GetDefaultTextBausteineServerExportDefintion()
        {
            return textBausteineServerExpDef;
        }

        /// <summary>
        /// Any caller that asks TAM for a sample plan definition gets an exception instead of a
        /// definition, so such calls must be guarded by department.
        /// </summary>
        public override ServerInterfaceDefinition GetDefaultProbenplanServerExportDefintion()
        {
            throw new System.NotSupportedException("Probenplan is not supported in TAM");
        }
        /// <summary>
        /// These two sample plan variants also throw, and without a message text.
        /// </summary>
        public override ServerInterfaceDefinition GetDefaultNrkpProbenplanServerExportDefintion() { throw new System.NotSupportedException(); }
        public override ServerInterfaceDefinition GetDefaultHygProbenplanServerExportDefinition() { throw new System.NotSupportedException(); }

        /// <summary>
        /// The domain type here is null, unlike the company and catalog definitions.
        /// </summary>
        private readonly ServerInterfaceDefinition betriebsFavoritenServerExpDef = new ServerInterfaceDefinition("eintragBetriebsfavorit", "aBetriebsfavoriten", null, typeof(External.Generated.betriebsfavoritEintragType), "Betriebsfavoriten", "1.1");
        public override ServerInterfaceDefinition GetDefaultBetriebsFavoritenServerExportDefintion()
        {
            return betriebsFavoritenServerExpDef;
        }
        /// <summary>
        /// The domain type is null here as well.
        /// </summary>
        private readonly ServerInterfaceDefinition benutzerdatenServerExpDef = new ServerInterfaceDefinition("benutzer", "benutzerdaten", null, typeof(External.Generated.benutzerType), "Benutzerdaten", "1.3");
        public override ServerInterfaceDefinition GetDefaultBenutzerdatenServerExportDefintion()
        {
            return benutzerdatenServerExpDef;
        }

        private readonly ServerInterfaceDefinition checklistDefinitionServerExpDef = new ServerInterfaceDefinition("checklisteDefinition", "aChecklisteDef_TAM", typeof(Checklists.ChecklistDefinition), typeof(External.Generated.checklisteDefinitionType), "Checklist Definitionen TAM", "1.2");
        public override ServerInterfaceDefinition GetDefaultChecklistDefinitionServerExportDefintion()
        {
            return checklistDefinitionServerExpDef;
        }

        private readonly ServerInterfaceDefinition vademekumDokumenteServerExpDef = new ServerInterfaceDefinition("dokumentInstance", "dokumente_TAM", typeof(AttachedDocument), typeof(External.Generated.dokumentType), "Abgleich Dokumente", "1.1");
        public override ServerInterfaceDefinition GetDefaultVademekumDokumenteServerExportDefintion()
        {
            return vademekumDokumenteServerExpDef;
        }

        /// <summary>
        /// The four legal-norm definitions below are reachable only through their own getters and
        /// are not part of GetServerExportDefinitions.
        /// </summary>
        private readonly ServerInterfaceDefinition rechtsnormenDownloadDefinition = new ServerInterfaceDefinition("rechtsnormKopf", "rechtsnormKopf", typeof(Rechtsnorm), typeof(External.Generated.katalogRechtsnormKopfType), "Download Rechtsnormen", "1.0");
        public override ServerInterfaceDefinition GetRechtsnormenDownloadDefinition()
        {
            return rechtsnormenDownloadDefinition;
        }
        private readonly ServerInterfaceDefinition rechtsnormenTexteDownloadDefinition = new ServerInterfaceDefinition("rechtsnormTexte", "rechtsnormTexte", typeof(RechtsnormText), typeof(External.Generated.katalogRechtsnormTexteType), "Download Rechtsnormen Texte", "1.0");
        public override ServerInterfaceDefinition GetRechtsnormenTexteDownloadDefinition()
        {
            return rechtsnormenTexteDownloadDefinition;
        }
        /// <summary>
        /// The violation links and the cross-references below use the same first argument,
        /// "eintragRechtsnormVerweis", and differ in the second argument and the domain type.
        /// </summary>
        private readonly ServerInterfaceDefinition rechtsnormenTexteVerstossDownloadDefinition = new ServerInterfaceDefinition("eintragRechtsnormVerweis", "aRechtsnormVerstoss", typeof(RechtsnormTextVerstoss), typeof(External.Generated.rechtsnormVerstossEintragType), "Download Rechtsnormen Verstoss Verknüpfungen", "1.0");
        public override ServerInterfaceDefinition GetRechtsnormenTexteVerstossDownloadDefinition()
        {
            return rechtsnormenTexteVerstossDownloadDefinition;
        }        
        private readonly ServerInterfaceDefinition rechtsnormenTexteVerweisDownloadDefinition = new ServerInterfaceDefinition("eintragRechtsnormVerweis", "aRechtsnormVerweis", typeof(RechtsnormTextVerweis), typeof(External.Generated.rechtsnormVerweisEintragType), "Download Rechtsnormen Verweise", "1.0");
        public override ServerInterfaceDefinition GetRechtsnormenTexteVerweisDownloadDefinition()
        {
            return rechtsnormenTexteVerweisDownloadDefinition;
        }
        /// <summary>
        /// Eighteen catalog definitions. Most use the generic basisEintragType, while
        /// Kontrollarten, Maßnahmen and Kontrollpunktarten use their own generated types and
        /// element names.
        /// </summary>
        private readonly List<ServerInterfaceDefinition> catExpWorklist = new List<ServerInterfaceDefinition>() { 
            new ServerInterfaceDefinition("eintrag", "aAAW_S04", typeof(Catalogs.QmArbeitsAnweisungenCatalogEntry), typeof(External.Generated.basisEintragType), "Arbeitsanweisungen", "1.0"),
            new ServerInterfaceDefinition("eintrag", "aAnreden", typeof(Catalogs.AnredenCatalogEntry), typeof(External.Generated.basisEintragType), "Anreden Katalog", "1.0"),
            new ServerInterfaceDefinition("eintrag", "aMonate", typeof(Catalogs.MonateCatalogEntry), typeof(External.Generated.basisEintragType), "Monate Katalog", "1.0"),
            new ServerInterfaceDefinition("eintrag", "aSchweregrad", typeof(Catalogs.MassnahmenSchwereGradCatalogEntry), typeof(External.Generated.basisEintragType), "Maßnahmenschweregrade", "1.1"),
            new ServerInterfaceDefinition("eintrag", "a0101_06", typeof(Catalogs.FachbereicheCatalogEntry), typeof(External.Generated.basisEintragType), "Fachbereiche", "1.1"),
            new ServerInterfaceDefinition("eintrag", "a0101_54_TAM", typeof(Catalogs.PraxisArtenCatalogEntry), typeof(External.Generated.basisEintragType), "Praxisarten", "1.0"),
            new ServerInterfaceDefinition("eintrag", "a0101_69_TAM", typeof(Catalogs.SoftwareCatalogEntry), typeof(External.Generated.basisEintragType), "Software", "1.0"),
            new ServerInterfaceDefinition("eintrag", "a0101_70_TAM", typeof(Catalogs.PersonalFunktionCatalogEntry), typeof(External.Generated.basisEintragType), "Personalfunktion", "1.0"),
            new ServerInterfaceDefinition("eintrag", "a010108_TAM", typeof(Catalogs.BetriebsartenCatalogEntry), typeof(External.Generated.basisEintragType), "Betriebsarten", "1.0"),
            new ServerInterfaceDefinition("eintragKontrollart", "a010801_01_K_TAM", typeof(Catalogs.KontrollartenCatalogEntry), typeof(External.Generated.kontrollartEintragType), "Kontrollarten", "1.0"),
            new ServerInterfaceDefinition("eintrag", "a010801_03_K_TAM", typeof(Catalogs.KSchwerpunkteCatalogEntry), typeof(External.Generated.basisEintragType), "Schwerpunkte für Kontrollen", "1.0"),
            new ServerInterfaceDefinition("eintrag", "a010801_11_TAM", typeof(Catalogs.MerkblaetterCatalogEntry), typeof(External.Generated.basisEintragType), "Merkblätter", "1.0"),
            new ServerInterfaceDefinition("eintrag", "a0108020101_20707001_TAM", typeof(Catalogs.NachweisErwerbCatalogEntry), typeof(External.Generated.basisEintragType), "Behördenpersonal", "1.0"),
            new ServerInterfaceDefinition("eintragMassnahme", "a010803_01_TAM", typeof(Catalogs.MassnahmenCatalogEntry), typeof(External.Generated.massnahmeEintragType), "Maßnahmen", "1.0"),
            new ServerInterfaceDefinition("eintragVerstoss", "a010804_01_K_TAM", typeof(Catalogs.KontrollPunkteCatalogEntry), typeof(External.Generated.verstossEintragType), "Kontrollpunktarten", "1.1"),
            new ServerInterfaceDefinition("eintrag", "a0303_01_TAM", typeof(Catalogs.DokumentArtCatalogEntry), typeof(External.Generated.basisEintragType), "Dokumentenarten", "1.0"),
            new ServerInterfaceDefinition("eintrag", "d0102_AMT_1_TAM", typeof(Catalogs.BehoerdenPersonalCatalogEntry), typeof(External.Generated.basisEintragType), "Behördenpersonal", "1.0"),
            new ServerInterfaceDefinition("eintrag", "d0302_TAM", typeof(Catalogs.VorgangCatalogEntry), typeof(External.Generated.basisEintragType), "Vorgänge", "1.0"),
        };
        /// <summary>
        /// Returns the field itself, not a copy. An item added to or removed from the result
        /// changes every later call on this instance, and it also changes what
        /// GetServerExportDefinitions copies.
        /// </summary>
        public override List<ServerInterfaceDefinition> GetDefaultCatalogServerExportDefintions()
        {
            return catExpWorklist;
        }

        /// <summary>
        /// Copies the catalog list into a new list, then the collection initializer appends the six
        /// single definitions after it, giving 18 + 6 = 24 entries. Changing this list does not
        /// touch catExpWorklist.
        /// </summary>
        public override List<ServerInterfaceDefinition> GetServerExportDefinitions()
        {
            return new List<ServerInterfaceDefinition>(catExpWorklist)
            {
                betriebServerExpDef,
                textBausteineServerExpDef,
                betriebsFavoritenServerExpDef,
                benutzerdatenServerExpDef,
                checklistDefinitionServerExpDef,
                vademekumDokumenteServerExpDef
            };
        }

        public override MobilFachbereich GetInternalFachbereich()
        {
            return MobilFachbereich.TAM;
        }

        /// <summary>
        /// TAM does not treat the main type of company as relevant.
        /// </summary>
        public override bool IsHauptbetriebsartRelevant()
        {
            return false;
        }

        /// <summary>
        /// No TAM-specific setup; all definitions come from the field initializers.
        /// </summary>
        public TamFachbereichSettings() : base()
        {
        }


    }
    #endregion
}
