/*
 * Supplies the fixed configuration for the LM subject area: its identifier, its internal enum
 * value, one flag, and the server interface definitions that describe which data sets are
 * exchanged. Each data set is described by a ServerInterfaceDefinition built from six arguments:
 * two identifier strings, a model type (null in two cases), a generated type, a readable label and
 * a version string. Single data sets are held in readonly fields and handed out by overriding
 * getters, while catalogs are kept together in one private list. The two list-producing methods
 * copy that list and add the Top Ten catalog only when the inherited
 * IsKontrollpunktAssistentEnabled is set. The full export list also appends nine of the single
 * data-set definitions.
 */
using System.Collections.Generic;
using MobileClientXT.Domain.External.Generated;
using MobileClientXT.Domain.Catalogs;
using System.Xml.Serialization;
using static MobileClientXT.Foundation.FbGlobal;
using NLog;

namespace MobileClientXT.Domain.Settings
{
    /// <summary>
    /// Overrides the base's abstract or virtual lookups with fixed values. The only output that can
    /// change after construction is whether the Top Ten catalog is included, because
    /// IsKontrollpunktAssistentEnabled is read from the base on every list request.
    /// </summary>
    public class LmFachbereichSettings : FachbereichSettings
    {
        /// <summary>
        /// Auto-property that stays false until something sets it. No member of this class reads
        /// it, so whatever it controls is decided entirely by callers.
        /// </summary>
        public bool IsProbenahmeSettingsGlobal { get; set; }

        /// <summary>
        /// The body is empty, but under C# rules every field initializer below runs before the base
        /// constructor. Even a virtual getter called from the base constructor would therefore find
        /// its definition already set.
        /// </summary>
        public LmFachbereichSettings()
        {
        }

        /// <summary>
        /// Returns the same abbreviation that GetInternalFachbereich returns as an enum value. If
        /// one of them changes, change the other to match.
        /// </summary>
        public override string GetId()
        {
            return "LM";
        }

        /// <summary>
        /// Betrieb data set. Because it is a readonly field initializer, it is built once per
        /// settings instance. GetServerExportDefinitions appends this same field, so the getter and
        /// the full list refer to the same definition.
        /// </summary>
        private readonly ServerInterfaceDefinition betriebServerExpDef = new ServerInterfaceDefinition(
            "betrieb",
            "d0101",
            typeof(Betrieb),
            typeof(betriebType),
            "Betriebe",
            "2.10"
            );

        /// <summary>
        /// Returns the stored field instead of constructing a new definition, so repeated calls on
        /// one settings object all yield the definition built at construction.
        /// </summary>
        public override ServerInterfaceDefinition GetDefaultBetriebeServerExportDefintion()
        {
            return betriebServerExpDef;
        }

        /// <summary>
        /// Text-block data set. Like the Betrieb definition, it is served by its own getter and is
        /// also appended to the full export list.
        /// </summary>
        private readonly ServerInterfaceDefinition textBausteineServerExpDef = new ServerInterfaceDefinition(
            "textBausteineInstance",
            "textbausteine",
            typeof(TextBaustein),
            typeof(textbausteinXTType),
            "TextBausteine LM",
            "1.1"
            );

        /// <summary>
        /// Hands back the text-block field built at construction; nothing is created per call.
        /// </summary>
        public override ServerInterfaceDefinition GetDefaultTextBausteineServerExportDefintion()
        {
            return textBausteineServerExpDef;
        }

        /// <summary>
        /// First of three sample-plan definitions. Their second strings share the "d0118_" prefix
        /// and differ only in the suffix, and each pairs its own position type with its own
        /// generated plan type.
        /// </summary>
        private readonly ServerInterfaceDefinition probenplanServerExpDef = new ServerInterfaceDefinition(
            "probenplanLm",
            "d0118_P",
            typeof(LmProbenplanPosition),
            typeof(probenplanLmType),
            "Probenplan LM",
            "1.6"
            );

        /// <summary>
        /// Returns the LM sample-plan field; the HYG and NRKP plans have separate getters.
        /// </summary>
        public override ServerInterfaceDefinition GetDefaultProbenplanServerExportDefintion()
        {
            return probenplanServerExpDef;
        }

        /// <summary>
        /// NRKP sample-plan data set, built from the NrkpProbenplanPosition model type and the
        /// probenplanNrkpType generated type.
        /// </summary>
        private readonly ServerInterfaceDefinition nrkpProbenplanServerExpDef = new ServerInterfaceDefinition(
            "probenplanNrkp",
            "d0118_NRKP",
            typeof(NrkpProbenplanPosition),
            typeof(probenplanNrkpType),
            "Probenplan NRKP",
            "1.1"
            );

        /// <summary>
        /// Returns the NRKP sample-plan field built at construction.
        /// </summary>
        public override ServerInterfaceDefinition GetDefaultNrkpProbenplanServerExportDefintion()
        {
            return nrkpProbenplanServerExpDef;
        }

        /// <summary>
        /// HYG sample-plan data set. In GetServerExportDefinitions it is appended before the NRKP
        /// plan, the reverse of the order in which the fields are declared.
        /// </summary>
        private readonly ServerInterfaceDefinition hygProbenplanServerExpDef = new ServerInterfaceDefinition(
            "probenplanHyg",
            "d0118_HYG",
            typeof(HygProbenplanPosition),
            typeof(probenplanHygType),
            "Probenplan HYG",
            "1.1"
            );

        /// <summary>
        /// Returns the HYG sample-plan field built at construction.
        /// </summary>
        public override ServerInterfaceDefinition GetDefaultHygProbenplanServerExportDefinition()
        {
            return hygProbenplanServerExpDef;
        }

        /// <summary>
        /// Passes null in the model-type slot, where most definitions name a class. Any code that
        /// reads that slot from this definition must allow null.
        /// </summary>
        private readonly ServerInterfaceDefinition betriebsFavoritenServerExpDef = new ServerInterfaceDefinition(
            "eintragBetriebsfavorit",
            "aBetriebsfavoriten",
            null,
            typeof(betriebsfavoritEintragType),
            "Betriebsfavoriten",
            "1.1"
            );

        /// <summary>
        /// Returns the favourites definition with its null model type unchanged.
        /// </summary>
        public override ServerInterfaceDefinition GetDefaultBetriebsFavoritenServerExportDefintion()
        {
            return betriebsFavoritenServerExpDef;
        }

        /// <summary>
        /// User-data definition. It also passes null as the model type, so it has only a generated
        /// type to work with.
        /// </summary>
        private readonly ServerInterfaceDefinition benutzerdatenServerExpDef = new ServerInterfaceDefinition(
            "benutzer",
            "benutzerdaten",
            null,
            typeof(benutzerType),
            "Benutzerdaten",
            "1.3"
            );

        /// <summary>
        /// Returns the user-data field built at construction.
        /// </summary>
        public override ServerInterfaceDefinition GetDefaultBenutzerdatenServerExportDefintion()
        {
            return benutzerdatenServerExpDef;
        }

        /// <summary>
        /// Checklist definition data set, using the Checklists.ChecklistDefinition model type. The
        /// checklist catalog is a separate entry in catExpWorklist that uses CheckListCatalogEntry.
        /// </summary>
        private readonly ServerInterfaceDefinition checklistDefinitionServerExpDef = new ServerInterfaceDefinition(
           "checklisteDefinition",
           "aChecklisteDef_LM",
           typeof(Checklists.ChecklistDefinition),
           typeof(checklisteDefinitionType),
           "Checklist Definitionen LM",
           "1.1"
           );

        /// <summary>
        /// Returns the checklist-definition field, which is also among the nine definitions
        /// appended by GetServerExportDefinitions.
        /// </summary>
        public override ServerInterfaceDefinition GetDefaultChecklistDefinitionServerExportDefintion()
        {
            return checklistDefinitionServerExpDef;
        }

        /// <summary>
        /// Document exchange definition, using the AttachedDocument model type and the dokumentType
        /// generated type.
        /// </summary>
        private readonly ServerInterfaceDefinition vademekumDokumenteServerExpDef = new ServerInterfaceDefinition(
            "dokumentInstance",
            "dokumente",
            typeof(AttachedDocument),
            typeof(dokumentType),
            "Abgleich Dokumente",
            "1.3"
            );

        /// <summary>
        /// Returns the document field. In the full export list it is the last fixed definition
        /// appended.
        /// </summary>
        public override ServerInterfaceDefinition GetDefaultVademekumDokumenteServerExportDefintion()
        {
            return vademekumDokumenteServerExpDef;
        }

        /// <summary>
        /// First of four Rechtsnormen downloads: header, texts, violation links and reference
        /// links. None of the four is added by GetServerExportDefinitions, so they are reachable
        /// only through their own getters.
        /// </summary>
        private readonly ServerInterfaceDefinition rechtsnormenDownloadDefinition = new ServerInterfaceDefinition(
            "rechtsnormKopf",
            "rechtsnormKopf",
            typeof(Rechtsnormen.Rechtsnorm),
            typeof(katalogRechtsnormKopfType),
            "Download Rechtsnormen",
            "1.0"
            );

        /// <summary>
        /// Returns the Rechtsnorm header definition built at construction.
        /// </summary>
        public override ServerInterfaceDefinition GetRechtsnormenDownloadDefinition()
        {
            return rechtsnormenDownloadDefinition;
        }

        /// <summary>
        /// Rechtsnorm texts download, built from the RechtsnormText model type and the
        /// katalogRechtsnormTexteType generated type.
        /// </summary>
        private readonly ServerInterfaceDefinition rechtsnormenTexteDownloadDefinition = new ServerInterfaceDefinition(
            "rechtsnormTexte",
            "rechtsnormTexte",
            typeof(Rechtsnormen.RechtsnormText),
            typeof(katalogRechtsnormTexteType),
            "Download Rechtsnormen Texte",
            "1.0"
            );

        /// <summary>
        /// Returns the texts definition built at construction.
        /// </summary>
        public override ServerInterfaceDefinition GetRechtsnormenTexteDownloadDefinition()
        {
            return rechtsnormenTexteDownloadDefinition;
        }

        /// <summary>
        /// Links Rechtsnorm texts to violations, built from the RechtsnormTextVerstoss model type
        /// and the rechtsnormVerstossEintragType generated type.
        /// </summary>
        private readonly ServerInterfaceDefinition rechtsnormenTexteVerstossDownloadDefinition = new ServerInterfaceDefinition(
            "eintragRechtsnormVerstoss",
            "aRechtsnormVerstoss",
            typeof(Rechtsnormen.RechtsnormTextVerstoss),
            typeof(rechtsnormVerstossEintragType),
            "Download Rechtsnormen Verstoss Verknüpfungen",
            "1.0"
            );

        /// <summary>
        /// Returns the violation-link definition built at construction.
        /// </summary>
        public override ServerInterfaceDefinition GetRechtsnormenTexteVerstossDownloadDefinition()
        {
            return rechtsnormenTexteVerstossDownloadDefinition;
        }

        /// <summary>
        /// Links Rechtsnorm texts to references, built from the RechtsnormTextVerweis model type
        /// and the rechtsnormVerweisEintragType generated type.
        /// </summary>
        private readonly ServerInterfaceDefinition rechtsnormenTexteVerweisDownloadDefinition = new ServerInterfaceDefinition(
            "eintragRechtsnormVerweis",
            "aRechtsnormVerweis",
            typeof(Rechtsnormen.RechtsnormTextVerweis),
            typeof(rechtsnormVerweisEintragType),
            "Download Rechtsnormen Verweise",
            "1.0"
            );

        /// <summary>
        /// Returns the reference-link definition built at construction.
        /// </summary>
        public override ServerInterfaceDefinition GetRechtsnormenTexteVerweisDownloadDefinition()
        {
            return rechtsnormenTexteVerweisDownloadDefinition;
        }

        /// <summary>
        /// Catalog definitions shared by both list methods. Most entries use basisEintragType and
        /// differ only in identifiers, model type, label and version; catalogs with extra payload
        /// use dedicated generated types, such as mitAdresseEintragType for the Hersteller,
        /// Lieferant and Tierhalter catalogs. The field is private and both readers copy it before
        /// adding anything, so it keeps exactly these entries for the life of the instance. The two
        /// Kontrollpunktassistent entries at the end are always present, regardless of
        /// IsKontrollpunktAssistentEnabled.
        /// </summary>
        private readonly List<ServerInterfaceDefinition> catExpWorklist = new List<ServerInterfaceDefinition>() 
        { 
            new ServerInterfaceDefinition(
            "eintrag",
            "aAAW_S04",
            typeof(QmArbeitsAnweisungenCatalogEntry),
            typeof(basisEintragType),
            "Arbeitsanweisungen",
            "1.0"
            ),
            new ServerInterfaceDefinition(
            "eintrag",
            "aAnreden",
            typeof(AnredenCatalogEntry),
            typeof(basisEintragType),
            "Anreden Katalog",
            "1.0"
            ),
            new ServerInterfaceDefinition(
            "eintrag",
            "aMonate",
            typeof(MonateCatalogEntry),
            typeof(basisEintragType),
            "Monate Katalog",
            "1.0"
            ),
            new ServerInterfaceDefinition(
            "eintrag",
            "aBezugsquellen",
            typeof(BezugsquellenArtenCatalogEntry),
            typeof(basisEintragType),
            "Bezugsquellen",
            "1.1"
            ),
            new ServerInterfaceDefinition(
            "eintragCheckliste",
            "aCheckliste",
            typeof(CheckListCatalogEntry),
            typeof(checklisteEintragType),
            "Checklisten",
            "1.1"
            ),
            new ServerInterfaceDefinition(
            "eintrag",
            "aFundstellen",
            typeof(BezeichnungsFundstellenCatalogEntry),
            typeof(basisEintragType),
            "Fundstellen der Produktbereichnung",
            "1.1"
            ),
            new ServerInterfaceDefinition(
            "eintrag",
            "aHaltbarkeit",
            typeof(HaltbarkeitsArtenCatalogEntry),
            typeof(basisEintragType),
            "Haltbarkeitsarten",
            "1.1"
            ),
            new ServerInterfaceDefinition(
            "eintragMitAdresse",
            "aHersteller",
            typeof(HerstellerCatalogEntry),
            typeof(mitAdresseEintragType),
            "Hersteller Katalog",
            "1.2"
            ),
            new ServerInterfaceDefinition(
            "eintragMitAdresse",
            "aLieferant",
            typeof(LieferantCatalogEntry),
            typeof(mitAdresseEintragType),
            "Lieferant Katalog",
            "1.0"
            ),
            new ServerInterfaceDefinition(
            "eintrag",
            "aProbenummer",
            typeof(ProbenummerCatalogEntry),
            typeof(basisEintragType),
            "Probenummern",
            "1.0"
            ),
            new ServerInterfaceDefinition(
            "eintrag",
            "aSchweregrad",
            typeof(MassnahmenSchwereGradCatalogEntry),
            typeof(basisEintragType),
            "Maßnahmenschweregrade",
            "1.1"
            ),
            new ServerInterfaceDefinition(
            "eintragMitAdresse",
            "aTierhalter",
            typeof(TierhalterCatalogEntry),
            typeof(mitAdresseEintragType),
            "Tierhalter",
            "1.0"
            ),
            new ServerInterfaceDefinition(
            "eintrag",
            "a0101_06",
            typeof(FachbereicheCatalogEntry),
            typeof(basisEintragType),
            "Fachbereiche",
            "1.1"
            ),
            new ServerInterfaceDefinition(
            "eintrag",
            "a0101_301",
            typeof(DatenloggerCatalogEntry),
            typeof(basisEintragType),
            "Datenlogger Katalog",
            "1.1"
            ),
            new ServerInterfaceDefinition(
            "eintrag",
            "a0101_351",
            typeof(AnlieferOrteCatalogEntry),
            typeof(basisEintragType),
            "Anlieferorte",
            "1.1"
            ),
            new ServerInterfaceDefinition(
            "eintrag",
            "a0101_47",
            typeof(EntnahmeplatzCatalogEntry),
            typeof(basisEintragType),
            "Entnahmeplätze/Betriebsabteilungen",
            "1.1"
            ),
            new ServerInterfaceDefinition(
            "eintragTextelement",
            "a0101_601",
            typeof(TextElementCatalogEntry),
            typeof(textelementEintragType),
            "Textelemente",
            "1.0"
            ),
            new ServerInterfaceDefinition(
            "eintrag",
            "a0101_70",
            typeof(PersonalFunktionCatalogEntry),
            typeof(basisEintragType),
            "Personalfunktion",
            "1.0"
            ),
            new ServerInterfaceDefinition(
            "eintrag",
            "a0101_71",
            typeof(SachkundeNachweisCatalogEntry),
            typeof(basisEintragType),
            "Sachkundenachweise",
            "1.0"
            ),
            new ServerInterfaceDefinition(
            "eintrag",
            "a010108",
            typeof(BetriebsartenCatalogEntry),
            typeof(basisEintragType),
            "Betriebsarten",
            "1.2"
            ),
            new ServerInterfaceDefinition(
            "eintrag",
            "a0106_02",
            typeof(GeschlechtCatalogEntry),
            typeof(basisEintragType),
            "Geschlecht",
            "1.0"
            ),
            new ServerInterfaceDefinition(
            "eintragKontrollart",
            "a010801_01_K",
            typeof(KontrollartenCatalogEntry),
            typeof(kontrollartEintragType),
            "Kontrollarten",
            "1.1"
            ),
            new ServerInterfaceDefinition(
            "eintrag",
            "a010801_01_P",
            typeof(ProbenartenCatalogEntry),
            typeof(basisEintragType),
            "Probenarten",
            "1.1"
            ),
            new ServerInterfaceDefinition(
            "eintrag",
            "a010801_01_W",
            typeof(WeitereTaetigkeitsArtenCatalogEntry),
            typeof(basisEintragType),
            "Arten Weiterer Tätigkeiten",
            "1.0"
            ),
            new ServerInterfaceDefinition(
            "eintrag",
            "a010801_01_HYG",
            typeof(HygProbenartenCatalogEntry),
            typeof(basisEintragType),
            "Hygieneprobenarten",
            "1.0"
            ),
            new ServerInterfaceDefinition(
            "eintrag",
            "a010801_01_NRKP",
            typeof(NrkpProbenartenCatalogEntry),
            typeof(basisEintragType),
            "NRKP-Probenarten",
            "1.0"
            ),
            new ServerInterfaceDefinition(
            "eintrag",
            "a010801_03_K",
            typeof(KSchwerpunkteCatalogEntry),
            typeof(basisEintragType),
            "Schwerpunkte für Kontrollen",
            "1.1"
            ),
            new ServerInterfaceDefinition(
            "eintrag",
            "a010801_03_P",
            typeof(PSchwerpunkteCatalogEntry),
            typeof(basisEintragType),
            "Probenhame-Schwerpunkte",
            "1.1"
            ),
            new ServerInterfaceDefinition(
            "eintrag",
            "a010801_03_HYG",
            typeof(HygPSchwerpunkteCatalogEntry),
            typeof(basisEintragType),
            "Hygieneprobenhame-Schwerpunkte",
            "1.0"
            ),
            new ServerInterfaceDefinition(
            "eintrag",
            "a010801_03_NRKP",
            typeof(NrkpPSchwerpunkteCatalogEntry),
            typeof(basisEintragType),
            "Nrkp-Probenhame-Schwerpunkte",
            "1.0"
            ),
            new ServerInterfaceDefinition(
            "eintrag",
            "a010801_11",
            typeof(MerkblaetterCatalogEntry),
            typeof(basisEintragType),
            "Merkblätter",
            "1.1"
            ),
            new ServerInterfaceDefinition(
            "eintrag",
            "a0108020101_24011001",
            typeof(HaltungsformGefluegelCatalogEntry),
            typeof(basisEintragType),
            "Haltungsformen (Geflügel)",
            "1.0"
            ),
            new ServerInterfaceDefinition(
            "eintrag",
            "a0108020101_24012001",
            typeof(HaltungsformWildCatalogEntry),
            typeof(basisEintragType),
            "Haltungsformen (Wild)",
            "1.0"
            ),
            new ServerInterfaceDefinition(
            "eintrag",
            "a0108020101_26953001",
            typeof(JahresUmsatzCatalogEntry),
            typeof(basisEintragType),
            "Jahresumsatz",
            "1.0"
            ),
            new ServerInterfaceDefinition(
            "eintrag",
            "a0108020101_29861001",
            typeof(ProduktklasseMarktkontrolleCatalogEntry),
            typeof(basisEintragType),
            "Produktklasse Marktkontrolle",
            "1.0"
            ),
            new ServerInterfaceDefinition(
            "eintragMassnahme",
            "a010803_01",
            typeof(MassnahmenCatalogEntry),
            typeof(massnahmeEintragType),
            "Maßnahmen",
            "1.1"
            ),
            new ServerInterfaceDefinition(
            "eintrag",
            "a010803_02",
            typeof(MassnahmeStatusCatalogEntry),
            typeof(basisEintragType),
            "Maßnahmestatus",
            "1.1"
            ),
            new ServerInterfaceDefinition(
            "eintragVerstoss",
            "a010804_01_K",
            typeof(KontrollPunkteCatalogEntry),
            typeof(verstossEintragType),
            "Kontrollpunktarten",
            "1.5"
            ),
            new ServerInterfaceDefinition(
            "eintrag",
            "a0113_05",
            typeof(ExterneProbenkennungsArtenCatalogEntry),
            typeof(basisEintragType),
            "Externe Probenkennungen",
            "1.1"
            ),
            new ServerInterfaceDefinition(
            "eintrag",
            "a0113_06",
            typeof(ZusatzMatrixCodeAngabenCatalogEntry),
            typeof(basisEintragType),
            "Zusätzliche angaben zur Produktart",
            "1.1"
            ),
            new ServerInterfaceDefinition(
            "eintrag",
            "a0113_11",
            typeof(HerkunftAngabenCatalogEntry),
            typeof(basisEintragType),
            "Angaben zur Herkunft",
            "1.1"
            ),
            new ServerInterfaceDefinition(
            "eintrag",
            "a0113_12",
            typeof(VerarbeitungenCatalogEntry),
            typeof(basisEintragType),
            "Be-Verarbeitungen",
            "1.1"
            ),
            new ServerInterfaceDefinition(
            "eintrag",
            "a0113_13",
            typeof(VerpackungenCatalogEntry),
            typeof(basisEintragType),
            "Verpackungen",
            "1.1"
            ),
            new ServerInterfaceDefinition(
            "eintrag",
            "a0113_17",
            typeof(EinheitenCatalogEntry),
            typeof(basisEintragType),
            "Einheiten",
            "1.1"
            ),
            new ServerInterfaceDefinition(
            "eintrag",
            "a0113_200",
            typeof(GzpCatalogEntry),
            typeof(basisEintragType),
            "Gegen-Zweitprobe-Arten",
            "1.1"
            ),
            new ServerInterfaceDefinition(
            "eintrag",
            "a0113_201",
            typeof(EntschaedigungenCatalogEntry),
            typeof(basisEintragType),
            "Entschädigungsarten",
            "1.1"
            ),
            new ServerInterfaceDefinition(
            "eintrag",
            "a0113_202",
            typeof(VersandartenCatalogEntry),
            typeof(basisEintragType),
            "Versandarten",
            "1.1"
            ),
            new ServerInterfaceDefinition(
            "eintrag",
            "a0113_204",
            typeof(GebindeCatalogEntry),
            typeof(basisEintragType),
            "Gebinde",
            "1.1"
            ),
            new ServerInterfaceDefinition(
            "eintrag",
            "a0113_205",
            typeof(AuszeichnungenCatalogEntry),
            typeof(basisEintragType),
            "Auszeichnungen",
            "1.1"
            ),
            new ServerInterfaceDefinition(
            "eintrag",
            "a0113_206",
            typeof(AngebotsformenCatalogEntry),
            typeof(basisEintragType),
            "Angebotsformen",
            "1.1"
            ),
            new ServerInterfaceDefinition(
            "eintrag",
            "a0113_207",
            typeof(KuehlungenCatalogEntry),
            typeof(basisEintragType),
            "Kühlung",
            "1.1"
            ),
            new ServerInterfaceDefinition(
            "eintrag",
            "a0113_209",
            typeof(StoffgruppeCatalogEntry),
            typeof(basisEintragType),
            "Stoffgruppen",
            "1.0"
            ),
            new ServerInterfaceDefinition(
            "eintrag",
            "a0113_211",
            typeof(ProbenahmeOrtCatalogEntry),
            typeof(basisEintragType),
            "Probenahmeorte",
            "1.0"
            ),
            new ServerInterfaceDefinition(
            "eintrag",
            "a0113_214",
            typeof(ProbenahmeMethodenCatalogEntry),
            typeof(basisEintragType),
            "Probenahme Methoden",
            "1.1"
            ),
            new ServerInterfaceDefinition(
            "eintrag",
            "a0113_215",
            typeof(UntersuchungsZieleCatalogEntry),
            typeof(basisEintragType),
            "Untersuchungsziele",
            "1.1"
            ),
            new ServerInterfaceDefinition(
            "eintrag",
            "a011303_01",
            typeof(ProduktartenCatalogEntry),
            typeof(basisEintragType),
            "Produktarten",
            "1.1"
            ),
            new ServerInterfaceDefinition(
            "eintrag",
            "a011303_11",
            typeof(NrkpTierartCatalogEntry),
            typeof(basisEintragType),
            "NRKP-Tierarten",
            "1.0"
            ),
            new ServerInterfaceDefinition(
            "eintrag",
            "a011303_12",
            typeof(NrkpMaterialCatalogEntry),
            typeof(basisEintragType),
            "NRKP-Material",
            "1.0"
            ),
            new ServerInterfaceDefinition(
            "eintragAdv",
            "a011303_14",
            typeof(HygMaterialCatalogEntry),
            typeof(advEintragType),
            "HYG-Material",
            "1.1"
            ),
            new ServerInterfaceDefinition(
            "eintragAdv",
            "a011303_15",
            typeof(HygTierartCatalogEntry),
            typeof(advEintragType),
            "HYG-Tierarten",
            "1.1"
            ),
            new ServerInterfaceDefinition(
            "eintragRisikobeurteilung",
            "a0115_01",
            typeof(RisikoBeurteilungsartenCatalogEntry),
            typeof(risikobeurteilungEintragType),
            "Risikobeurteilungsarten",
            "1.1"
            ),
            new ServerInterfaceDefinition(
            "eintragRisikoklasse",
            "a011501_00",
            typeof(RisikoKlassenCatalogEntry),
            typeof(risikoklassenEintragType),
            "Risikoklassen",
            "1.2"
            ),
            new ServerInterfaceDefinition(
            "eintrag",
            "a24",
            typeof(LaenderCatalogEntry),
            typeof(basisEintragType),
            "Länder/Staaten",
            "1.1"
            ),
            new ServerInterfaceDefinition(
            "eintrag",
            "a25",
            typeof(GemeindenCatalogEntry),
            typeof(basisEintragType),
            "Bundesländer",
            "1.1"
            ),
            new ServerInterfaceDefinition(
            "eintragGemeinde",
            "a26",
            typeof(PostleitzahlenCatalogEntry),
            typeof(gemeindeEintragType),
            "Gemeinden/Postleitzahlen",
            "1.1"
            ),
            new ServerInterfaceDefinition(
            "eintrag",
            "a0303_01",
            typeof(DokumentArtCatalogEntry),
            typeof(basisEintragType),
            "Dokumentenarten",
            "1.0"
            ),
            new ServerInterfaceDefinition(
            "eintrag",
            "d0101_uamt",
            typeof(UntersuchungsAemterCatalogEntry),
            typeof(basisEintragType),
            "Untersuchungsämter",
            "1.2"
            ),
            new ServerInterfaceDefinition(
            "eintrag",
            "d0102_AMT_1",
            typeof(BehoerdenPersonalCatalogEntry),
            typeof(basisEintragType),
            "Behördenpersonal",
            "1.1"
            ),
            new ServerInterfaceDefinition(
            "eintrag",
            "d0302",
            typeof(VorgangCatalogEntry),
            typeof(basisEintragType),
            "Vorgänge",
            "1.0"
            ),
            new ServerInterfaceDefinition(
            "eintragAssistentAbteilung",
            "aAssistentAbteilung",
            typeof(KontrollpunktAssistentRootNodeCatalogEntry),
            typeof(assistentAbteilungEintragType),
            "Kontrollpunkteassistent Abteilungen",
            "1.0"
            ),
            new ServerInterfaceDefinition(
            "eintragAssistentHierarchie",
            "aAssistentHierarchie",
            typeof(KontrollpunktAssistentTreeNodeCatalogEntry),
            typeof(assistentHierarchieEintragType),
            "Kontrollpunkteassistent Auswahlpunkte",
            "1.0"
            )
        };

        /// <summary>
        /// Builds the catalog list by copying catExpWorklist and adding the Top Ten catalog when
        /// the flag is set. With the flag false, the result holds the shared entries in their
        /// declared order. With the flag true, it holds the same entries followed by Top Ten as the
        /// last element.
        /// </summary>
        public override List<ServerInterfaceDefinition> GetDefaultCatalogServerExportDefintions()
        {
            // The copy keeps the Add below from growing the shared field. Without it, each call
            // with the flag set would append another Top Ten entry to catExpWorklist, and every
            // later result, including GetServerExportDefinitions, would carry duplicates.
            List<ServerInterfaceDefinition> definitions = new List<ServerInterfaceDefinition>(catExpWorklist);

            // The inherited flag is read at call time. Changing it between calls changes the next
            // result without rebuilding anything.
            if (IsKontrollpunktAssistentEnabled)
            {
                // A new Top Ten definition is constructed on each call rather than kept in a
                // field, so two calls return separately created definitions.
                definitions.Add(
                    new ServerInterfaceDefinition(
                        "eintragTopTen",
                        "aVeaTopTen",
                        typeof(VeaTopTenCatalogEntry),
                        typeof(topTenEintragType),
                        "VEA Top Ten",
                        "1.0"
                    )
                );
            }

            // Each call returns a new list, so the caller can modify it without affecting later
            // calls or the shared catalog field.
            return definitions;
        }

        /// <summary>
        /// Returns the same catalogs as GetDefaultCatalogServerExportDefintions, followed by nine
        /// single data-set definitions. The Top Ten block is written out again here instead of
        /// calling that method, so its condition and constructor arguments must be edited in both
        /// places together.
        /// </summary>
        public override List<ServerInterfaceDefinition> GetServerExportDefinitions()
        {

            // Copied for the same reason as the catalog method. Appending the nine definitions
            // below to the shared field would also leak them into what the catalog method returns.
            List<ServerInterfaceDefinition> definitions = new List<ServerInterfaceDefinition>(catExpWorklist);

            // The same inherited flag gates Top Ten here, so both lists agree on whether it is
            // included as long as the flag does not change between the two calls.
            if (IsKontrollpunktAssistentEnabled)
            {
                definitions.Add(
                    new ServerInterfaceDefinition(
                        "eintragTopTen",
                        "aVeaTopTen",
                        typeof(VeaTopTenCatalogEntry),
                        typeof(topTenEintragType),
                        "VEA Top Ten",
                        "1.0"
                    )
                );
            }

            // The fixed definitions are appended after all catalogs in this order, with HYG placed
            // before NRKP. The four Rechtsnormen definitions are not part of this list.
            definitions.Add(betriebServerExpDef);
            definitions.Add(textBausteineServerExpDef);
            definitions.Add(probenplanServerExpDef);
            definitions.Add(hygProbenplanServerExpDef);
            definitions.Add(nrkpProbenplanServerExpDef);
            definitions.Add(betriebsFavoritenServerExpDef);
            definitions.Add(benutzerdatenServerExpDef);
            definitions.Add(checklistDefinitionServerExpDef);
            definitions.Add(vademekumDokumenteServerExpDef);

            // Example with the flag set: the catalog entries in declared order, then Top Ten, then
            // Betrieb, text blocks, LM, HYG and NRKP plans, favourites, user data, checklist
            // definitions and documents last.
            return definitions;
        }

        /// <summary>
        /// Enum counterpart of GetId; both identify LM.
        /// </summary>
        public override MobilFachbereich GetInternalFachbereich()
        {
            return MobilFachbereich.LM;
        }

        /// <summary>
        /// Always returns true; no setting in this class influences the answer.
        /// </summary>
        public override bool IsHauptbetriebsartRelevant()
        {
            return true;
        }
    }
}
