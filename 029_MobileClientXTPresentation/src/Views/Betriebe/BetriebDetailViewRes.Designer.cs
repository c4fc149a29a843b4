namespace MobileClientXT.Presentation.Views.Betriebe {
    /// <summary>
    ///   Eine stark typisierte Ressourcenklasse zum Suchen von lokalisierten Zeichenfolgen usw.
    /// </summary>
    // Diese Klasse wurde von der StronglyTypedResourceBuilder automatisch generiert
    // -Klasse über ein Tool wie ResGen oder Visual Studio automatisch generiert.
    // Um einen Member hinzuzufügen oder zu entfernen, bearbeiten Sie die .ResX-Datei und führen anschließend ResGen
    // mit der /str-Option erneut aus, oder Sie erstellen Ihr VS-Projekt neu.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class BetriebDetailViewRes {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal BetriebDetailViewRes() {
        }
        
        /// <summary>
        ///   Gibt die zwischengespeicherte ResourceManager-Instanz zurück, die von dieser Klasse verwendet wird.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("MobileClientXT.Presentation.Views.Betriebe.BetriebDetailViewRes", typeof(BetriebDetailViewRes).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Überschreibt die CurrentUICulture-Eigenschaft des aktuellen Threads für alle
        ///   Ressourcenzuordnungen, die diese stark typisierte Ressourcenklasse verwenden.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Abmeldung ähnelt.
        /// </summary>
        public static string Abmeldung {
            get {
                return ResourceManager.GetString("Abmeldung", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Adresse ähnelt.
        /// </summary>
        public static string Adresse {
            get {
                return ResourceManager.GetString("Adresse", resourceCulture);
            }
        }
        
        public static string AenderungenBaZR {
            get {
                return ResourceManager.GetString("AenderungenBaZR", resourceCulture);
            }
        }
        
        public static string AenderungenBaZR_Tooltip {
            get {
                return ResourceManager.GetString("AenderungenBaZR_Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Anmeldung ähnelt.
        /// </summary>
        public static string Anmeldung {
            get {
                return ResourceManager.GetString("Anmeldung", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Anteil in % ähnelt.
        /// </summary>
        public static string AnteilProzent {
            get {
                return ResourceManager.GetString("AnteilProzent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Dokumente ähnelt.
        /// </summary>
        public static string AttachedDokumente {
            get {
                return ResourceManager.GetString("AttachedDokumente", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Ausgangsstoffe ähnelt.
        /// </summary>
        public static string AusgangsStoffe {
            get {
                return ResourceManager.GetString("AusgangsStoffe", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Behebung ähnelt.
        /// </summary>
        public static string Behebung {
            get {
                return ResourceManager.GetString("Behebung", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Bemerkung ähnelt.
        /// </summary>
        public static string Bemerkung {
            get {
                return ResourceManager.GetString("Bemerkung", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Bemerkungen ähnelt.
        /// </summary>
        public static string Bemerkungen {
            get {
                return ResourceManager.GetString("Bemerkungen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Betriebsangaben ähnelt.
        /// </summary>
        public static string Betriebsangaben {
            get {
                return ResourceManager.GetString("Betriebsangaben", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Betriebsarten ähnelt.
        /// </summary>
        public static string Betriebsarten {
            get {
                return ResourceManager.GetString("Betriebsarten", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Betriebsgröße ähnelt.
        /// </summary>
        public static string Betriebsgroesse {
            get {
                return ResourceManager.GetString("Betriebsgroesse", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Betriebsgröße mineralisch ähnelt.
        /// </summary>
        public static string BetriebsgroesseMineralisch {
            get {
                return ResourceManager.GetString("BetriebsgroesseMineralisch", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Betriebsgröße organisch ähnelt.
        /// </summary>
        public static string BetriebsgroesseOrganisch {
            get {
                return ResourceManager.GetString("BetriebsgroesseOrganisch", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Betriebsmerkmale ähnelt.
        /// </summary>
        public static string Betriebsmerkmale {
            get {
                return ResourceManager.GetString("Betriebsmerkmale", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Bezeichnung ähnelt.
        /// </summary>
        public static string Bezeichnung {
            get {
                return ResourceManager.GetString("Bezeichnung", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Alle einschränken ähnelt.
        /// </summary>
        public static string btnAll_Einschraenken {
            get {
                return ResourceManager.GetString("btnAll_Einschraenken", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Alle erweitern ähnelt.
        /// </summary>
        public static string btnAll_Erweitern {
            get {
                return ResourceManager.GetString("btnAll_Erweitern", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Befunde ähnelt.
        /// </summary>
        public static string btnBefunde_Befunde {
            get {
                return ResourceManager.GetString("btnBefunde_Befunde", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Betreiberangaben ähnelt.
        /// </summary>
        public static string btnBetreiber_Betreiberangaben {
            get {
                return ResourceManager.GetString("btnBetreiber_Betreiberangaben", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Feineinstufung ähnelt.
        /// </summary>
        public static string btnEinstufung_Feineinstufung {
            get {
                return ResourceManager.GetString("btnEinstufung_Feineinstufung", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Feststellungen/Mängel ähnelt.
        /// </summary>
        public static string btnFeststellungen_FeststellungenMangel {
            get {
                return ResourceManager.GetString("btnFeststellungen_FeststellungenMangel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die aktive Timeline ähnelt.
        /// </summary>
        public static string btnTimelineTextActive {
            get {
                return ResourceManager.GetString("btnTimelineTextActive", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die inaktive Timeline ähnelt.
        /// </summary>
        public static string btnTimelineTextInactive {
            get {
                return ResourceManager.GetString("btnTimelineTextInactive", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die laden ähnelt.
        /// </summary>
        public static string btnTimelineWeitereLaden {
            get {
                return ResourceManager.GetString("btnTimelineWeitereLaden", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Datum ähnelt.
        /// </summary>
        public static string Datum {
            get {
                return ResourceManager.GetString("Datum", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Dokumente ähnelt.
        /// </summary>
        public static string DokumenteAnzeigen_Tooltip {
            get {
                return ResourceManager.GetString("DokumenteAnzeigen_Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Email ähnelt.
        /// </summary>
        public static string Email {
            get {
                return ResourceManager.GetString("Email", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Anwesend ähnelt.
        /// </summary>
        public static string expKontrollen_Anwesend {
            get {
                return ResourceManager.GetString("expKontrollen_Anwesend", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die FM-Art ähnelt.
        /// </summary>
        public static string expKontrollen_FmArt {
            get {
                return ResourceManager.GetString("expKontrollen_FmArt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Handelsbezeichnung ähnelt.
        /// </summary>
        public static string expKontrollen_Handelsbezeichnung {
            get {
                return ResourceManager.GetString("expKontrollen_Handelsbezeichnung", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Inhalte ähnelt.
        /// </summary>
        public static string expKontrollen_Inhalte {
            get {
                return ResourceManager.GetString("expKontrollen_Inhalte", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die 4 letzte Kontrollen ähnelt.
        /// </summary>
        public static string expKontrollen_LetzteKontrollen {
            get {
                return ResourceManager.GetString("expKontrollen_LetzteKontrollen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die PrüfberichtsNr ähnelt.
        /// </summary>
        public static string expKontrollen_PruefberichtsNr {
            get {
                return ResourceManager.GetString("expKontrollen_PruefberichtsNr", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Status ähnelt.
        /// </summary>
        public static string expKontrollen_Status {
            get {
                return ResourceManager.GetString("expKontrollen_Status", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Überwacher ähnelt.
        /// </summary>
        public static string expKontrollen_Uberwacher {
            get {
                return ResourceManager.GetString("expKontrollen_Uberwacher", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Verantwortlicher ähnelt.
        /// </summary>
        public static string expKontrollen_Verantwortlicher {
            get {
                return ResourceManager.GetString("expKontrollen_Verantwortlicher", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die 4 letzte Maßnahmen ähnelt.
        /// </summary>
        public static string expMassnahmen_LetzteMassnahmen {
            get {
                return ResourceManager.GetString("expMassnahmen_LetzteMassnahmen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Tätigkeit ähnelt.
        /// </summary>
        public static string expMassnahmen_Tatigkeit {
            get {
                return ResourceManager.GetString("expMassnahmen_Tatigkeit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Tätigkeit vom ähnelt.
        /// </summary>
        public static string expMassnahmen_TatigkeitVom {
            get {
                return ResourceManager.GetString("expMassnahmen_TatigkeitVom", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Beanstandungen ähnelt.
        /// </summary>
        public static string expProbenergebnisse_Beanstandungen {
            get {
                return ResourceManager.GetString("expProbenergebnisse_Beanstandungen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Befund ähnelt.
        /// </summary>
        public static string expProbenergebnisse_Befund {
            get {
                return ResourceManager.GetString("expProbenergebnisse_Befund", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Betriebsart ähnelt.
        /// </summary>
        public static string expProbenergebnisse_Betriebsart {
            get {
                return ResourceManager.GetString("expProbenergebnisse_Betriebsart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Bewertung ähnelt.
        /// </summary>
        public static string expProbenergebnisse_Bewertung {
            get {
                return ResourceManager.GetString("expProbenergebnisse_Bewertung", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Deklarierter Gehalt ähnelt.
        /// </summary>
        public static string expProbenergebnisse_DeklarierterGehalt {
            get {
                return ResourceManager.GetString("expProbenergebnisse_DeklarierterGehalt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Düngemittel ähnelt.
        /// </summary>
        public static string expProbenergebnisse_Duengemittel {
            get {
                return ResourceManager.GetString("expProbenergebnisse_Duengemittel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Entnahmedatum ähnelt.
        /// </summary>
        public static string expProbenergebnisse_Entnahmedatum {
            get {
                return ResourceManager.GetString("expProbenergebnisse_Entnahmedatum", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Futtermittel ähnelt.
        /// </summary>
        public static string expProbenergebnisse_Futtermittel {
            get {
                return ResourceManager.GetString("expProbenergebnisse_Futtermittel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Labor-Nummer ähnelt.
        /// </summary>
        public static string expProbenergebnisse_LaborNummer {
            get {
                return ResourceManager.GetString("expProbenergebnisse_LaborNummer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die 4 letzte Probenergebnisse ähnelt.
        /// </summary>
        public static string expProbenergebnisse_LetzteProbenergebnisse {
            get {
                return ResourceManager.GetString("expProbenergebnisse_LetzteProbenergebnisse", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Messwert ähnelt.
        /// </summary>
        public static string expProbenergebnisse_Messwert {
            get {
                return ResourceManager.GetString("expProbenergebnisse_Messwert", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Probenart ähnelt.
        /// </summary>
        public static string expProbenergebnisse_Probenart {
            get {
                return ResourceManager.GetString("expProbenergebnisse_Probenart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Probennummer ähnelt.
        /// </summary>
        public static string expProbenergebnisse_Probenummer {
            get {
                return ResourceManager.GetString("expProbenergebnisse_Probenummer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Anzahl der Untersuchungen ähnelt.
        /// </summary>
        public static string expProbenergebnisse_Probenzuordnung {
            get {
                return ResourceManager.GetString("expProbenergebnisse_Probenzuordnung", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Produktart ähnelt.
        /// </summary>
        public static string expProbenergebnisse_Produktart {
            get {
                return ResourceManager.GetString("expProbenergebnisse_Produktart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Standort-Ausgangsstoffe ähnelt.
        /// </summary>
        public static string expProbenergebnisse_StandAusgang {
            get {
                return ResourceManager.GetString("expProbenergebnisse_StandAusgang", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Aktionen- ähnelt.
        /// </summary>
        public static string expProbenergebnisse_Teilprobenahmen {
            get {
                return ResourceManager.GetString("expProbenergebnisse_Teilprobenahmen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Tierart ähnelt.
        /// </summary>
        public static string expProbenergebnisse_Tierart {
            get {
                return ResourceManager.GetString("expProbenergebnisse_Tierart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Betriebsart ähnelt.
        /// </summary>
        public static string expRisikobeurteilungen_Betriebsart {
            get {
                return ResourceManager.GetString("expRisikobeurteilungen_Betriebsart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Kontrollbarometer ähnelt.
        /// </summary>
        public static string expRisikobeurteilungen_Kontrollbarometer {
            get {
                return ResourceManager.GetString("expRisikobeurteilungen_Kontrollbarometer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Kontrollfrist ähnelt.
        /// </summary>
        public static string expRisikobeurteilungen_Kontrollfrist {
            get {
                return ResourceManager.GetString("expRisikobeurteilungen_Kontrollfrist", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die 4 letzte Risikobeurteilungen ähnelt.
        /// </summary>
        public static string expRisikobeurteilungen_LetzteRisikobeurteilungen {
            get {
                return ResourceManager.GetString("expRisikobeurteilungen_LetzteRisikobeurteilungen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Punkte ähnelt.
        /// </summary>
        public static string expRisikobeurteilungen_Punkte {
            get {
                return ResourceManager.GetString("expRisikobeurteilungen_Punkte", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Punkte Betriebsart ähnelt.
        /// </summary>
        public static string expRisikobeurteilungen_PunkteBetriebsart {
            get {
                return ResourceManager.GetString("expRisikobeurteilungen_PunkteBetriebsart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Risikoklasse ähnelt.
        /// </summary>
        public static string expRisikobeurteilungen_Risikoklasse {
            get {
                return ResourceManager.GetString("expRisikobeurteilungen_Risikoklasse", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die 4 letzte Ergebnisse ähnelt.
        /// </summary>
        public static string expTimeline_LetzteErgebnisse {
            get {
                return ResourceManager.GetString("expTimeline_LetzteErgebnisse", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Beschreibung ähnelt.
        /// </summary>
        public static string expWeitere_Beschreibung {
            get {
                return ResourceManager.GetString("expWeitere_Beschreibung", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Weitere Tätigkeiten ähnelt.
        /// </summary>
        public static string expWeitere_WeitereTatigkeiten {
            get {
                return ResourceManager.GetString("expWeitere_WeitereTatigkeiten", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Fax ähnelt.
        /// </summary>
        public static string Fax {
            get {
                return ResourceManager.GetString("Fax", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Futtermittel ähnelt.
        /// </summary>
        public static string Futtermittel {
            get {
                return ResourceManager.GetString("Futtermittel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Handel ähnelt.
        /// </summary>
        public static string Handel {
            get {
                return ResourceManager.GetString("Handel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Hauptverantwortlicher ähnelt.
        /// </summary>
        public static string Hauptverantwortlicher {
            get {
                return ResourceManager.GetString("Hauptverantwortlicher", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Herstellung ähnelt.
        /// </summary>
        public static string HerstellungEinfacherMFM {
            get {
                return ResourceManager.GetString("HerstellungEinfacherMFM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Brandenburg/Berlin ähnelt.
        /// </summary>
        public static string ImportStrecke {
            get {
                return ResourceManager.GetString("ImportStrecke", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Risikokategorien Legende für die einzelnen Risikoklassen der Betriebsart. ähnelt.
        /// </summary>
        public static string InfoRisikoKategorie {
            get {
                return ResourceManager.GetString("InfoRisikoKategorie", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Internet ähnelt.
        /// </summary>
        public static string Internet {
            get {
                return ResourceManager.GetString("Internet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Jahr ähnelt.
        /// </summary>
        public static string Jahr {
            get {
                return ResourceManager.GetString("Jahr", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Jahresumsatz ähnelt.
        /// </summary>
        public static string Jahresumsatz {
            get {
                return ResourceManager.GetString("Jahresumsatz", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Kategorie ähnelt.
        /// </summary>
        public static string Kategorie {
            get {
                return ResourceManager.GetString("Kategorie", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Kennzeichnung ähnelt.
        /// </summary>
        public static string Kennzeichnungskontrolle {
            get {
                return ResourceManager.GetString("Kennzeichnungskontrolle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Kfz ähnelt.
        /// </summary>
        public static string Kfz {
            get {
                return ResourceManager.GetString("Kfz", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Kreis ähnelt.
        /// </summary>
        public static string Kreis {
            get {
                return ResourceManager.GetString("Kreis", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Lagerung ähnelt.
        /// </summary>
        public static string Lagerung {
            get {
                return ResourceManager.GetString("Lagerung", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die 4 letzte Hygieneproben ähnelt.
        /// </summary>
        public static string LetzteHygieneproben {
            get {
                return ResourceManager.GetString("LetzteHygieneproben", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die 4 letzte Lebensmittelproben ähnelt.
        /// </summary>
        public static string LetzteLebensmittelproben {
            get {
                return ResourceManager.GetString("LetzteLebensmittelproben", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die 4 letzte NrKP-Proben ähnelt.
        /// </summary>
        public static string LetzteNrkpproben {
            get {
                return ResourceManager.GetString("LetzteNrkpproben", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Menge/Jahr ähnelt.
        /// </summary>
        public static string MengeJahr {
            get {
                return ResourceManager.GetString("MengeJahr", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Mobil ähnelt.
        /// </summary>
        public static string Mobil {
            get {
                return ResourceManager.GetString("Mobil", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Nein ähnelt.
        /// </summary>
        public static string No {
            get {
                return ResourceManager.GetString("No", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Laut Kennzeichnungsrecht sind die Informationen/Daten zu einem einzelnen Prüfobjekt nicht mitteilungspflichtig und werden daher hier nicht veröffentlicht. ähnelt.
        /// </summary>
        public static string NonConductableInfo {
            get {
                return ResourceManager.GetString("NonConductableInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Öffnungszeiten ähnelt.
        /// </summary>
        public static string Offnungszeiten {
            get {
                return ResourceManager.GetString("Offnungszeiten", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die PN anhand des Mengenjahres gruppieren ähnelt.
        /// </summary>
        public static string PNgruppieren {
            get {
                return ResourceManager.GetString("PNgruppieren", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Probenplan im Status Zugeordnet ähnelt.
        /// </summary>
        public static string ProbenplanGesetzt {
            get {
                return ResourceManager.GetString("ProbenplanGesetzt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Ruhetage ähnelt.
        /// </summary>
        public static string Ruhetage {
            get {
                return ResourceManager.GetString("Ruhetage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Saisonbetrieb ähnelt.
        /// </summary>
        public static string Saisonbetrieb {
            get {
                return ResourceManager.GetString("Saisonbetrieb", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Sortiment ähnelt.
        /// </summary>
        public static string Sortiment {
            get {
                return ResourceManager.GetString("Sortiment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Streckengeschaeft ähnelt.
        /// </summary>
        public static string Streckengeschaeft {
            get {
                return ResourceManager.GetString("Streckengeschaeft", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Telefon ähnelt.
        /// </summary>
        public static string Telefon {
            get {
                return ResourceManager.GetString("Telefon", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Termine ähnelt.
        /// </summary>
        public static string Termine {
            get {
                return ResourceManager.GetString("Termine", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Transport ähnelt.
        /// </summary>
        public static string Transport {
            get {
                return ResourceManager.GetString("Transport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Trivialbezeichnung ähnelt.
        /// </summary>
        public static string Trivialbezeichnung {
            get {
                return ResourceManager.GetString("Trivialbezeichnung", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Trocknung ähnelt.
        /// </summary>
        public static string Trocknung {
            get {
                return ResourceManager.GetString("Trocknung", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Trocknung Gras (fest) ähnelt.
        /// </summary>
        public static string TrocknungGrasFest {
            get {
                return ResourceManager.GetString("TrocknungGrasFest", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Trocknung Gras (Gas) ähnelt.
        /// </summary>
        public static string TrocknungGrasGas {
            get {
                return ResourceManager.GetString("TrocknungGrasGas", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Trocknung Gras (Öl) ähnelt.
        /// </summary>
        public static string TrocknungGrasOel {
            get {
                return ResourceManager.GetString("TrocknungGrasOel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Trocknung (indirekt) ähnelt.
        /// </summary>
        public static string TrocknungIndirekt {
            get {
                return ResourceManager.GetString("TrocknungIndirekt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Trocknung sonstiges (fest) ähnelt.
        /// </summary>
        public static string TrocknungSonstFest {
            get {
                return ResourceManager.GetString("TrocknungSonstFest", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Trocknung sonstiges (Gas) ähnelt.
        /// </summary>
        public static string TrocknungSonstGas {
            get {
                return ResourceManager.GetString("TrocknungSonstGas", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Trocknung sonstiges (Öl) ähnelt.
        /// </summary>
        public static string TrocknungSonstOel {
            get {
                return ResourceManager.GetString("TrocknungSonstOel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die im Auftrag von ähnelt.
        /// </summary>
        public static string UmschlagFmImAuftrag {
            get {
                return ResourceManager.GetString("UmschlagFmImAuftrag", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Vertriebsorganisation ähnelt.
        /// </summary>
        public static string Vertriebsorganisation {
            get {
                return ResourceManager.GetString("Vertriebsorganisation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Die Ergebnisse sind in Arbeit. Bitte warten Sie bis sie state ready erreicht haben. ähnelt.
        /// </summary>
        public static string WaitTooltip {
            get {
                return ResourceManager.GetString("WaitTooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Ja ähnelt.
        /// </summary>
        public static string Yes {
            get {
                return ResourceManager.GetString("Yes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Zulassungsnummern ähnelt.
        /// </summary>
        public static string Zulassungsnummern {
            get {
                return ResourceManager.GetString("Zulassungsnummern", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Informationen zum Betrieb ähnelt.
        /// </summary>
        public static string Zusatzbezeichnung {
            get {
                return ResourceManager.GetString("Zusatzbezeichnung", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Informationen zum Standort ähnelt.
        /// </summary>
        public static string Zusatzbezeichnung_Standort {
            get {
                return ResourceManager.GetString("Zusatzbezeichnung_Standort", resourceCulture);
            }
        }
    }
}
