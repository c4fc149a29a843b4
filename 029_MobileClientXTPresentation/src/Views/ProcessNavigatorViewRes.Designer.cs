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
    public class ProcessNavigatorViewRes {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ProcessNavigatorViewRes() {
        }
        
        /// <summary>
        ///   Gibt die zwischengespeicherte ResourceManager-Instanz zurück, die von dieser Klasse verwendet wird.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("MobileClientXT.Presentation.Views.ProcessNavigatorViewRes", typeof(ProcessNavigatorViewRes).Assembly);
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
        ///   Sucht eine lokalisierte Zeichenfolge, die 3.7 Anzeige gesendeter ähnelt.
        /// </summary>
        public static string Anzeige_gesendeter {
            get {
                return ResourceManager.GetString("Anzeige_gesendeter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die 2.2 Anzeigen ähnelt.
        /// </summary>
        public static string Anzeigen {
            get {
                return ResourceManager.GetString("Anzeigen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die *Bearbeitung vorhandener Anzeigen* ähnelt.
        /// </summary>
        public static string Bearbeitung_vorhandener {
            get {
                return ResourceManager.GetString("Bearbeitung_vorhandener", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die 2.1 Betriebsbesuch ähnelt.
        /// </summary>
        public static string Betriebsbesuch {
            get {
                return ResourceManager.GetString("Betriebsbesuch", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die 2.1.4 Betriebs­besuch: Begehung ähnelt.
        /// </summary>
        public static string Betriebsbesuch_Begehungsliste {
            get {
                return ResourceManager.GetString("Betriebsbesuch_Begehungsliste", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die 2.1.4 Betriebsbesuch: dokumentieren ähnelt.
        /// </summary>
        public static string Betriebsbesuch_dokumentieren {
            get {
                return ResourceManager.GetString("Betriebsbesuch_dokumentieren", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die 2.1.3 Betriebs­besuch: Geplante Probenahmen ähnelt.
        /// </summary>
        public static string Betriebsbesuch_Proben {
            get {
                return ResourceManager.GetString("Betriebsbesuch_Proben", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die 2.1.4 Betriebs­besuch: verwalten ähnelt.
        /// </summary>
        public static string Betriebsbesuch_verwalten {
            get {
                return ResourceManager.GetString("Betriebsbesuch_verwalten", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die 2.1.5 Betriebsbesuch: Weitere Tätigkeit ähnelt.
        /// </summary>
        public static string Betriebsbesuch_WeitereTaetigkeit {
            get {
                return ResourceManager.GetString("Betriebsbesuch_WeitereTaetigkeit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die 2. Betriebsbesuche ähnelt.
        /// </summary>
        public static string Betriebsbesuche {
            get {
                return ResourceManager.GetString("Betriebsbesuche", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die 6. Dokument ähnelt.
        /// </summary>
        public static string Document {
            get {
                return ResourceManager.GetString("Document", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die 2.1.3.3 Geplante Proben ähnelt.
        /// </summary>
        public static string DokGeplanterProben {
            get {
                return ResourceManager.GetString("DokGeplanterProben", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die 1.1/1.2 Stammdaten Bearbeiten/Betrieb auswählen? ähnelt.
        /// </summary>
        public static string Edit {
            get {
                return ResourceManager.GetString("Edit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Es wurde wenigstens eine Anzeige angelegt. Wenn Sie den Assistenten verlassen, gehen alle Eingaben ähnelt.
        /// </summary>
        public static string EingabenNachricht {
            get {
                return ResourceManager.GetString("EingabenNachricht", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Unvollständige Eingaben verwerfen? ähnelt.
        /// </summary>
        public static string EingabenUnfertig {
            get {
                return ResourceManager.GetString("EingabenUnfertig", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die 2.1.3.3 Geplante Proben ähnelt.
        /// </summary>
        public static string Geplante_NRKPProben {
            get {
                return ResourceManager.GetString("Geplante_NRKPProben", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die 2.1.3.3 Geplante Proben ähnelt.
        /// </summary>
        public static string Geplante_Proben {
            get {
                return ResourceManager.GetString("Geplante_Proben", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Hyg. Probenahmen ähnelt.
        /// </summary>
        public static string HygProbenahmen {
            get {
                return ResourceManager.GetString("HygProbenahmen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Hyg. Probenahmen - bearbeiten ähnelt.
        /// </summary>
        public static string HygProbenahmen_bearbeiten {
            get {
                return ResourceManager.GetString("HygProbenahmen_bearbeiten", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Hyg. Probenahmen (gesendet) ähnelt.
        /// </summary>
        public static string HygProbenahmen_gesendet {
            get {
                return ResourceManager.GetString("HygProbenahmen_gesendet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die 7. Kontrollen ähnelt.
        /// </summary>
        public static string Kontrollen {
            get {
                return ResourceManager.GetString("Kontrollen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die 2.3.2 Kontrolle - bearbeiten ähnelt.
        /// </summary>
        public static string Kontrollen_bearbeiten {
            get {
                return ResourceManager.GetString("Kontrollen_bearbeiten", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die 2.3.3 Kontrollen (gesendet) ähnelt.
        /// </summary>
        public static string Kontrollen_gesendet {
            get {
                return ResourceManager.GetString("Kontrollen_gesendet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Verwaltung ähnelt.
        /// </summary>
        public static string Manage {
            get {
                return ResourceManager.GetString("Manage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die NRKP-Probenahmen, Probenahmeplanung, Probenahmebescheinigung ähnelt.
        /// </summary>
        public static string NrkpProbenahmen {
            get {
                return ResourceManager.GetString("NrkpProbenahmen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die 2.2.4 NRKP-Probenahmen - bearbeiten ähnelt.
        /// </summary>
        public static string NrkpProbenahmen_bearbeiten {
            get {
                return ResourceManager.GetString("NrkpProbenahmen_bearbeiten", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die 2.2.5 NRKP-Probenahmen (gesendet) ähnelt.
        /// </summary>
        public static string NrkpProbenahmen_gesendet {
            get {
                return ResourceManager.GetString("NrkpProbenahmen_gesendet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Probenahmen:Hyg. ähnelt.
        /// </summary>
        public static string PPHygProbenahmen {
            get {
                return ResourceManager.GetString("PPHygProbenahmen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Probenahmen:NRKP ähnelt.
        /// </summary>
        public static string PPNrkpProbenahmen {
            get {
                return ResourceManager.GetString("PPNrkpProbenahmen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Probenahmen:Std ähnelt.
        /// </summary>
        public static string PPProbenahmen_Standard {
            get {
                return ResourceManager.GetString("PPProbenahmen_Standard", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die 2.1.3 Proben ähnelt.
        /// </summary>
        public static string Probenahmen {
            get {
                return ResourceManager.GetString("Probenahmen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die 2.1.3.4 Probenahmen - bearbeiten ähnelt.
        /// </summary>
        public static string Probenahmen_bearbeiten {
            get {
                return ResourceManager.GetString("Probenahmen_bearbeiten", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die 2.1.3.5 Probenahmen (gesendet) ähnelt.
        /// </summary>
        public static string Probenahmen_gesendet {
            get {
                return ResourceManager.GetString("Probenahmen_gesendet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Probenahmen ähnelt.
        /// </summary>
        public static string Probenahmen_Standard {
            get {
                return ResourceManager.GetString("Probenahmen_Standard", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die 3.6 Risikobeurteilungen ähnelt.
        /// </summary>
        public static string Risikobeurteilungen {
            get {
                return ResourceManager.GetString("Risikobeurteilungen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die 3.6.4 Risikobeurteilungen: bearbeiten - Vorhandene Risikobeurteilungen bearbeiten ähnelt.
        /// </summary>
        public static string Risikobeurteilungen_bearbeiten {
            get {
                return ResourceManager.GetString("Risikobeurteilungen_bearbeiten", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die 3.6.3 Risikobeurteilungen: Vorhandene Risikobeurteilungen bearbeiten ähnelt.
        /// </summary>
        public static string Risikobeurteilungen_erstellen {
            get {
                return ResourceManager.GetString("Risikobeurteilungen_erstellen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die 3.6.5 Risikobeurteilungen (gesendet) ähnelt.
        /// </summary>
        public static string Risikobeurteilungen_gesendet {
            get {
                return ResourceManager.GetString("Risikobeurteilungen_gesendet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die 2.1.1.4 Tätigkeit (Historie) ähnelt.
        /// </summary>
        public static string TaetigkeitHistorie {
            get {
                return ResourceManager.GetString("TaetigkeitHistorie", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die 5. Vademekum ähnelt.
        /// </summary>
        public static string Vademekum {
            get {
                return ResourceManager.GetString("Vademekum", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die 2.2.3 Anzeigen ansehen ähnelt.
        /// </summary>
        public static string View {
            get {
                return ResourceManager.GetString("View", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die 2.5 Weitere Tätigkeiten ähnelt.
        /// </summary>
        public static string WeitereTaetigkeiten {
            get {
                return ResourceManager.GetString("WeitereTaetigkeiten", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die 2.2.1.1: Weitere Tätigkeiten - bearbeiten ähnelt.
        /// </summary>
        public static string Weiteretaetigkeiten_bearbeiten {
            get {
                return ResourceManager.GetString("Weiteretaetigkeiten_bearbeiten", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die 2.5.3 Weitere Tätigkeiten (gesendet) ähnelt.
        /// </summary>
        public static string Weiteretaetigktein_gesendet {
            get {
                return ResourceManager.GetString("Weiteretaetigktein_gesendet", resourceCulture);
            }
        }
    }
}
