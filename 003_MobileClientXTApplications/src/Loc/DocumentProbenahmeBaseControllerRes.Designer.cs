namespace MobileClientXT.Applications.Loc {
    /// <summary>
    ///   Eine stark typisierte Ressourcenklasse zum Suchen von lokalisierten Zeichenfolgen usw.
    /// </summary>
    // Diese Klasse wurde von der StronglyTypedResourceBuilder-Klasse
    // über ein Tool wie ResGen oder Visual Studio automatisch generiert.
    // Um einen Member hinzuzufügen oder zu entfernen, bearbeiten Sie die ResX-Datei und führen Sie dann ResGen
    // mit der /str-Option erneut aus, oder Sie erstellen Ihr VS-Projekt neu.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class DocumentProbenahmeBaseControllerRes {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal DocumentProbenahmeBaseControllerRes() {
        }
        
        /// <summary>
        ///   Gibt die zwischengespeicherte ResourceManager-Instanz zurück, die von dieser Klasse verwendet wird.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("MobileClientXT.Applications.Loc.DocumentProbenahmeBaseControllerRes", typeof(DocumentProbenahmeBaseControllerRes).Assembly);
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
        ///   Sucht eine lokalisierte Zeichenfolge, die BACKUP ähnelt.
        /// </summary>
        public static string Backup {
            get {
                return ResourceManager.GetString("Backup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Entwurf sichern ähnelt.
        /// </summary>
        public static string BackupTitle {
            get {
                return ResourceManager.GetString("BackupTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Betriebsangaben ähnelt.
        /// </summary>
        public static string Betrieb {
            get {
                return ResourceManager.GetString("Betrieb", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die in Kamera dokumentieren ähnelt.
        /// </summary>
        public static string BitteDokumentieren {
            get {
                return ResourceManager.GetString("BitteDokumentieren", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Fehler beim Eingabeformular ähnelt.
        /// </summary>
        public static string Error_FormFail {
            get {
                return ResourceManager.GetString("Error_FormFail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Speichern fehlgeschlagen ähnelt.
        /// </summary>
        public static string Error_FormFail_Caption {
            get {
                return ResourceManager.GetString("Error_FormFail_Caption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Bitte erfassen Sie das Formular ein! ähnelt.
        /// </summary>
        public static string Error_FormNotFound {
            get {
                return ResourceManager.GetString("Error_FormNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Möchten Sie die Bearbeitung dieses Vorgangs abschließen? ähnelt.
        /// </summary>
        public static string FinishHeading {
            get {
                return ResourceManager.GetString("FinishHeading", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Bearbeitung beenden ähnelt.
        /// </summary>
        public static string FinishPage_Title {
            get {
                return ResourceManager.GetString("FinishPage_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Formularversion ähnelt.
        /// </summary>
        public static string FormularVersion {
            get {
                return ResourceManager.GetString("FormularVersion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Ausgangserzeugnisse ähnelt.
        /// </summary>
        public static string HEADING_CREATE_ATTACHMENTS {
            get {
                return ResourceManager.GetString("HEADING_CREATE_ATTACHMENTS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Probenahme ähnelt.
        /// </summary>
        public static string HEADING_DOCUMENT_PROBENAHME {
            get {
                return ResourceManager.GetString("HEADING_DOCUMENT_PROBENAHME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Probe bearbeiten ähnelt.
        /// </summary>
        public static string HeadingEdit {
            get {
                return ResourceManager.GetString("HeadingEdit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Hygienemusterung / Greifprobe bearbeiten ähnelt.
        /// </summary>
        public static string HeadingEditHyg {
            get {
                return ResourceManager.GetString("HeadingEditHyg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die NRKP-Erzeugnis-Probe dokumentieren ähnelt.
        /// </summary>
        public static string HeadingEditNrkp {
            get {
                return ResourceManager.GetString("HeadingEditNrkp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Probe auswählen ähnelt.
        /// </summary>
        public static string HeadingNew {
            get {
                return ResourceManager.GetString("HeadingNew", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Hygienemusterung / Greifprobe auswählen ähnelt.
        /// </summary>
        public static string HeadingNewHyg {
            get {
                return ResourceManager.GetString("HeadingNewHyg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die NRKP-Erzeugnis-Probe auswählen ähnelt.
        /// </summary>
        public static string HeadingNewNrkp {
            get {
                return ResourceManager.GetString("HeadingNewNrkp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Entwurf ähnelt.
        /// </summary>
        public static string IsSync {
            get {
                return ResourceManager.GetString("IsSync", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Ja ähnelt.
        /// </summary>
        public static string Ja {
            get {
                return ResourceManager.GetString("Ja", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Kopie ähnelt.
        /// </summary>
        public static string Kopie {
            get {
                return ResourceManager.GetString("Kopie", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Die Bearbeitung dieses Vorgangs ist noch nicht abgeschlossen. Möchten Sie diesen Vorgang wirklich verlassen? ähnelt.
        /// </summary>
        public static string LeaveCurrentProcess {
            get {
                return ResourceManager.GetString("LeaveCurrentProcess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Vorgang verlassen ähnelt.
        /// </summary>
        public static string LeaveCurrentProcess_Title {
            get {
                return ResourceManager.GetString("LeaveCurrentProcess_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Nein ähnelt.
        /// </summary>
        public static string Nein {
            get {
                return ResourceManager.GetString("Nein", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Probe ähnelt.
        /// </summary>
        public static string ProbenahmeHeading {
            get {
                return ResourceManager.GetString("ProbenahmeHeading", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Hygienemusterung / Greifprobe ähnelt.
        /// </summary>
        public static string ProbenahmeHeadingHyg {
            get {
                return ResourceManager.GetString("ProbenahmeHeadingHyg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die NRKP-Erzeugnis-Probe ähnelt.
        /// </summary>
        public static string ProbenahmeHeadingNrkp {
            get {
                return ResourceManager.GetString("ProbenahmeHeadingNrkp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Probeninformation ähnelt.
        /// </summary>
        public static string ProbenahmeInfoHeading {
            get {
                return ResourceManager.GetString("ProbenahmeInfoHeading", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Stellen Sie sicher, dass Sie die Angaben auf den Registerblättern sorgfältig kontrolliert haben.
        ///Erst danach sollten Sie die Bearbeitung dieser Probe abschließen. ähnelt.
        /// </summary>
        public static string ProbenahmeSubHeading {
            get {
                return ResourceManager.GetString("ProbenahmeSubHeading", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Probennummer ähnelt.
        /// </summary>
        public static string Probenummer {
            get {
                return ResourceManager.GetString("Probenummer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Bearbeitung beenden ähnelt.
        /// </summary>
        public static string StoreHeading {
            get {
                return ResourceManager.GetString("StoreHeading", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Möchten Sie die Bearbeitung dieses Vorgangs abschließen? ähnelt.
        /// </summary>
        public static string StoreQuestion {
            get {
                return ResourceManager.GetString("StoreQuestion", resourceCulture);
            }
        }
    }
}
