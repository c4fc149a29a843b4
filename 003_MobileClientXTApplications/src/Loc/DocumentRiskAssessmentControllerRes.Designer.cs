namespace MobileClientXT.Applications.Loc {
    /// <summary>
    ///   Eine stark typisierte Ressourcenklasse zum Suchen von lokalisierten Zeichenfolgen usw.
    /// </summary>
    // Diese Klasse wurde von der StronglyTypedResourceBuilder automatisch generiert
    // -Klasse über ein Tool wie ResGen oder Visual Studio automatisch generiert.
    // Um Änderungen hinzuzufügen oder zu entfernen, bearbeiten Sie Ihre .ResX-Datei und führen Sie ResGen
    // mit der /str-Option erneut aus, oder Sie erstellen Ihr VS-Projekt neu.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class DocumentRiskAssessmentControllerRes {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal DocumentRiskAssessmentControllerRes() {
        }
        
        /// <summary>
        ///   Gibt die zwischengespeicherte ResourceManager-Instanz zurück, die von dieser Klasse verwendet wird.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("MobileClientXT.Applications.Loc.DocumentRiskAssessmentControllerRes", typeof(DocumentRiskAssessmentControllerRes).Assembly);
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
        
        public static string AenderungenBaZRDatumMessage {
            get {
                return ResourceManager.GetString("AenderungenBaZRDatumMessage", resourceCulture);
            }
        }
        
        public static string AenderungenBaZRDatumTitle {
            get {
                return ResourceManager.GetString("AenderungenBaZRDatumTitle", resourceCulture);
            }
        }
        
        public static string Aktionen {
            get {
                return ResourceManager.GetString("Aktionen", resourceCulture);
            }
        }
        
        public static string Backup {
            get {
                return ResourceManager.GetString("Backup", resourceCulture);
            }
        }
        
        public static string BackupTitle {
            get {
                return ResourceManager.GetString("BackupTitle", resourceCulture);
            }
        }
        
        public static string BelegDrucken {
            get {
                return ResourceManager.GetString("BelegDrucken", resourceCulture);
            }
        }
        
        public static string Betrieb {
            get {
                return ResourceManager.GetString("Betrieb", resourceCulture);
            }
        }
        
        public static string Bewertung {
            get {
                return ResourceManager.GetString("Bewertung", resourceCulture);
            }
        }
        
        public static string Drucken {
            get {
                return ResourceManager.GetString("Drucken", resourceCulture);
            }
        }
        
        public static string Drucken_Tooltip {
            get {
                return ResourceManager.GetString("Drucken_Tooltip", resourceCulture);
            }
        }
        
        public static string FinishHeading {
            get {
                return ResourceManager.GetString("FinishHeading", resourceCulture);
            }
        }
        
        public static string FinishPage_Title {
            get {
                return ResourceManager.GetString("FinishPage_Title", resourceCulture);
            }
        }
        
        public static string Hauptmenu {
            get {
                return ResourceManager.GetString("Hauptmenu", resourceCulture);
            }
        }
        
        public static string Hauptmenu_Tooltip {
            get {
                return ResourceManager.GetString("Hauptmenu_Tooltip", resourceCulture);
            }
        }
        
        public static string HEADING_ADD_REMARK {
            get {
                return ResourceManager.GetString("HEADING_ADD_REMARK", resourceCulture);
            }
        }
        
        public static string HeadingEdit {
            get {
                return ResourceManager.GetString("HeadingEdit", resourceCulture);
            }
        }
        
        public static string HeadingNew {
            get {
                return ResourceManager.GetString("HeadingNew", resourceCulture);
            }
        }
        
        public static string InfoText {
            get {
                return ResourceManager.GetString("InfoText", resourceCulture);
            }
        }
        
        public static string IsSync {
            get {
                return ResourceManager.GetString("IsSync", resourceCulture);
            }
        }
        
        public static string Ja {
            get {
                return ResourceManager.GetString("Ja", resourceCulture);
            }
        }
        
        public static string KeineRisikoMerkmalBearbeitungMessage {
            get {
                return ResourceManager.GetString("KeineRisikoMerkmalBearbeitungMessage", resourceCulture);
            }
        }
        
        public static string KeineRisikoMerkmalBearbeitungMessageZusatzFM {
            get {
                return ResourceManager.GetString("KeineRisikoMerkmalBearbeitungMessageZusatzFM", resourceCulture);
            }
        }
        
        public static string KeineRisikoMerkmalBearbeitungTitle {
            get {
                return ResourceManager.GetString("KeineRisikoMerkmalBearbeitungTitle", resourceCulture);
            }
        }
        
        public static string Kontrollbarometer {
            get {
                return ResourceManager.GetString("Kontrollbarometer", resourceCulture);
            }
        }
        
        public static string KontrolleAuswahlen {
            get {
                return ResourceManager.GetString("KontrolleAuswahlen", resourceCulture);
            }
        }
        
        public static string Kontrollfrist {
            get {
                return ResourceManager.GetString("Kontrollfrist", resourceCulture);
            }
        }
        
        public static string LeaveCurrentProcess {
            get {
                return ResourceManager.GetString("LeaveCurrentProcess", resourceCulture);
            }
        }
        
        public static string LeaveCurrentProcess_Title {
            get {
                return ResourceManager.GetString("LeaveCurrentProcess_Title", resourceCulture);
            }
        }
        
        public static string Nein {
            get {
                return ResourceManager.GetString("Nein", resourceCulture);
            }
        }
        
        public static string NoRisikobetriebsartMessage {
            get {
                return ResourceManager.GetString("NoRisikobetriebsartMessage", resourceCulture);
            }
        }
        
        public static string NoRisikobetriebsartTitle {
            get {
                return ResourceManager.GetString("NoRisikobetriebsartTitle", resourceCulture);
            }
        }
        
        public static string Punktzahl {
            get {
                return ResourceManager.GetString("Punktzahl", resourceCulture);
            }
        }
        
        public static string Risikobetriebsart {
            get {
                return ResourceManager.GetString("Risikobetriebsart", resourceCulture);
            }
        }
        
        public static string Risikobeurteilung {
            get {
                return ResourceManager.GetString("Risikobeurteilung", resourceCulture);
            }
        }
        
        public static string RisikobeurteilungEntfernen {
            get {
                return ResourceManager.GetString("RisikobeurteilungEntfernen", resourceCulture);
            }
        }
        
        public static string RisikobeurteilungEntfernen_Title {
            get {
                return ResourceManager.GetString("RisikobeurteilungEntfernen_Title", resourceCulture);
            }
        }
        
        public static string RisikobeurteilungHeading {
            get {
                return ResourceManager.GetString("RisikobeurteilungHeading", resourceCulture);
            }
        }
        
        public static string RisikobeurteilungInfoHeading {
            get {
                return ResourceManager.GetString("RisikobeurteilungInfoHeading", resourceCulture);
            }
        }
        
        public static string RisikobeurteilungSubHeading {
            get {
                return ResourceManager.GetString("RisikobeurteilungSubHeading", resourceCulture);
            }
        }
        
        public static string Risikoklasse {
            get {
                return ResourceManager.GetString("Risikoklasse", resourceCulture);
            }
        }
        
        public static string StoreHeading {
            get {
                return ResourceManager.GetString("StoreHeading", resourceCulture);
            }
        }
        
        public static string StoreQuestion {
            get {
                return ResourceManager.GetString("StoreQuestion", resourceCulture);
            }
        }
        
        public static string Wirtschaftsbeteiligt {
            get {
                return ResourceManager.GetString("Wirtschaftsbeteiligt", resourceCulture);
            }
        }
    }
}
