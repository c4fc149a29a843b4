namespace MobileClientXT.Presentation.Views.Betriebe {
    
    
    /// <summary>
    ///   Eine stark typisierte Ressourcenklasse, um lokalisierte Zeichenfolgen usw. zu suchen.
    /// </summary>
    // Diese Klasse wurde von der StronglyTypedResourceBuilder automatisch generiert
    // -Klasse über ein Tool wie ResGen oder Visual Studio automatisch generiert.
    // Um Änderungen vorzunehmen, bearbeiten Sie die .ResX-Datei und führen Sie ResGen
    // erneut aus (mit der Option /str), oder Sie erstellen Ihr VS-Projekt neu.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class BetriebViewRes {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal BetriebViewRes() {
        }
        
        /// <summary>
        ///   Gibt die zwischengespeicherte ResourceManager-Instanz zurück, die von dieser Klasse verwendet wird.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("MobileClientXT.Presentation.Views.Betriebe.BetriebViewRes", typeof(BetriebViewRes).Assembly);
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
        
        public static string AddingSearch {
            get {
                return ResourceManager.GetString("AddingSearch", resourceCulture);
            }
        }
        
        public static string AuftragNummer {
            get {
                return ResourceManager.GetString("AuftragNummer", resourceCulture);
            }
        }
        
        public static string AuftragProzesscode {
            get {
                return ResourceManager.GetString("AuftragProzesscode", resourceCulture);
            }
        }
        
        public static string Ausgangspunkt {
            get {
                return ResourceManager.GetString("Ausgangspunkt", resourceCulture);
            }
        }
        
        public static string GALSANIACode {
            get {
                return ResourceManager.GetString("GALSANIACode", resourceCulture);
            }
        }
        
        public static string Betreiber {
            get {
                return ResourceManager.GetString("Betreiber", resourceCulture);
            }
        }
        
        public static string Bezeichnung {
            get {
                return ResourceManager.GetString("Bezeichnung", resourceCulture);
            }
        }
        
        public static string Distance {
            get {
                return ResourceManager.GetString("Distance", resourceCulture);
            }
        }
        
        public static string ExcludeFilter {
            get {
                return ResourceManager.GetString("ExcludeFilter", resourceCulture);
            }
        }
        
        public static string ExcludeSuche {
            get {
                return ResourceManager.GetString("ExcludeSuche", resourceCulture);
            }
        }
        
        public static string FilteringSearch {
            get {
                return ResourceManager.GetString("FilteringSearch", resourceCulture);
            }
        }
        
        public static string Hauptbetriebsart {
            get {
                return ResourceManager.GetString("Hauptbetriebsart", resourceCulture);
            }
        }
        
        public static string KfzKz {
            get {
                return ResourceManager.GetString("KfzKz", resourceCulture);
            }
        }
        
        public static string Kontrolltermin {
            get {
                return ResourceManager.GetString("Kontrolltermin", resourceCulture);
            }
        }
        
        public static string Kreis {
            get {
                return ResourceManager.GetString("Kreis", resourceCulture);
            }
        }
        
        public static string last {
            get {
                return ResourceManager.GetString("last", resourceCulture);
            }
        }
        
        public static string lastPlankontrolle {
            get {
                return ResourceManager.GetString("lastPlankontrolle", resourceCulture);
            }
        }
        
        public static string lastProbe {
            get {
                return ResourceManager.GetString("lastProbe", resourceCulture);
            }
        }
        
        public static string Listenansicht_konfigurieren {
            get {
                return ResourceManager.GetString("Listenansicht_konfigurieren", resourceCulture);
            }
        }
        
        public static string nachkontrollTermin {
            get {
                return ResourceManager.GetString("nachkontrollTermin", resourceCulture);
            }
        }
        
        public static string Nebenbetriebsarten {
            get {
                return ResourceManager.GetString("Nebenbetriebsarten", resourceCulture);
            }
        }
        
        public static string next {
            get {
                return ResourceManager.GetString("next", resourceCulture);
            }
        }
        
        public static string nextKontrolltermin {
            get {
                return ResourceManager.GetString("nextKontrolltermin", resourceCulture);
            }
        }
        
        public static string nextTermin {
            get {
                return ResourceManager.GetString("nextTermin", resourceCulture);
            }
        }
        
        public static string Oeffnungszeiten {
            get {
                return ResourceManager.GetString("Oeffnungszeiten", resourceCulture);
            }
        }
        
        public static string Ort {
            get {
                return ResourceManager.GetString("Ort", resourceCulture);
            }
        }
        
        public static string Ortsteil {
            get {
                return ResourceManager.GetString("Ortsteil", resourceCulture);
            }
        }
        
        public static string Plankontrolle {
            get {
                return ResourceManager.GetString("Plankontrolle", resourceCulture);
            }
        }
        
        public static string Postleitzahl {
            get {
                return ResourceManager.GetString("Postleitzahl", resourceCulture);
            }
        }
        
        public static string Schliessen {
            get {
                return ResourceManager.GetString("Schliessen", resourceCulture);
            }
        }
        
        public static string Schliessen_Tooltip {
            get {
                return ResourceManager.GetString("Schliessen_Tooltip", resourceCulture);
            }
        }
        
        public static string SearchLastKontrolle_Combo {
            get {
                return ResourceManager.GetString("SearchLastKontrolle_Combo", resourceCulture);
            }
        }
        
        public static string SearchLastProbenahme_Combo {
            get {
                return ResourceManager.GetString("SearchLastProbenahme_Combo", resourceCulture);
            }
        }
        
        public static string SearchNachkontrolleTermin_Combo {
            get {
                return ResourceManager.GetString("SearchNachkontrolleTermin_Combo", resourceCulture);
            }
        }
        
        public static string SearchNextKontrolle_Combo {
            get {
                return ResourceManager.GetString("SearchNextKontrolle_Combo", resourceCulture);
            }
        }
        
        public static string SearchNextTermin_Combo {
            get {
                return ResourceManager.GetString("SearchNextTermin_Combo", resourceCulture);
            }
        }
        
        public static string Strasse {
            get {
                return ResourceManager.GetString("Strasse", resourceCulture);
            }
        }
        
        public static string Suchanfrage1 {
            get {
                return ResourceManager.GetString("Suchanfrage1", resourceCulture);
            }
        }
        
        public static string Suchanfrage2 {
            get {
                return ResourceManager.GetString("Suchanfrage2", resourceCulture);
            }
        }
        
        public static string Suchbegriff {
            get {
                return ResourceManager.GetString("Suchbegriff", resourceCulture);
            }
        }
        
        public static string Suchbegriffe {
            get {
                return ResourceManager.GetString("Suchbegriffe", resourceCulture);
            }
        }
        
        public static string Suche {
            get {
                return ResourceManager.GetString("Suche", resourceCulture);
            }
        }
        
        public static string SucheBegehungsliste {
            get {
                return ResourceManager.GetString("SucheBegehungsliste", resourceCulture);
            }
        }
        
        public static string SucheBetreibernamen {
            get {
                return ResourceManager.GetString("SucheBetreibernamen", resourceCulture);
            }
        }
        
        public static string SucheBetrieben {
            get {
                return ResourceManager.GetString("SucheBetrieben", resourceCulture);
            }
        }
        
        public static string SucheBetriebsarten {
            get {
                return ResourceManager.GetString("SucheBetriebsarten", resourceCulture);
            }
        }
        
        public static string SucheBetriebsfavoriten {
            get {
                return ResourceManager.GetString("SucheBetriebsfavoriten", resourceCulture);
            }
        }
        
        public static string SucheEigeneAuftraege {
            get {
                return ResourceManager.GetString("SucheEigeneAuftraege", resourceCulture);
            }
        }
        
        public static string SucheKontrollTermin {
            get {
                return ResourceManager.GetString("SucheKontrollTermin", resourceCulture);
            }
        }
        
        public static string Suchen {
            get {
                return ResourceManager.GetString("Suchen", resourceCulture);
            }
        }
        
        public static string Suchen_Tooltip {
            get {
                return ResourceManager.GetString("Suchen_Tooltip", resourceCulture);
            }
        }
        
        public static string SucheNebenbetriebsarten {
            get {
                return ResourceManager.GetString("SucheNebenbetriebsarten", resourceCulture);
            }
        }
        
        public static string SucheUberwachungsbezirken {
            get {
                return ResourceManager.GetString("SucheUberwachungsbezirken", resourceCulture);
            }
        }
        
        public static string SucheUmkreis10 {
            get {
                return ResourceManager.GetString("SucheUmkreis10", resourceCulture);
            }
        }
        
        public static string SucheUmkreis10um {
            get {
                return ResourceManager.GetString("SucheUmkreis10um", resourceCulture);
            }
        }
        
        public static string SucheUmkreis25 {
            get {
                return ResourceManager.GetString("SucheUmkreis25", resourceCulture);
            }
        }
        
        public static string SucheUmkreis25um {
            get {
                return ResourceManager.GetString("SucheUmkreis25um", resourceCulture);
            }
        }
        
        public static string SucheUmkreis5 {
            get {
                return ResourceManager.GetString("SucheUmkreis5", resourceCulture);
            }
        }
        
        public static string SucheUmkreis5um {
            get {
                return ResourceManager.GetString("SucheUmkreis5um", resourceCulture);
            }
        }
        
        public static string Teilort {
            get {
                return ResourceManager.GetString("Teilort", resourceCulture);
            }
        }
        
        public static string Termin {
            get {
                return ResourceManager.GetString("Termin", resourceCulture);
            }
        }
        
        public static string TrivialBezeichnung {
            get {
                return ResourceManager.GetString("TrivialBezeichnung", resourceCulture);
            }
        }
        
        public static string Ueberwacher {
            get {
                return ResourceManager.GetString("Ueberwacher", resourceCulture);
            }
        }
        
        public static string Ueberwachungsbezirk {
            get {
                return ResourceManager.GetString("Ueberwachungsbezirk", resourceCulture);
            }
        }
        
        public static string Umkreissuche {
            get {
                return ResourceManager.GetString("Umkreissuche", resourceCulture);
            }
        }
        
        public static string Umkreissuche_Title {
            get {
                return ResourceManager.GetString("Umkreissuche_Title", resourceCulture);
            }
        }
        
        public static string Verantwortlicher {
            get {
                return ResourceManager.GetString("Verantwortlicher", resourceCulture);
            }
        }
        
        public static string Vorauswahl_Tooltip {
            get {
                return ResourceManager.GetString("Vorauswahl_Tooltip", resourceCulture);
            }
        }
        
        public static string WaitTooltip {
            get {
                return ResourceManager.GetString("WaitTooltip", resourceCulture);
            }
        }
        
        public static string WOut {
            get {
                return ResourceManager.GetString("WOut", resourceCulture);
            }
        }
    }
}
