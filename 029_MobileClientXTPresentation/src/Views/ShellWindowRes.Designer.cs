namespace MobileClientXT.Presentation.Views {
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
    public class ShellWindowRes {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ShellWindowRes() {
        }
        
        /// <summary>
        ///   Gibt die zwischengespeicherte ResourceManager-Instanz zurück, die von dieser Klasse verwendet wird.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("MobileClientXT.Presentation.Views.ShellWindowRes", typeof(ShellWindowRes).Assembly);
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
        ///   Sucht eine lokalisierte Zeichenfolge, die Betriebsdaten ändern ähnelt.
        /// </summary>
        public static string BetriebsdatenAndern {
            get {
                return ResourceManager.GetString("BetriebsdatenAndern", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Wechsele in den Dialog zur Auswahl bzw. Erstellung eines Betriebs ähnelt.
        /// </summary>
        public static string BetriebsdatenAndern_Tooltip {
            get {
                return ResourceManager.GetString("BetriebsdatenAndern_Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Schließen ähnelt.
        /// </summary>
        public static string Close {
            get {
                return ResourceManager.GetString("Close", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Einstellungen ähnelt.
        /// </summary>
        public static string Einstellungen {
            get {
                return ResourceManager.GetString("Einstellungen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Datenübertragung &amp; Geräteeinstellungen ändern ähnelt.
        /// </summary>
        public static string Einstellungen_Tooltip {
            get {
                return ResourceManager.GetString("Einstellungen_Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Fachbereich wechseln ähnelt.
        /// </summary>
        public static string FachbereichWechsel {
            get {
                return ResourceManager.GetString("FachbereichWechsel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Fehler ähnelt.
        /// </summary>
        public static string Fehler {
            get {
                return ResourceManager.GetString("Fehler", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Das Programm (exe) ist beschädigt. Bitte informieren Sie die Software-Hotline, z.B. indem Sie ein Problem... ähnelt.
        /// </summary>
        public static string Fehler0 {
            get {
                return ResourceManager.GetString("Fehler0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Die Datenbank ist beschädigt.
        ///Bitte informieren Sie die Software-Hotline,
        ///z.B. indem Sie ein Problem mel... ähnelt.
        /// </summary>
        public static string Fehler1 {
            get {
                return ResourceManager.GetString("Fehler1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Es ist ein Fehler im Netzwerk aufgetreten.
        ///Bitte informieren Sie die Software-Hotline,
        ///z.B. indem Sie ein Problem m... ähnelt.
        /// </summary>
        public static string Fehler400 {
            get {
                return ResourceManager.GetString("Fehler400", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Der Anwender muss mittels &quot;Settings&quot; die gültigen Zugangsdaten eintragen und das  Programm neu starten ähnelt.
        /// </summary>
        public static string Fehler401 {
            get {
                return ResourceManager.GetString("Fehler401", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Es ist ein Fehler im Netzwerk aufgetreten.
        ///Bitte informieren Sie die Software-Hotline,
        ///z.B. indem Sie ein Problem m... ähnelt.
        /// </summary>
        public static string Fehler404 {
            get {
                return ResourceManager.GetString("Fehler404", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Der Server hat einen Fehler zurückgemeldet.
        ///Bitte informieren Sie die Software-Hotline,
        ///z.B. indem Sie ei... ähnelt.
        /// </summary>
        public static string Fehler500 {
            get {
                return ResourceManager.GetString("Fehler500", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Hilfe ähnelt.
        /// </summary>
        public static string Hilfe {
            get {
                return ResourceManager.GetString("Hilfe", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Hauptdokumentation, Video Tutorials, Technische Probleme behandelt, Softwarehotline, Hygienefibel, Taschenkommentare ähnelt.
        /// </summary>
        public static string Hilfe_Tooltip {
            get {
                return ResourceManager.GetString("Hilfe_Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Hilfe anzeigen ähnelt.
        /// </summary>
        public static string HilfeAnzeigen {
            get {
                return ResourceManager.GetString("HilfeAnzeigen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Kein Fehler ähnelt.
        /// </summary>
        public static string KeinFehler {
            get {
                return ResourceManager.GetString("KeinFehler", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Erhöht die Ansichtsgröße des Programms auf volle Bildschirmgröße ähnelt.
        /// </summary>
        public static string Maximize {
            get {
                return ResourceManager.GetString("Maximize", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Verkleinert die aktuelle Ansichtsgröße des Programms ähnelt.
        /// </summary>
        public static string Minimize {
            get {
                return ResourceManager.GetString("Minimize", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Produktlinie ähnelt.
        /// </summary>
        public static string Produktlinie {
            get {
                return ResourceManager.GetString("Produktlinie", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Öffnet das Menü mit der durchsuchbare Rechtsnormgültigkeitsliste ähnelt.
        /// </summary>
        public static string Produktlinie_Tooltip {
            get {
                return ResourceManager.GetString("Produktlinie_Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Rechtsnormen ähnelt.
        /// </summary>
        public static string Rechtsnormen {
            get {
                return ResourceManager.GetString("Rechtsnormen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Öffnet das Menü mit der durchsuchbare Rechtsnormgültigkeitsliste ähnelt.
        /// </summary>
        public static string Rechtsnormen_Tooltip {
            get {
                return ResourceManager.GetString("Rechtsnormen_Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Verkleinert das Programm auf die Ursprungsgröße ähnelt.
        /// </summary>
        public static string Restore {
            get {
                return ResourceManager.GetString("Restore", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Synchronisation ähnelt.
        /// </summary>
        public static string Synchronisation {
            get {
                return ResourceManager.GetString("Synchronisation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Synchronisation momentan nicht möglich ähnelt.
        /// </summary>
        public static string Synchronisation_NotPossible {
            get {
                return ResourceManager.GetString("Synchronisation_NotPossible", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Übertragung der Daten im Programm und des Programms selbst ähnelt.
        /// </summary>
        public static string Synchronisation_Tooltip {
            get {
                return ResourceManager.GetString("Synchronisation_Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Update ähnelt.
        /// </summary>
        public static string Update {
            get {
                return ResourceManager.GetString("Update", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Vademecum anzeigen ähnelt.
        /// </summary>
        public static string VademekumAnzeigen {
            get {
                return ResourceManager.GetString("VademekumAnzeigen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Vollbildmodus ähnelt.
        /// </summary>
        public static string Vollbild_Modus {
            get {
                return ResourceManager.GetString("Vollbild_Modus", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Warten ähnelt.
        /// </summary>
        public static string Warten {
            get {
                return ResourceManager.GetString("Warten", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Jetzt könnte es zu Datenverlust kommen. Sollte das Programm trotzdem geschlossen werden? ähnelt.
        /// </summary>
        public static string WirklichZumachen {
            get {
                return ResourceManager.GetString("WirklichZumachen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Achtung! ähnelt.
        /// </summary>
        public static string WirklichZumachen_Title {
            get {
                return ResourceManager.GetString("WirklichZumachen_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Zumachen ähnelt.
        /// </summary>
        public static string Zumachen {
            get {
                return ResourceManager.GetString("Zumachen", resourceCulture);
            }
        }
    }
}
