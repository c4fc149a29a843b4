namespace MobileClientXT.Applications.Loc {
    using System;
    
    
    /// <summary>
    ///   Eine stark typisierte Ressourcenklasse, um lokalisierte Zeichenfolgen usw. nachzuschlagen.
    /// </summary>
    // Diese Klasse wurde von der StronglyTypedResourceBuilder automatisch generiert
    // -Klasse über ein Tool wie ResGen oder Visual Studio automatisch generiert.
    // Um einen Member hinzuzufügen oder zu entfernen, bearbeiten Sie die .ResX-Datei und führen Sie dann ResGen
    // erneut aus, mit der /str-Option, oder Sie erstellen Ihr VS-Projekt neu.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class ApplicationControllerRes {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ApplicationControllerRes() {
        }
        
        /// <summary>
        ///   Gibt die zwischengespeicherte ResourceManager-Instanz zurück, die von dieser Klasse verwendet wird.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("MobileClientXT.Applications.Loc.ApplicationControllerRes", typeof(ApplicationControllerRes).Assembly);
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
        ///   Sucht eine lokalisierte Zeichenfolge, die Ihr persönliches Zertifikat ist bald abgelaufen. Bitte erneuern Sie es bis zum %s, damit Ihre Base-Files-Updates weiterhin heruntergeladen werden können! ähnelt.
        /// </summary>
        public static string CertificateExpires {
            get {
                return ResourceManager.GetString("CertificateExpires", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Ablauf des Zertifikats ähnelt.
        /// </summary>
        public static string CertificateExpires_Title {
            get {
                return ResourceManager.GetString("CertificateExpires_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Wir konnten keinen zertifikat finden.
        ///
        ///App Startet nun neu. ähnelt.
        /// </summary>
        public static string CertificateMissing {
            get {
                return ResourceManager.GetString("CertificateMissing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Zertifikatsabfrage ähnelt.
        /// </summary>
        public static string CertificateMissing_Title {
            get {
                return ResourceManager.GetString("CertificateMissing_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Die Datenbank wurde nicht erfolgreich auf die neueste Version aktualisiert. ähnelt.
        /// </summary>
        public static string DatenbankupdateGescheitert_Title {
            get {
                return ResourceManager.GetString("DatenbankupdateGescheitert_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Datenbankupdate gescheitert ähnelt.
        /// </summary>
        public static string DatenbankupdateGescheitertError {
            get {
                return ResourceManager.GetString("DatenbankupdateGescheitertError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Mit Hilfe der Deklarationsmanagement-Applikation können Sie Deklarationen downloaden, ausfüllen, und upoloaden. ähnelt.
        /// </summary>
        public static string DM_Description {
            get {
                return ResourceManager.GetString("DM_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die MC_HelpDM.html ähnelt.
        /// </summary>
        public static string DM_HELP_FILE_NAME {
            get {
                return ResourceManager.GetString("DM_HELP_FILE_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Deklarationsmanagement ähnelt.
        /// </summary>
        public static string DM_Name {
            get {
                return ResourceManager.GetString("DM_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Die Applikation wurde erfolgreich installiert, aber acode zur Feedback Applikation konnte nicht heruntergeladen werden. ähnelt.
        /// </summary>
        public static string FehlerInitalisierungFb {
            get {
                return ResourceManager.GetString("FehlerInitalisierungFb", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Initialisierung Feedback ähnelt.
        /// </summary>
        public static string FehlerInitalisierungFb_Title {
            get {
                return ResourceManager.GetString("FehlerInitalisierungFb_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Mit Hilfe der Feedbackmanagement-Applikation können Sie Feedbacks. downloaden, ausfüllen, us, uploaden ähnelt.
        /// </summary>
        public static string FM_Description {
            get {
                return ResourceManager.GetString("FM_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die MC_HelpFM.html ähnelt.
        /// </summary>
        public static string FM_HELP_FILE_NAME {
            get {
                return ResourceManager.GetString("FM_HELP_FILE_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Feedbackmanagement ähnelt.
        /// </summary>
        public static string FM_Name {
            get {
                return ResourceManager.GetString("FM_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Helpfiles ähnelt.
        /// </summary>
        public static string HELP_FOLDER_NAME {
            get {
                return ResourceManager.GetString("HELP_FOLDER_NAME", resourceCulture);
            }
        }

        public static string InitPlugins {
            get {
                return ResourceManager.GetString("InitPlugins", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Mit Hilfe der Lebensmittelkontrolle-Applikation können Sie Probenahmen downloaden, ausfüllen, und uploaden. ähnelt.
        /// </summary>
        public static string LM_Description {
            get {
                return ResourceManager.GetString("LM_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die MC_HelpLM.html ähnelt.
        /// </summary>
        public static string LM_HELP_FILE_NAME {
            get {
                return ResourceManager.GetString("LM_HELP_FILE_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Lebensmittelkontrolle ähnelt.
        /// </summary>
        public static string LM_Name {
            get {
                return ResourceManager.GetString("LM_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Infos ähnelt.
        /// </summary>
        public static string None_HELP_FILE_NAME {
            get {
                return ResourceManager.GetString("None_HELP_FILE_NAME", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Zur Installation der neuen Updates, benötigt die Applikation einen Neustart. Wollen Sie nun neustarten? ähnelt.
        /// </summary>
        public static string PluginUpdateRestartMessage {
            get {
                return ResourceManager.GetString("PluginUpdateRestartMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Plugin Update ähnelt.
        /// </summary>
        public static string PluginUpdateRestartTitle {
            get {
                return ResourceManager.GetString("PluginUpdateRestartTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Es ist zur Zeit leider nicht möglich, Analysedaten zu übermitteln. Versuchen Sie es bitte später wieder ähnelt.
        /// </summary>
        public static string SynchronisationDeaktiviert {
            get {
                return ResourceManager.GetString("SynchronisationDeaktiviert", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Synchronisation nicht möglich ähnelt.
        /// </summary>
        public static string SynchronisationDeaktiviert_Title {
            get {
                return ResourceManager.GetString("SynchronisationDeaktiviert_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Es ist ein dringendes Update für die Applikation verfügbar. Wollen Sie das Update jetzt installieren? ähnelt.
        /// </summary>
        public static string SynchronisationMandatory {
            get {
                return ResourceManager.GetString("SynchronisationMandatory", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Dringendes Update verfügbar ähnelt.
        /// </summary>
        public static string SynchronisationMandatory_Title {
            get {
                return ResourceManager.GetString("SynchronisationMandatory_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Mit Hilfe der Tierarzneimittelkontrolle-Applikation können Sie Blutmischproben, und Stichprobenmanifests downloaden, ausfüllen, und uploaden. ähnelt.
        /// </summary>
        public static string TAM_Description {
            get {
                return ResourceManager.GetString("TAM_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die MC_HelpTAM.html ähnelt.
        /// </summary>
        public static string TAM_HELP_FILE_NAME {
            get {
                return ResourceManager.GetString("TAM_HELP_FILE_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Tierarzneimittelkontrolle ähnelt.
        /// </summary>
        public static string TAM_Name {
            get {
                return ResourceManager.GetString("TAM_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Installierte Updates ist aktualisiert ähnelt.
        /// </summary>
        public static string UpdatesBereit_Title {
            get {
                return ResourceManager.GetString("UpdatesBereit_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Zur Installation jetzt? ähnelt.
        /// </summary>
        public static string UpdatesBereitNeustart {
            get {
                return ResourceManager.GetString("UpdatesBereitNeustart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Es ist ein unerwarteter Netzwerkfehler aufgetreten. Bitte versuchen Sie es erneut ähnelt.
        /// </summary>
        public static string UpdatesFehler_1 {
            get {
                return ResourceManager.GetString("UpdatesFehler_1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Bitte setzen Sie sich mit Ihrem Support in Verbindung. ähnelt.
        /// </summary>
        public static string UpdatesFehler_2 {
            get {
                return ResourceManager.GetString("UpdatesFehler_2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Falsche Anfrage - Ungültige Syntax. ähnelt.
        /// </summary>
        public static string UpdatesFehler_400 {
            get {
                return ResourceManager.GetString("UpdatesFehler_400", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Unauthorisiert - Bitte starten Sie die Anwendung neu, um die aktuellsten Updates zu erhalten. ähnelt.
        /// </summary>
        public static string UpdatesFehler_401 {
            get {
                return ResourceManager.GetString("UpdatesFehler_401", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Die angeforderte Ressource wurde nicht gefunden. ähnelt.
        /// </summary>
        public static string UpdatesFehler_404 {
            get {
                return ResourceManager.GetString("UpdatesFehler_404", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Ihre Anfrage konnte aufgrund eines internen Serverfehlers nicht bearbeitet werden. ähnelt.
        /// </summary>
        public static string UpdatesFehler_500 {
            get {
                return ResourceManager.GetString("UpdatesFehler_500", resourceCulture);
            }
        }
        
        public static string UpdatesFehler_Title {
            get {
                return ResourceManager.GetString("UpdatesFehler_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Es sind neue Updates verfügbar. Möchten Sie die Updates jetzt herunterladen? ähnelt.
        /// </summary>
        public static string UpdatesVerfuegbar {
            get {
                return ResourceManager.GetString("UpdatesVerfuegbar", resourceCulture);
            }
        }
        
        public static string UpdatesVerfuegbar_ClickOnce {
            get {
                return ResourceManager.GetString("UpdatesVerfuegbar_ClickOnce", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Es sind neue, wichtige Updates verfügbar. Möchten Sie die Updates jetzt herunterladen? ähnelt.
        /// </summary>
        public static string UpdatesVerfuegbar_Force {
            get {
                return ResourceManager.GetString("UpdatesVerfuegbar_Force", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Es konnte keine Sicherungsdatei erzeugt werden. Das Update wird abgebrochen. ähnelt.
        /// </summary>
        public static string UpdatesVerfuegbar_Info {
            get {
                return ResourceManager.GetString("UpdatesVerfuegbar_Info", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Updates verfügbar ähnelt.
        /// </summary>
        public static string UpdatesVerfuegbar_Title {
            get {
                return ResourceManager.GetString("UpdatesVerfuegbar_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Es sind neue Updates verfügbar. Bitte synchronisieren Sie alle Daten, bevor Sie die Updates herunterladen. ähnelt.
        /// </summary>
        public static string UpdatesVerfuegbarSyncFirst {
            get {
                return ResourceManager.GetString("UpdatesVerfuegbarSyncFirst", resourceCulture);
            }
        }
    }
}
