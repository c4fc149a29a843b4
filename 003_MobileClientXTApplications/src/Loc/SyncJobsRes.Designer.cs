namespace MobileClientXT.Applications.Loc {
    /// <summary>
    ///   Eine stark typisierte Ressourcenklasse zum Suchen von lokalisierten Zeichenfolgen usw.
    /// </summary>
    // Diese Klasse wurde von der ResGen-Klasse über ein Tool wie ResGen oder Visual Studio generiert.
    // Um einen Member hinzuzufügen oder zu entfernen, bearbeiten Sie die .ResX-Datei und führen dann ResGen
    // mit der /str-Option erneut aus, oder Sie erstellen Ihr VS-Projekt neu.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class SyncJobsRes {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal SyncJobsRes() {
        }
        
        /// <summary>
        ///   Gibt die zwischengespeicherte ResourceManager-Instanz zurück, die von dieser Klasse verwendet wird.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("MobileClientXT.Applications.Loc.SyncJobsRes", typeof(SyncJobsRes).Assembly);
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
        ///   Sucht eine lokalisierte Zeichenfolge, die Fehler bei der Nachricht übertragen ähnelt.
        /// </summary>
        public static string AbstractSync_ErrorSending {
            get {
                return ResourceManager.GetString("AbstractSync_ErrorSending", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Fehler bei der Nachricht übertragen (2) ähnelt.
        /// </summary>
        public static string AbstractSync_ErrorSending2 {
            get {
                return ResourceManager.GetString("AbstractSync_ErrorSending2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Exportverzeichnis noch nicht angegeben ähnelt.
        /// </summary>
        public static string AbstractSync_NoExportDirectory {
            get {
                return ResourceManager.GetString("AbstractSync_NoExportDirectory", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Importverzeichnis noch nicht angegeben ähnelt.
        /// </summary>
        public static string AbstractSync_NoImportDirectory {
            get {
                return ResourceManager.GetString("AbstractSync_NoImportDirectory", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Sende Service Request... ähnelt.
        /// </summary>
        public static string AbstractSync_ServiceRequest {
            get {
                return ResourceManager.GetString("AbstractSync_ServiceRequest", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Warte auf Antwort vom Kommunikationsserver ähnelt.
        /// </summary>
        public static string AbstractSync_Wait {
            get {
                return ResourceManager.GetString("AbstractSync_Wait", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Ausstehend ähnelt.
        /// </summary>
        public static string Activity_Ausstehend {
            get {
                return ResourceManager.GetString("Activity_Ausstehend", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Kommunikationsserver Schnittstellen abholen ähnelt.
        /// </summary>
        public static string CommServerInterfaces {
            get {
                return ResourceManager.GetString("CommServerInterfaces", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Import attached Files ähnelt.
        /// </summary>
        public static string SyncJob_AttachedFilesToFile {
            get {
                return ResourceManager.GetString("SyncJob_AttachedFilesToFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Import attached Files ähnelt.
        /// </summary>
        public static string SyncJob_AttachedFilesWS {
            get {
                return ResourceManager.GetString("SyncJob_AttachedFilesWS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Betriebe-Import aus Datei ähnelt.
        /// </summary>
        public static string SyncJob_BetriebFile {
            get {
                return ResourceManager.GetString("SyncJob_BetriebFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Betriebsbesuch-Export in Datei ähnelt.
        /// </summary>
        public static string SyncJob_BetriebsBesuchFile {
            get {
                return ResourceManager.GetString("SyncJob_BetriebsBesuchFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Betriebsbesuch-Export über Webservice ähnelt.
        /// </summary>
        public static string SyncJob_BetriebsBesuchWs {
            get {
                return ResourceManager.GetString("SyncJob_BetriebsBesuchWs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Betriebe-Import über Webservice ähnelt.
        /// </summary>
        public static string SyncJob_BetriebWS {
            get {
                return ResourceManager.GetString("SyncJob_BetriebWS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die FM-Kontrollen-Export in Datei ähnelt.
        /// </summary>
        public static string SyncJob_FmKontrolleFile {
            get {
                return ResourceManager.GetString("SyncJob_FmKontrolleFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die FM-Kontrollen-Export über Webservice ähnelt.
        /// </summary>
        public static string SyncJob_FmKontrolleWS {
            get {
                return ResourceManager.GetString("SyncJob_FmKontrolleWS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die FM-Proben-Export in Datei ähnelt.
        /// </summary>
        public static string SyncJob_FmProbenahmeFile {
            get {
                return ResourceManager.GetString("SyncJob_FmProbenahmeFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die FM-Proben-Export über Webservice ähnelt.
        /// </summary>
        public static string SyncJob_FmProbenahmeWS {
            get {
                return ResourceManager.GetString("SyncJob_FmProbenahmeWS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Hygiene-Proben-Export in Datei ähnelt.
        /// </summary>
        public static string SyncJob_HygProbenahmeFile {
            get {
                return ResourceManager.GetString("SyncJob_HygProbenahmeFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Hygiene-Proben-Export über Webservice ähnelt.
        /// </summary>
        public static string SyncJob_HygProbenahmeWS {
            get {
                return ResourceManager.GetString("SyncJob_HygProbenahmeWS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Betriebe-Import aus Datei ähnelt.
        /// </summary>
        public static string SyncJob_Import_BetriebFile {
            get {
                return ResourceManager.GetString("SyncJob_Import_BetriebFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Betriebe-Import über Webservice ähnelt.
        /// </summary>
        public static string SyncJob_Import_BetriebWS {
            get {
                return ResourceManager.GetString("SyncJob_Import_BetriebWS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Katalog aus Datei ähnelt.
        /// </summary>
        public static string SyncJob_Import_Finish_CatalogFile {
            get {
                return ResourceManager.GetString("SyncJob_Import_Finish_CatalogFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Katalog wird noch aufgebaut ... ähnelt.
        /// </summary>
        public static string SyncJob_Import_Finish_CatalogWS {
            get {
                return ResourceManager.GetString("SyncJob_Import_Finish_CatalogWS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die PPP-Import über Webservice ähnelt.
        /// </summary>
        public static string SyncJob_Import_PPPWS {
            get {
                return ResourceManager.GetString("SyncJob_Import_PPPWS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die PPP-Hygiene-Import über Webservice ähnelt.
        /// </summary>
        public static string SyncJob_Import_PPPWSHyg {
            get {
                return ResourceManager.GetString("SyncJob_Import_PPPWSHyg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die PPP-Nrkp-Import über Webservice ähnelt.
        /// </summary>
        public static string SyncJob_Import_PPPWSNrkp {
            get {
                return ResourceManager.GetString("SyncJob_Import_PPPWSNrkp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Betriebe-Import aus Datei ...ähnelt.
        /// </summary>
        public static string SyncJob_Import_Progress_BetriebFile {
            get {
                return ResourceManager.GetString("SyncJob_Import_Progress_BetriebFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Betriebsdaten-Import über Webservice ...ähnelt.
        /// </summary>
        public static string SyncJob_Import_Progress_Betriebsdaten {
            get {
                return ResourceManager.GetString("SyncJob_Import_Progress_Betriebsdaten", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Betriebsfavoriten-Import über Webservice ...ähnelt.
        /// </summary>
        public static string SyncJob_Import_Progress_Betriebsfavoriten {
            get {
                return ResourceManager.GetString("SyncJob_Import_Progress_Betriebsfavoriten", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Binärdaten-Import über Webservice ähnelt.
        /// </summary>
        public static string SyncJob_Import_Progress_Binary {
            get {
                return ResourceManager.GetString("SyncJob_Import_Progress_Binary", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Katalog-Import aus Datei ...ähnelt.
        /// </summary>
        public static string SyncJob_Import_Progress_CatalogFile {
            get {
                return ResourceManager.GetString("SyncJob_Import_Progress_CatalogFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Katalog-Import über Webservice ...ähnelt.
        /// </summary>
        public static string SyncJob_Import_Progress_CatalogWS {
            get {
                return ResourceManager.GetString("SyncJob_Import_Progress_CatalogWS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Prüfliste für Prozesssicherung aktualisieren ähnelt.
        /// </summary>
        public static string SyncJob_Import_Progress_Checklistdef {
            get {
                return ResourceManager.GetString("SyncJob_Import_Progress_Checklistdef", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die GS-Import über Webservice ...ähnelt.
        /// </summary>
        public static string SyncJob_Import_Progress_GSWS {
            get {
                return ResourceManager.GetString("SyncJob_Import_Progress_GSWS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Schnittstellen-Import über Webservice ...ähnelt.
        /// </summary>
        public static string SyncJob_Import_Progress_Interfaces {
            get {
                return ResourceManager.GetString("SyncJob_Import_Progress_Interfaces", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Plugin-Import aus Datei ...ähnelt.
        /// </summary>
        public static string SyncJob_Import_Progress_Plugins_File {
            get {
                return ResourceManager.GetString("SyncJob_Import_Progress_Plugins_File", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Plugin-Import über Webservice ...ähnelt.
        /// </summary>
        public static string SyncJob_Import_Progress_Plugins_WS {
            get {
                return ResourceManager.GetString("SyncJob_Import_Progress_Plugins_WS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die PPP-Import aus Datei ähnelt.
        /// </summary>
        public static string SyncJob_Import_Progress_PPPFile {
            get {
                return ResourceManager.GetString("SyncJob_Import_Progress_PPPFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die PPP-Import über Webservice ...ähnelt.
        /// </summary>
        public static string SyncJob_Import_Progress_PPPWS {
            get {
                return ResourceManager.GetString("SyncJob_Import_Progress_PPPWS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die PPP-Hygiene-Import über Webservice ...ähnelt.
        /// </summary>
        public static string SyncJob_Import_Progress_PPPWSHyg {
            get {
                return ResourceManager.GetString("SyncJob_Import_Progress_PPPWSHyg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die PPP-Nrkp-Import über Webservice ...ähnelt.
        /// </summary>
        public static string SyncJob_Import_Progress_PPPWSNrkp {
            get {
                return ResourceManager.GetString("SyncJob_Import_Progress_PPPWSNrkp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Textbausteine-Import über Webservice ähnelt.
        /// </summary>
        public static string SyncJob_Import_Progress_TextBausteine {
            get {
                return ResourceManager.GetString("SyncJob_Import_Progress_TextBausteine", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Textbausteine-Import aus Datei ähnelt.
        /// </summary>
        public static string SyncJob_Import_Progress_TextbausteinFile {
            get {
                return ResourceManager.GetString("SyncJob_Import_Progress_TextbausteinFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Katalog aus Datei ähnelt.
        /// </summary>
        public static string SyncJob_Import_Start_CatalogWS {
            get {
                return ResourceManager.GetString("SyncJob_Import_Start_CatalogWS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Textbausteine-Import aus Datei ähnelt.
        /// </summary>
        public static string SyncJob_Import_TextbausteinFile {
            get {
                return ResourceManager.GetString("SyncJob_Import_TextbausteinFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Textbausteine-Import über Webservice ähnelt.
        /// </summary>
        public static string SyncJob_Import_TextBausteinWS {
            get {
                return ResourceManager.GetString("SyncJob_Import_TextBausteinWS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die LM-Kontrollen-Export in Datei ähnelt.
        /// </summary>
        public static string SyncJob_LmKontrolleFile {
            get {
                return ResourceManager.GetString("SyncJob_LmKontrolleFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die LM-Kontrollen-Export über Webservice ähnelt.
        /// </summary>
        public static string SyncJob_LmKontrolleWS {
            get {
                return ResourceManager.GetString("SyncJob_LmKontrolleWS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die LM-Proben-Export in Datei ähnelt.
        /// </summary>
        public static string SyncJob_LmProbenahmeFile {
            get {
                return ResourceManager.GetString("SyncJob_LmProbenahmeFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die LM-Proben-Export über Webservice ähnelt.
        /// </summary>
        public static string SyncJob_LmProbenahmeWS {
            get {
                return ResourceManager.GetString("SyncJob_LmProbenahmeWS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Nrkp-Proben-Export in Datei ähnelt.
        /// </summary>
        public static string SyncJob_NrkpProbenahmeFile {
            get {
                return ResourceManager.GetString("SyncJob_NrkpProbenahmeFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Nrkp-Proben-Export über Webservice ähnelt.
        /// </summary>
        public static string SyncJob_NrkpProbenahmeWS {
            get {
                return ResourceManager.GetString("SyncJob_NrkpProbenahmeWS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die RA-Ergebnisse-Export in Datei ähnelt.
        /// </summary>
        public static string SyncJob_RAResultFile {
            get {
                return ResourceManager.GetString("SyncJob_RAResultFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Risikobeurteilungs-Export über Webservice ähnelt.
        /// </summary>
        public static string SyncJob_RisikobeurteilungWS {
            get {
                return ResourceManager.GetString("SyncJob_RisikobeurteilungWS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Schnittstellen abholen über Webservice ähnelt.
        /// </summary>
        public static string SyncJob_ServerInterfaces {
            get {
                return ResourceManager.GetString("SyncJob_ServerInterfaces", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TAM-Kontrollen-Export in Datei ähnelt.
        /// </summary>
        public static string SyncJob_TamKontrolleFile {
            get {
                return ResourceManager.GetString("SyncJob_TamKontrolleFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TAM-Kontrollen-Export über Webservice ähnelt.
        /// </summary>
        public static string SyncJob_TamKontrolleWS {
            get {
                return ResourceManager.GetString("SyncJob_TamKontrolleWS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TAM-Proben-Export in Datei ähnelt.
        /// </summary>
        public static string SyncJob_TamProbenahmeFile {
            get {
                return ResourceManager.GetString("SyncJob_TamProbenahmeFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TAM-Proben-Export über Webservice ähnelt.
        /// </summary>
        public static string SyncJob_TamProbenahmeWS {
            get {
                return ResourceManager.GetString("SyncJob_TamProbenahmeWS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Textbausteine-Export-Daten in Datei ähnelt.
        /// </summary>
        public static string SyncJob_TextbausteineFile {
            get {
                return ResourceManager.GetString("SyncJob_TextbausteineFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Textbausteine-Export über Webservice ähnelt.
        /// </summary>
        public static string SyncJob_TextbausteineWS {
            get {
                return ResourceManager.GetString("SyncJob_TextbausteineWS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Weitere Tätigkeit-Export in Datei ähnelt.
        /// </summary>
        public static string SyncJob_WeitereTaetigkeitFile {
            get {
                return ResourceManager.GetString("SyncJob_WeitereTaetigkeitFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Weitere Tätigkeit-Export über Webservice ähnelt.
        /// </summary>
        public static string SyncJob_WeitereTaetigkeitWS {
            get {
                return ResourceManager.GetString("SyncJob_WeitereTaetigkeitWS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Betriebe-Export in Datei ähnelt.
        /// </summary>
        public static string SyncName_BetriebFile {
            get {
                return ResourceManager.GetString("SyncName_BetriebFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Betriebsbesuch-Export in Datei ähnelt.
        /// </summary>
        public static string SyncName_BetriebsBesuchFile {
            get {
                return ResourceManager.GetString("SyncName_BetriebsBesuchFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Betriebsbesuch-Export über Webservice ähnelt.
        /// </summary>
        public static string SyncName_BetriebsBesuchWs {
            get {
                return ResourceManager.GetString("SyncName_BetriebsBesuchWs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Betriebe-Export über Webservice ähnelt.
        /// </summary>
        public static string SyncName_BetriebWS {
            get {
                return ResourceManager.GetString("SyncName_BetriebWS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Datei-Upload ähnelt.
        /// </summary>
        public static string SyncName_DateiUpload {
            get {
                return ResourceManager.GetString("SyncName_DateiUpload", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die FM-Kontrollen-Export in Datei ähnelt.
        /// </summary>
        public static string SyncName_FmKontrolleFile {
            get {
                return ResourceManager.GetString("SyncName_FmKontrolleFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die FM-Kontrollen-Export über Webservice ähnelt.
        /// </summary>
        public static string SyncName_FmKontrolleWS {
            get {
                return ResourceManager.GetString("SyncName_FmKontrolleWS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die FM-Proben-Export in Datei ähnelt.
        /// </summary>
        public static string SyncName_FmProbenahmeFile {
            get {
                return ResourceManager.GetString("SyncName_FmProbenahmeFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die FM-Proben-Export über Webservice ähnelt.
        /// </summary>
        public static string SyncName_FmProbenahmeWS {
            get {
                return ResourceManager.GetString("SyncName_FmProbenahmeWS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Hygiene-Proben-Export in Datei ähnelt.
        /// </summary>
        public static string SyncName_HygProbenahmeFile {
            get {
                return ResourceManager.GetString("SyncName_HygProbenahmeFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Hygiene-Proben-Export über Webservice ähnelt.
        /// </summary>
        public static string SyncName_HygProbenahmeWS {
            get {
                return ResourceManager.GetString("SyncName_HygProbenahmeWS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Betriebe-Import aus Datei ähnelt.
        /// </summary>
        public static string SyncName_Import_BetriebFile {
            get {
                return ResourceManager.GetString("SyncName_Import_BetriebFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Betriebe-Import über Webservice ähnelt.
        /// </summary>
        public static string SyncName_Import_BetriebWS {
            get {
                return ResourceManager.GetString("SyncName_Import_BetriebWS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Binärdaten-Import über Webservice ähnelt.
        /// </summary>
        public static string SyncName_Import_Binary {
            get {
                return ResourceManager.GetString("SyncName_Import_Binary", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Katalog-Import aus Datei ähnelt.
        /// </summary>
        public static string SyncName_Import_CatalogFile {
            get {
                return ResourceManager.GetString("SyncName_Import_CatalogFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Katalog-Import über Webservice ähnelt.
        /// </summary>
        public static string SyncName_Import_CatalogWS {
            get {
                return ResourceManager.GetString("SyncName_Import_CatalogWS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Prüflisten-Import über Webservice ähnelt.
        /// </summary>
        public static string SyncName_Import_ChecklistDefinitions {
            get {
                return ResourceManager.GetString("SyncName_Import_ChecklistDefinitions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die GS-Import über Webservice ähnelt.
        /// </summary>
        public static string SyncName_Import_GSWS {
            get {
                return ResourceManager.GetString("SyncName_Import_GSWS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Schnittstellen-Import über Webservice ähnelt.
        /// </summary>
        public static string SyncName_Import_Interfaces {
            get {
                return ResourceManager.GetString("SyncName_Import_Interfaces", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Plugin-Import aus Datei ähnelt.
        /// </summary>
        public static string SyncName_Import_Plugins_File {
            get {
                return ResourceManager.GetString("SyncName_Import_Plugins_File", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Plugin-Import über Webservice ähnelt.
        /// </summary>
        public static string SyncName_Import_Plugins_WS {
            get {
                return ResourceManager.GetString("SyncName_Import_Plugins_WS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die PPP-Import aus Datei ähnelt.
        /// </summary>
        public static string SyncName_Import_PPPFile {
            get {
                return ResourceManager.GetString("SyncName_Import_PPPFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die PPP-Hygiene-Import aus Datei ähnelt.
        /// </summary>
        public static string SyncName_Import_PPPFileHyg {
            get {
                return ResourceManager.GetString("SyncName_Import_PPPFileHyg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die PPP-Nrkp-Import aus Datei ähnelt.
        /// </summary>
        public static string SyncName_Import_PPPFileNrkp {
            get {
                return ResourceManager.GetString("SyncName_Import_PPPFileNrkp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die PPP-Import über Webservice ähnelt.
        /// </summary>
        public static string SyncName_Import_PPPWS {
            get {
                return ResourceManager.GetString("SyncName_Import_PPPWS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die PPP-Hygiene-Import über Webservice ähnelt.
        /// </summary>
        public static string SyncName_Import_PPPWSHyg {
            get {
                return ResourceManager.GetString("SyncName_Import_PPPWSHyg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die PPP-Nrkp-Import über Webservice ähnelt.
        /// </summary>
        public static string SyncName_Import_PPPWSNrkp {
            get {
                return ResourceManager.GetString("SyncName_Import_PPPWSNrkp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Textbausteine-Import aus Datei ähnelt.
        /// </summary>
        public static string SyncName_Import_TextbausteinFile {
            get {
                return ResourceManager.GetString("SyncName_Import_TextbausteinFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Textbausteine-Import über Webservice ähnelt.
        /// </summary>
        public static string SyncName_Import_TextBausteinWS {
            get {
                return ResourceManager.GetString("SyncName_Import_TextBausteinWS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die LM-Kontrollen-Export in Datei ähnelt.
        /// </summary>
        public static string SyncName_LmKontrolleFile {
            get {
                return ResourceManager.GetString("SyncName_LmKontrolleFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die LM-Kontrollen-Export über Webservice ähnelt.
        /// </summary>
        public static string SyncName_LmKontrolleWS {
            get {
                return ResourceManager.GetString("SyncName_LmKontrolleWS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die LM-Proben-Export in Datei ähnelt.
        /// </summary>
        public static string SyncName_LmProbenahmeFile {
            get {
                return ResourceManager.GetString("SyncName_LmProbenahmeFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die LM-Proben-Export über Webservice ähnelt.
        /// </summary>
        public static string SyncName_LmProbenahmeWS {
            get {
                return ResourceManager.GetString("SyncName_LmProbenahmeWS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Nrkp-Proben-Export in Datei ähnelt.
        /// </summary>
        public static string SyncName_NrkpProbenahmeFile {
            get {
                return ResourceManager.GetString("SyncName_NrkpProbenahmeFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Nrkp-Proben-Export über Webservice ähnelt.
        /// </summary>
        public static string SyncName_NrkpProbenahmeWS {
            get {
                return ResourceManager.GetString("SyncName_NrkpProbenahmeWS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die RA-Ergebnisse-Export in Datei ähnelt.
        /// </summary>
        public static string SyncName_RAResultFile {
            get {
                return ResourceManager.GetString("SyncName_RAResultFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Risikobeurteilungs-Export über Webservice ähnelt.
        /// </summary>
        public static string SyncName_RisikobeurteilungWS {
            get {
                return ResourceManager.GetString("SyncName_RisikobeurteilungWS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Schnittstellen abholen über Webservice ähnelt.
        /// </summary>
        public static string SyncName_ServerInterfaces {
            get {
                return ResourceManager.GetString("SyncName_ServerInterfaces", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TAM-Kontrollen-Export in Datei ähnelt.
        /// </summary>
        public static string SyncName_TamKontrolleFile {
            get {
                return ResourceManager.GetString("SyncName_TamKontrolleFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TAM-Kontrollen-Export über Webservice ähnelt.
        /// </summary>
        public static string SyncName_TamKontrolleWS {
            get {
                return ResourceManager.GetString("SyncName_TamKontrolleWS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Textbausteine-Export-Daten in Datei ähnelt.
        /// </summary>
        public static string SyncName_TextbausteineFile {
            get {
                return ResourceManager.GetString("SyncName_TextbausteineFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Textbausteine-Export über Webservice ähnelt.
        /// </summary>
        public static string SyncName_TextbausteineWS {
            get {
                return ResourceManager.GetString("SyncName_TextbausteineWS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Weitere Tätigkeit-Export in Datei ähnelt.
        /// </summary>
        public static string SyncName_WeitereTaetigkeitFile {
            get {
                return ResourceManager.GetString("SyncName_WeitereTaetigkeitFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Weitere Tätigkeit-Export über Webservice ähnelt.
        /// </summary>
        public static string SyncName_WeitereTaetigkeitWS {
            get {
                return ResourceManager.GetString("SyncName_WeitereTaetigkeitWS", resourceCulture);
            }
        }
    }
}
