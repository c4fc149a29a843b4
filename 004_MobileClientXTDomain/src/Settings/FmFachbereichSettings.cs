/*
 * Supplies the fixed set of server interface definitions for the "FM" Fachbereich by overriding
 * the FachbereichSettings getters. Each getter hands back a definition object created once, when
 * the settings instance is built. Seven single definitions cover Betriebe, TextBausteine,
 * Probenplan, Betriebsfavoriten, Benutzerdaten, checklist definitions and Vademekum documents.
 * Four more cover the Rechtsnormen downloads, and a list of 61 covers the catalogs.
 * GetServerExportDefinitions merges the catalog list with the seven single definitions into a
 * fresh list, while the catalog getter exposes the stored list itself. Two Probenplan getters
 * throw instead of returning a definition, and a settable flag is kept that this class never
 * reads.
 */
using System.Collections.Generic;
using MobileClientXT.Domain.Catalogs;
using MobileClientXT.Domain.Checklists;
using MobileClientXT.Domain.External.Generated;
using MobileClientXT.Domain.Rechtsnormen;
using static MobileClientXT.Foundation.FbGlobal;

namespace MobileClientXT.Domain.Settings
{
    /// <summary>
    /// Every value handed out here is fixed at construction: no getter takes arguments or depends
    /// on IsFmAuftragEnabled, so repeated calls give the same result.
    /// </summary>
    public class FmFachbereichSettings : FachbereichSettings
    {
        /// <summary>
        /// Each ServerInterfaceDefinition is built from two identifier strings, a domain type, a
        /// type from the generated namespace, a readable label and a version string. The fields are
        /// readonly, so each getter returns the same instance for the life of this settings object.
        /// </summary>
        private readonly ServerInterfaceDefinition betriebServerExpDef =
            new ServerInterfaceDefinition("betrieb", "d0101_FM", typeof(Betrieb), typeof(betriebType), "Betriebe", "1.7");
        private readonly ServerInterfaceDefinition textBausteineExpDef =
            new ServerInterfaceDefinition("textBausteineInstance", "textbausteine_FM", typeof(TextBaustein), typeof(textbausteinXTType), "TextBausteine FM", "1.1");
        /// <summary>
        /// This is the only Probenplan definition this class supplies; the Nrkp and Hyg variants
        /// further down throw instead.
        /// </summary>
        private readonly ServerInterfaceDefinition probenplanServerExpDef =
            new ServerInterfaceDefinition("probenplanFm", "d0118_FM", typeof(FmProbenplanPosition), typeof(probenplanFmType), "Probenplan FM", "1.2");

        /// <summary>
        /// These three pass null where the other definitions pass a domain type and carry only a
        /// generated type, so anything reading the domain type from them gets null.
        /// </summary>
        private readonly ServerInterfaceDefinition betriebsFavoritenServerExpDef =
            new ServerInterfaceDefinition("eintragBetriebsfavorit", "aBetriebsfavoriten", null, typeof(betriebsfavoritEintragType), "Betriebsfavoriten", "1.1");
        private readonly ServerInterfaceDefinition benutzerdatenServerExpDef =
            new ServerInterfaceDefinition("benutzer", "benutzerdaten", null, typeof(benutzerType), "Benutzerdaten", "1.3");
        private readonly ServerInterfaceDefinition checklistDefinitionServerExpDef =
            new ServerInterfaceDefinition("checklisteDefinition", "aChecklisteDef_FM", typeof(ChecklistDefinition), typeof(checklisteDefinitionType), "Checklist Definitionen FM", "1.2");
        private readonly ServerInterfaceDefinition vademekumDokumenteServerExpDef =
            new ServerInterfaceDefinition("dokumentInstance", "dokumente_FM", null, typeof(dokumentType), "Abgleich Dokumente", "1.1");

        /// <summary>
        /// The four Rechtsnormen definitions are returned only by their own download getters and
        /// are not part of the list GetServerExportDefinitions builds.
        /// </summary>
        private readonly ServerInterfaceDefinition rechtsnormenDownloadDefinition =
            new ServerInterfaceDefinition("rechtsnormKopf", "rechtsnormKopf", typeof(Rechtsnorm), typeof(katalogRechtsnormKopfType), "Download Rechtsnormen", "1.0");
        private readonly ServerInterfaceDefinition rechtsnormenTexteDownloadDefinition =
            new ServerInterfaceDefinition("rechtsnormTexte", "rechtsnormTexte", typeof(RechtsnormText), typeof(katalogRechtsnormTexteType), "Download Rechtsnormen Texte", "1.0");
        /// <summary>
        /// Verstoss and Verweis share the first identifier string eintragRechtsnormVerweis, so only
        /// their remaining arguments tell the two apart.
        /// </summary>
        private readonly ServerInterfaceDefinition rechtsnormenTexteVerstossDownloadDefinition =
            new ServerInterfaceDefinition("eintragRechtsnormVerweis", "aRechtsnormVerstoss", typeof(RechtsnormTextVerstoss), typeof(rechtsnormVerstossEintragType),
                "Download Rechtsnormen Verstoss Verknüpfungen", "1.0");
        private readonly ServerInterfaceDefinition rechtsnormenTexteVerweisDownloadDefinition =
            new ServerInterfaceDefinition("eintragRechtsnormVerweis", "aRechtsnormVerweis", typeof(RechtsnormTextVerweis), typeof(rechtsnormVerweisEintragType), "Download Rechtsnormen Verweise", "1.0");

        /// <summary>
        /// Catalog definitions in declaration order, 61 in all. Most use the element name eintrag
        /// with basisEintragType. The others pair a specialised element name with a matching
        /// generated type, for example eintragMitAdresse with mitAdresseEintragType or
        /// eintragMassnahme with massnahmeEintragType. This order is the order both catalog-related
        /// getters expose.
        /// </summary>
        private readonly List<ServerInterfaceDefinition> catExpWorklist = new List<ServerInterfaceDefinition>
        {
            new ServerInterfaceDefinition("eintrag", "aAAW_S04", typeof(QmArbeitsAnweisungenCatalogEntry), typeof(basisEintragType), "Arbeitsanweisungen", "1.0"),
            new ServerInterfaceDefinition("eintrag", "aAnreden", typeof(AnredenCatalogEntry), typeof(basisEintragType), "Anreden Katalog", "1.0"),
            new ServerInterfaceDefinition("eintrag", "aMonate", typeof(MonateCatalogEntry), typeof(basisEintragType), "Monate Katalog", "1.0"),
            new ServerInterfaceDefinition("eintragCheckliste", "aCheckliste_FM", typeof(CheckListCatalogEntry), typeof(checklisteEintragType), "Checklisten", "1.0"),
            new ServerInterfaceDefinition("eintrag", "aFreieAuftraege_FM", typeof(FreierAuftragCatalogEntry), typeof(basisEintragType), "Freie Aufträge", "1.0"),
            new ServerInterfaceDefinition("eintrag", "aFundstellen", typeof(BezeichnungsFundstellenCatalogEntry), typeof(basisEintragType), "Fundstellen der Produktbereichnung", "1.1"),
            new ServerInterfaceDefinition("eintragMitAdresse", "aHaendler_FM", typeof(HaendlerCatalogEntry), typeof(mitAdresseEintragType), "Händler Katalog", "1.0"),
            new ServerInterfaceDefinition("eintrag", "aHaltbarkeit", typeof(HaltbarkeitsArtenCatalogEntry), typeof(basisEintragType), "Haltbarkeitsarten", "1.1"),
            new ServerInterfaceDefinition("eintrag", "aHandelLoseVerpackt_FM", typeof(HandelCatalogEntry), typeof(basisEintragType), "Handel Lose/Verpackt Katalog", "1.0"),
            new ServerInterfaceDefinition("eintragMitAdresse", "aHersteller_FM", typeof(HerstellerCatalogEntry), typeof(mitAdresseEintragType), "Hersteller Katalog", "1.0"),
            new ServerInterfaceDefinition("eintrag", "aInverkehrbringer_FM", typeof(InverkehrbringerArtenCatalogEntry), typeof(basisEintragType), "Inverkehrbringer", "1.0"),
            new ServerInterfaceDefinition("eintragMitAdresse", "aLager_FM", typeof(LagerCatalogEntry), typeof(mitAdresseEintragType), "Lager Katalog", "1.0"),
            new ServerInterfaceDefinition("eintrag", "aLagerungLoseVerpackt_FM", typeof(LagerungCatalogEntry), typeof(basisEintragType), "Lagerung Lose/Verpackt Katalog", "1.0"),
            new ServerInterfaceDefinition("eintragMitAdresse", "aMahlMisch_FM", typeof(HerstellerMahlMischCatalogEntry), typeof(mitAdresseEintragType), "Hersteller Katalog (Mahl/Mischanlage)", "1.0"),
            new ServerInterfaceDefinition("eintrag", "aProbenummer_FM", typeof(ProbenummerCatalogEntry), typeof(basisEintragType), "Probenummern", "1.0"),
            new ServerInterfaceDefinition("eintrag", "aSchweregrad", typeof(MassnahmenSchwereGradCatalogEntry), typeof(basisEintragType), "Maßnahmenschweregrade", "1.1"),
            new ServerInterfaceDefinition("eintragMitAdresse", "aTransporteur_FM", typeof(TransporteurCatalogEntry), typeof(mitAdresseEintragType), "Transporteur Katalog", "1.0"),
            new ServerInterfaceDefinition("eintrag", "aTransportLoseVerpackt_FM", typeof(TransportCatalogEntry), typeof(basisEintragType), "TransportLoseVerpackt Katalog", "1.0"),
            new ServerInterfaceDefinition("eintrag", "aBezugsquellen_FM", typeof(BezugsquellenArtenCatalogEntry), typeof(basisEintragType), "Bezugsquellen", "1.0"),
            new ServerInterfaceDefinition("eintrag", "a0101_06", typeof(FachbereicheCatalogEntry), typeof(basisEintragType), "Fachbereiche", "1.1"),
            new ServerInterfaceDefinition("eintrag", "a0101_16_FM", typeof(JaNeinCatalogEntry), typeof(basisEintragType), "Ja Nein", "1.0"),
            new ServerInterfaceDefinition("eintrag", "a0101_351_FM", typeof(AnlieferOrteCatalogEntry), typeof(basisEintragType), "Anlieferorte", "1.0"),
            new ServerInterfaceDefinition("eintrag", "a0101_47_FM", typeof(EntnahmeplatzCatalogEntry), typeof(basisEintragType), "Entnahmeplätze/Betriebsabteilungen", "1.0"),
            new ServerInterfaceDefinition("eintrag", "a0101_70_FM", typeof(PersonalFunktionCatalogEntry), typeof(basisEintragType), "Personalfunktion", "1.0"),
            new ServerInterfaceDefinition("eintrag", "a010108_FM", typeof(BetriebsartenCatalogEntry), typeof(basisEintragType), "Betriebsarten", "1.0"),
            new ServerInterfaceDefinition("eintrag", "a0101_201_FM", typeof(KennzeichnungCatalogEntry), typeof(basisEintragType), "Kenzeichnung Katalog", "1.0"),
            new ServerInterfaceDefinition("eintrag", "a0101_358_FM", typeof(FuttermittelartKategorieCatalogEntry), typeof(basisEintragType), "Futtermittelartkategorie", "1.0"),
            new ServerInterfaceDefinition("eintrag", "a0101_359_FM", typeof(BetriebsartKategorieCatalogEntry), typeof(basisEintragType), "Betriebsartkategorie", "1.0"),
            new ServerInterfaceDefinition("eintragTextelement", "a0101_601", typeof(TextElementCatalogEntry), typeof(textelementEintragType), "Textelemente", "1.0"),
            new ServerInterfaceDefinition("eintrag", "a0101_804_FM", typeof(HerkunftCatalogEntry), typeof(basisEintragType), "Futtermittel Herkunftsangaben Katalog", "1.0"),
            new ServerInterfaceDefinition("eintrag", "a0104_11_FM", typeof(TierartenCatalogEntry), typeof(basisEintragType), "Tierarten Katalog (Auszug)", "1.0"),
            new ServerInterfaceDefinition("eintragKontrollart", "a010801_01_K_FM", typeof(KontrollartenCatalogEntry), typeof(kontrollartEintragType), "Kontrollarten", "1.0"),
            new ServerInterfaceDefinition("eintrag", "a010801_01_P_FM", typeof(ProbenartenCatalogEntry), typeof(basisEintragType), "Probenarten", "1.0"),
            new ServerInterfaceDefinition("eintrag", "a010801_01_W_FM", typeof(WeitereTaetigkeitsArtenCatalogEntry), typeof(basisEintragType), "Arten Weiterer Tätigkeiten", "1.0"),
            new ServerInterfaceDefinition("eintrag", "a010801_03_K_FM", typeof(KSchwerpunkteCatalogEntry), typeof(basisEintragType), "Schwerpunkte für Kontrollen", "1.0"),
            new ServerInterfaceDefinition("eintrag", "a010801_03_P_FM", typeof(PSchwerpunkteCatalogEntry), typeof(basisEintragType), "Probenhame-Schwerpunkte", "1.0"),
            new ServerInterfaceDefinition("eintrag", "a010801_11_FM", typeof(MerkblaetterCatalogEntry), typeof(basisEintragType), "Merkblätter", "1.0"),
            new ServerInterfaceDefinition("eintrag", "a0108020101_12519001_FM", typeof(VertriebsOrganisationCatalogEntry), typeof(basisEintragType), "Vertriebsorganisation", "1.0"),
            new ServerInterfaceDefinition("eintrag", "a0108020101_23076001_FM", typeof(ProbenplanJahrCatalogEntry), typeof(basisEintragType), "Probenplan Jahre", "1.0"),
            new ServerInterfaceDefinition("eintrag", "a0108020101_7635001_FM", typeof(LiefernachweisArtCatalogEntry), typeof(basisEintragType), "Liefernachweis Katalog", "1.0"),
            new ServerInterfaceDefinition("eintragMassnahme", "a010803_01_FM", typeof(MassnahmenCatalogEntry), typeof(massnahmeEintragType), "Maßnahmen", "1.1"),
            new ServerInterfaceDefinition("eintragVerstoss", "a010804_01_K_FM", typeof(KontrollPunkteCatalogEntry), typeof(verstossEintragType), "Kontrollpunktarten", "1.3"),
            new ServerInterfaceDefinition("eintrag", "a0113_17_FM", typeof(EinheitenCatalogEntry), typeof(basisEintragType), "Einheiten", "1.0"),
            new ServerInterfaceDefinition("eintrag", "a0113_18_FM", typeof(BezugsMasseinheitCatalogEntry), typeof(basisEintragType), "Bezugsmasseinheit Katalog", "1.0"),
            new ServerInterfaceDefinition("eintrag", "a0113_200", typeof(GzpCatalogEntry), typeof(basisEintragType), "Gegen-Zweitprobe-Arten", "1.1"),
            new ServerInterfaceDefinition("eintrag", "a0113_201", typeof(EntschaedigungenCatalogEntry), typeof(basisEintragType), "Entschädigungsarten", "1.1"),
            new ServerInterfaceDefinition("eintrag", "a0113_202", typeof(VersandartenCatalogEntry), typeof(basisEintragType), "Versandarten", "1.1"),
            new ServerInterfaceDefinition("eintrag", "a0113_204_FM", typeof(GebindeCatalogEntry), typeof(basisEintragType), "Gebinde", "1.0"),
            new ServerInterfaceDefinition("eintrag", "a0113_301_FM", typeof(VerschlussArtenCatalogEntry), typeof(basisEintragType), "Verschlussarten Katalog", "1.0"),
            new ServerInterfaceDefinition("eintrag", "a0113_304_FM", typeof(FuttermittelFormenCatalogEntry), typeof(basisEintragType), "Futtermittelformen Katalog", "1.0"),
            new ServerInterfaceDefinition("eintrag", "a011303_20_FM", typeof(FuttermittelartCatalogEntry), typeof(basisEintragType), "Futtermittelarten Katalog (Auszug)", "1.1"),
            new ServerInterfaceDefinition("eintragUntersuchungsauftrag", "a011316_11_FM", typeof(UntersuchungsAuftragCatalogEntry), typeof(untersuchungsauftragEintragType), "Untersuchungsaufträge", "1.1"),
            new ServerInterfaceDefinition("eintragRisikobeurteilung", "a0115_01_FM", typeof(RisikoBeurteilungsartenCatalogEntry), typeof(risikobeurteilungEintragType), "Risikobeurteilungsarten", "1.0"),
            new ServerInterfaceDefinition("eintrag", "a24_FM", typeof(LaenderCatalogEntry), typeof(basisEintragType), "Länder/Staaten", "1.0"),
            new ServerInterfaceDefinition("eintrag", "a25", typeof(GemeindenCatalogEntry), typeof(basisEintragType), "Bundesländer", "1.1"),
            new ServerInterfaceDefinition("eintragGemeinde", "a26", typeof(PostleitzahlenCatalogEntry), typeof(gemeindeEintragType), "Gemeinden/Postleitzahlen", "1.1"),
            new ServerInterfaceDefinition("eintrag", "a0303_01_FM", typeof(DokumentArtCatalogEntry), typeof(basisEintragType), "Dokumentenarten", "1.0"),
            new ServerInterfaceDefinition("eintrag", "d0101_uamt", typeof(UntersuchungsAemterCatalogEntry), typeof(basisEintragType), "Staatliche Untersuchungsämter", "1.2"),
            new ServerInterfaceDefinition("eintrag", "d0101_UAMT_USTELLEN", typeof(UntersuchungsAemterUstellenCatalogEntry), typeof(basisEintragType), "Staatliche/Private Untersuchungsämter", "1.0"),
            new ServerInterfaceDefinition("eintrag", "d0102_AMT_1_FM", typeof(BehoerdenPersonalCatalogEntry), typeof(basisEintragType), "Behördenpersonal", "1.0"),
            new ServerInterfaceDefinition("eintrag", "d0302_FM", typeof(VorgangCatalogEntry), typeof(basisEintragType), "Vorgänge", "1.0")
        };

        /// <summary>
        /// Returns a constant string with no dependence on instance state, alongside the enum-typed
        /// GetInternalFachbereich.
        /// </summary>
        public override string GetId()
        {
            return "FM";
        }

        /// <summary>
        /// This and the following getters return the stored field itself rather than a new
        /// definition, so all callers share one object per definition and see any change made to
        /// it.
        /// </summary>
        public override ServerInterfaceDefinition GetDefaultBetriebeServerExportDefintion()
        {
            return betriebServerExpDef;
        }

        public override ServerInterfaceDefinition GetDefaultTextBausteineServerExportDefintion()
        {
            return textBausteineExpDef;
        }

        public override ServerInterfaceDefinition GetDefaultProbenplanServerExportDefintion()
        {
            return probenplanServerExpDef;
        }
        /// <summary>
        /// This class has no Nrkp or Hyg Probenplan definition. Both getters throw
        /// NotSupportedException, so callers working with these settings must ask only for the
        /// plain Probenplan definition.
        /// </summary>
        public override ServerInterfaceDefinition GetDefaultNrkpProbenplanServerExportDefintion() { throw new System.NotSupportedException(); }
        public override ServerInterfaceDefinition GetDefaultHygProbenplanServerExportDefinition() { throw new System.NotSupportedException(); }

        public override ServerInterfaceDefinition GetDefaultBetriebsFavoritenServerExportDefintion()
        {
            return betriebsFavoritenServerExpDef;
        }

        public override ServerInterfaceDefinition GetDefaultBenutzerdatenServerExportDefintion()
        {
            return benutzerdatenServerExpDef;
        }

        public override ServerInterfaceDefinition GetDefaultChecklistDefinitionServerExportDefintion()
        {
            return checklistDefinitionServerExpDef;
        }

        public override ServerInterfaceDefinition GetDefaultVademekumDokumenteServerExportDefintion()
        {
            return vademekumDokumenteServerExpDef;
        }

        public override ServerInterfaceDefinition GetRechtsnormenDownloadDefinition()
        {
            return rechtsnormenDownloadDefinition;
        }

        public override ServerInterfaceDefinition GetRechtsnormenTexteDownloadDefinition()
        {
            return rechtsnormenTexteDownloadDefinition;
        }

        public override ServerInterfaceDefinition GetRechtsnormenTexteVerstossDownloadDefinition()
        {
            return rechtsnormenTexteVerstossDownloadDefinition;
        }

        public override ServerInterfaceDefinition GetRechtsnormenTexteVerweisDownloadDefinition()
        {
            return rechtsnormenTexteVerweisDownloadDefinition;
        }

        /// <summary>
        /// Hands out the stored list instance itself, not a copy. Adding, removing or reordering
        /// entries through the result changes catExpWorklist, which later calls and
        /// GetServerExportDefinitions then see.
        /// </summary>
        public override List<ServerInterfaceDefinition> GetDefaultCatalogServerExportDefintions()
        {
            return catExpWorklist;
        }

        public override List<ServerInterfaceDefinition> GetServerExportDefinitions()
        {
            // Copies catExpWorklist into a new list, then the collection initializer appends the
            // seven single definitions after it. The result holds the 61 catalog entries followed
            // by Betriebe, TextBausteine, Probenplan, Betriebsfavoriten, Benutzerdaten, checklist
            // definitions and Vademekum documents, 68 in all. Changing the returned list leaves
            // catExpWorklist untouched, though the definition objects inside are the same shared
            // instances.
            return new List<ServerInterfaceDefinition>(catExpWorklist)
            {
                betriebServerExpDef,
                textBausteineExpDef,
                probenplanServerExpDef,
                betriebsFavoritenServerExpDef,
                benutzerdatenServerExpDef,
                checklistDefinitionServerExpDef,
                vademekumDokumenteServerExpDef
            };
        }

        /// <summary>
        /// Returns the enum value MobilFachbereich.FM regardless of instance state, the typed
        /// result beside the string from GetId.
        /// </summary>
        public override MobilFachbereich GetInternalFachbereich()
        {
            return MobilFachbereich.FM;
        }

        /// <summary>
        /// Constant true for these settings, independent of any field or flag on this object.
        /// </summary>
        public override bool IsHauptbetriebsartRelevant()
        {
            return true;
        }

        /// <summary>
        /// Gibt es F/M Aufträge auf dem Server?
        /// </summary>
        public bool IsFmAuftragEnabled { get; set; }
    }
}
