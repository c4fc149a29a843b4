namespace MobileClientXT.Presentation.Views.Betriebe {
    /// <summary>
    ///   Eine stark typisierte Ressourcenklasse zum Suchen von lokalisierten Zeichenfolgen usw.
    /// </summary>
    // Diese Klasse wurde von der StronglyTypedResourceBuilder automatisch generiert
    // -Klasse über ein Tool wie ResGen oder Visual Studio automatisch generiert.
    // Um Änderungen hinzuzufügen oder zu entfernen, bearbeiten Sie Ihre .ResX-Datei erneut mit der ResGen-
    // mit der /str-Option, oder Sie erstellen Ihr VS-Projekt neu.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class SelectBetriebViewRes {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal SelectBetriebViewRes() {
        }
        
        /// <summary>
        ///   Gibt die zwischengespeicherte ResourceManager-Instanz zurück, die von dieser Klasse verwendet wird.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("MobileClientXT.Presentation.Views.Betriebe.SelectBetriebViewRes", typeof(SelectBetriebViewRes).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Überschreibt die CurrentUICulture-Eigenschaft des aktuellen Threads für alle
        ///   Ressourcenverwaltungssuchen, die diese stark typisierte Ressourcenklasse verwenden.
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
        ///   Sucht eine lokalisierte Zeichenfolge, die Abbrechen ähnelt.
        /// </summary>
        public static string Abbrechen {
            get {
                return ResourceManager.GetString("Abbrechen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Betrieb nicht auswählen, Betriebs­daten nicht importieren, Schaltfläche existiert nicht ähnelt.
        /// </summary>
        public static string Abbrechen_Tooltip {
            get {
                return ResourceManager.GetString("Abbrechen_Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Begehungs­liste ähnelt.
        /// </summary>
        public static string BegehungslisteToggle {
            get {
                return ResourceManager.GetString("BegehungslisteToggle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Wechsel zwischen Betriebs­liste und Begehungs­liste, Schaltfläche existiert nicht ähnelt.
        /// </summary>
        public static string BegehungslisteToggle_Tooltip {
            get {
                return ResourceManager.GetString("BegehungslisteToggle_Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Betrieb auswählen ähnelt.
        /// </summary>
        public static string BetriebAuswahlen {
            get {
                return ResourceManager.GetString("BetriebAuswahlen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Ausgewählten Betrieb in bearbeiten Sie Überprft Ihre überprüfung laden, Schaltfläche existiert nicht ähnelt.
        /// </summary>
        public static string BetriebAuswahlen_Tooltip {
            get {
                return ResourceManager.GetString("BetriebAuswahlen_Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Betriebs­liste drucken ähnelt.
        /// </summary>
        public static string BetriebslisteDrucken {
            get {
                return ResourceManager.GetString("BetriebslisteDrucken", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Betriebs­liste, wird im PDF-Viewer geöffnet ähnelt.
        /// </summary>
        public static string BetriebslisteDrucken_Tooltip {
            get {
                return ResourceManager.GetString("BetriebslisteDrucken_Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Betriebs­liste aktualisieren ähnelt.
        /// </summary>
        public static string BetriebslisteExportieren {
            get {
                return ResourceManager.GetString("BetriebslisteExportieren", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Lade die sichtbare Betriebs­liste neu mit eventuell veränderten Daten ähnelt.
        /// </summary>
        public static string BetriebslisteExportieren_Tooltip {
            get {
                return ResourceManager.GetString("BetriebslisteExportieren_Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Betriebs­liste auf Karte anzeigen ähnelt.
        /// </summary>
        public static string KarteAnzeigen {
            get {
                return ResourceManager.GetString("KarteAnzeigen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Zur Seite Karte wechseln um die Betriebs­liste auf der Karte anzuzeigen ähnelt.
        /// </summary>
        public static string KarteAnzeigen_Tooltip {
            get {
                return ResourceManager.GetString("KarteAnzeigen_Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Betriebs­liste wird ausgedruckt, bitte haben Sie einen Moment Geduld ähnelt.
        /// </summary>
        public static string Wait4ExportTooltip {
            get {
                return ResourceManager.GetString("Wait4ExportTooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Betriebs­liste wird ausgedruckt, bitte haben Sie einen Moment Geduld ähnelt.
        /// </summary>
        public static string Wait4PrintTooltip {
            get {
                return ResourceManager.GetString("Wait4PrintTooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Zurück ähnelt.
        /// </summary>
        public static string Zuruck {
            get {
                return ResourceManager.GetString("Zuruck", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Zurück zum Hauptmenü ähnelt.
        /// </summary>
        public static string Zuruck_Tooltip {
            get {
                return ResourceManager.GetString("Zuruck_Tooltip", resourceCulture);
            }
        }
    }
}
