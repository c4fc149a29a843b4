#pragma warning disable 1591

namespace MobileClientXT.Presentation.Views.Betriebe {
    /// <summary>
    ///   Eine stark typisierte Ressourcenklasse zum Suchen von lokalisierten Zeichenfolgen usw.
    /// </summary>
    // Diese Klasse wurde von der StronglyTypedResourceBuilder automatisch generiert
    // -Klasse über ein Tool wie ResGen oder Visual Studio automatisch generiert.
    // Um einen Member hinzuzufügen oder zu entfernen, bearbeiten Sie die .ResX-Datei und führen Sie dann ResGen
    // mit der /str-Option erneut aus, oder Sie erstellen Ihr VS-Projekt neu.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class BetriebMapViewRes {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal BetriebMapViewRes() {
        }
        
        /// <summary>
        ///   Gibt die zwischengespeicherte ResourceManager-Instanz zurück, die von dieser Klasse verwendet wird.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("MobileClientXT.Presentation.Views.Betriebe.BetriebMapViewRes", typeof(BetriebMapViewRes).Assembly);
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
        ///   Sucht eine lokalisierte Zeichenfolge, die Abbrechen ähnelt.
        /// </summary>
        public static string Abbrechen {
            get {
                return ResourceManager.GetString("Abbrechen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Die vorübergehende Änderungen verwerfen ähnelt.
        /// </summary>
        public static string Abbrechen_Tooltip {
            get {
                return ResourceManager.GetString("Abbrechen_Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Aktuelle Gerätepositon ähnelt.
        /// </summary>
        public static string AktuellePosition {
            get {
                return ResourceManager.GetString("AktuellePosition", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die BALVI-CodeÄ ähnelt.
        /// </summary>
        public static string BALVICode {
            get {
                return ResourceManager.GetString("BALVICode", resourceCulture);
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
        ///   Sucht eine lokalisierte Zeichenfolge, die Auswahl des ausgewählten Betriebs bestätigen und zurückgehen ähnelt.
        /// </summary>
        public static string BetriebAuswahlen_Tooltip {
            get {
                return ResourceManager.GetString("BetriebAuswahlen_Tooltip", resourceCulture);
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
        ///   Sucht eine lokalisierte Zeichenfolge, die Die Karte automatisch an dje Markierungen binden ähnelt.
        /// </summary>
        public static string BoundinBox_Tooltip {
            get {
                return ResourceManager.GetString("BoundinBox_Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Mittelpunkt des Betriebes ähnelt.
        /// </summary>
        public static string CenterPosition {
            get {
                return ResourceManager.GetString("CenterPosition", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Der Mittelpunkt des Betriebes konnte nicht automatisch ermittelt werden. Bitte nehmen
        ///die Mittelpunktpostion manuell über die Lupe vor. ähnelt.
        /// </summary>
        public static string CenterPositionFail {
            get {
                return ResourceManager.GetString("CenterPositionFail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die aktuelle Position als Mitelpunkt ähnelt.
        /// </summary>
        public static string CenterPositionLock {
            get {
                return ResourceManager.GetString("CenterPositionLock", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Hauptbetriebsart ähnelt.
        /// </summary>
        public static string Hauptbetriebsart {
            get {
                return ResourceManager.GetString("Hauptbetriebsart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Karte ähnelt.
        /// </summary>
        public static string KarteAnzeigen {
            get {
                return ResourceManager.GetString("KarteAnzeigen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Anzeige der Karte mit allen Betrieben ähnelt.
        /// </summary>
        public static string KarteAnzeigen_Tooltip {
            get {
                return ResourceManager.GetString("KarteAnzeigen_Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Kontrolle fällig am: ähnelt.
        /// </summary>
        public static string Kontrolltermin {
            get {
                return ResourceManager.GetString("Kontrolltermin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Letzte Plankontrolle: ähnelt.
        /// </summary>
        public static string lastPlankontrolle {
            get {
                return ResourceManager.GetString("lastPlankontrolle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die LetzteProbe: ähnelt.
        /// </summary>
        public static string lastProbe {
            get {
                return ResourceManager.GetString("lastProbe", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Leider konnte kein Server erreicht werden, deshalb wird die Karte aus
        ///einem lokalen Cache geinitialisiert und dient ausschließlich zur Orientierung. ähnelt.
        /// </summary>
        public static string Loading {
            get {
                return ResourceManager.GetString("Loading", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Laden... ähnelt.
        /// </summary>
        public static string LoadingPl {
            get {
                return ResourceManager.GetString("LoadingPl", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die nicht bestanden: ähnelt.
        /// </summary>
        public static string next {
            get {
                return ResourceManager.GetString("next", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Nächste Plankontrolle: ähnelt.
        /// </summary>
        public static string nextKontrolltermin {
            get {
                return ResourceManager.GetString("nextKontrolltermin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Derzeit besteht keine Verbindung.
        ///Die eingeschränkte Auswahl von Betrieben wird durch den Durchsuchungsfilter auf
        ///   den lokalen Datenpool angewendet. ähnelt.
        /// </summary>
        public static string NoServerContact {
            get {
                return ResourceManager.GetString("NoServerContact", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Kein Internetzugriff: ähnelt.
        /// </summary>
        public static string OfflineMode {
            get {
                return ResourceManager.GetString("OfflineMode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Luftbild ähnelt.
        /// </summary>
        public static string ShowAerial {
            get {
                return ResourceManager.GetString("ShowAerial", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Satellit ähnelt.
        /// </summary>
        public static string ShowSatellite {
            get {
                return ResourceManager.GetString("ShowSatellite", resourceCulture);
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
        ///   Sucht eine lokalisierte Zeichenfolge, die Ohne Änderungen zurück zum letzten Panel wechseln ähnelt.
        /// </summary>
        public static string Zuruck_Tooltip {
            get {
                return ResourceManager.GetString("Zuruck_Tooltip", resourceCulture);
            }
        }
    }
}
#pragma warning restore 1591
