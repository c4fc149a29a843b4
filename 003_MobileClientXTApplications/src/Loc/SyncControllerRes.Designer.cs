namespace MobileClientXT.Applications.Loc {
    /// <summary>
    ///   Eine stark typisierte Ressourcenklasse zum Suchen von lokalisierten Zeichenfolgen usw.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class SyncControllerRes {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal SyncControllerRes() {
        }
        
        /// <summary>
        ///   Gibt die zwischengespeicherte ResourceManager-Instanz zurück, die von dieser Klasse verwendet wird.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("MobileClientXT.Applications.Loc.SyncControllerRes", typeof(SyncControllerRes).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Überschreibt die CurrentUICulture-Eigenschaft des aktuellen
        ///   Threads für alle Ressourcenzuordnungen mithilfe dieser stark typisierten Ressourcenklasse.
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
        ///   Sucht eine lokalisierte Zeichenfolge, die Sie haben Einstellungen des Fachbereichs überschrieben ähnelt.
        /// </summary>
        public static string FachBereichZuordMessage {
            get {
                return ResourceManager.GetString("FachBereichZuordMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Information ähnelt.
        /// </summary>
        public static string FachBereichZuordTitle {
            get {
                return ResourceManager.GetString("FachBereichZuordTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Import/Export abgeschlossen ähnelt.
        /// </summary>
        public static string FileError {
            get {
                return ResourceManager.GetString("FileError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die File ähnelt.
        /// </summary>
        public static string FileSync {
            get {
                return ResourceManager.GetString("FileSync", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Import nicht möglich, da Datei zu neu ähnelt.
        /// </summary>
        public static string LastSyncError {
            get {
                return ResourceManager.GetString("LastSyncError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Import nicht möglich ähnelt.
        /// </summary>
        public static string LastSyncError_Title {
            get {
                return ResourceManager.GetString("LastSyncError_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Sie haben sich für den Import der Lizenz des Fachbereichs entschieden ähnelt.
        /// </summary>
        public static string LicWarnMessage {
            get {
                return ResourceManager.GetString("LicWarnMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Import Fachbereichslizenz ähnelt.
        /// </summary>
        public static string LicWarnTitle {
            get {
                return ResourceManager.GetString("LicWarnTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Die Softwarenutzung ist &quot;2&quot; Tage abgelafen. Für den entsprechenden Zeitraum stehen die Funktionen Angebotserfassung, Einkaufsliste und Auftragserfassung nicht zur Verfügung ähnelt.
        /// </summary>
        public static string LizenzabrufAbgelaufen {
            get {
                return ResourceManager.GetString("LizenzabrufAbgelaufen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Es wurde in den letzten &quot;2&quot; Tagen keine Verbindung zum DORMENIX-Lizenzserver hergestellt. ähnelt.
        /// </summary>
        public static string LizenzabrufInhalt {
            get {
                return ResourceManager.GetString("LizenzabrufInhalt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Bitte stellen Sie sicher, dass Ihr Gerät über eine funktionierende Internetverbindung verfügt ähnelt.
        /// </summary>
        public static string LizenzabrufMessage {
            get {
                return ResourceManager.GetString("LizenzabrufMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Lizenzabruf ähnelt.
        /// </summary>
        public static string LizenzabrufTitle {
            get {
                return ResourceManager.GetString("LizenzabrufTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Server übertragen ähnelt.
        /// </summary>
        public static string ServerSync {
            get {
                return ResourceManager.GetString("ServerSync", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Überspringen ähnelt.
        /// </summary>
        public static string Skip {
            get {
                return ResourceManager.GetString("Skip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Import nicht möglich, da Erstelldatum nicht mit Letzterstelldatum übereinstimmt ähnelt.
        /// </summary>
        public static string SyncDateCorresponding {
            get {
                return ResourceManager.GetString("SyncDateCorresponding", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Import nicht möglich ähnelt.
        /// </summary>
        public static string SyncDateCorresponding_Title {
            get {
                return ResourceManager.GetString("SyncDateCorresponding_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Interner Systemfehler ähnelt.
        /// </summary>
        public static string SyncError {
            get {
                return ResourceManager.GetString("SyncError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Es sind Fehler aufgetreten in ähnelt.
        /// </summary>
        public static string SyncFail {
            get {
                return ResourceManager.GetString("SyncFail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Die Synchronisation mit dem Server wurde erfolgreich abgeschlossen. ähnelt.
        /// </summary>
        public static string SyncSuccess {
            get {
                return ResourceManager.GetString("SyncSuccess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Sie haben sich für den Import der Lizenz des Fachbereichs entschieden ähnelt.
        /// </summary>
        public static string SyncWarnMessage {
            get {
                return ResourceManager.GetString("SyncWarnMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Import Fachbereichslizenz ähnelt.
        /// </summary>
        public static string SyncWarnTitle {
            get {
                return ResourceManager.GetString("SyncWarnTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Webservicefehler ähnelt.
        /// </summary>
        public static string WebError {
            get {
                return ResourceManager.GetString("WebError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Webservicefehler. Bitte versuchen Sie es erneut. ähnelt.
        /// </summary>
        public static string WebErrorRetry {
            get {
                return ResourceManager.GetString("WebErrorRetry", resourceCulture);
            }
        }
    }
}
