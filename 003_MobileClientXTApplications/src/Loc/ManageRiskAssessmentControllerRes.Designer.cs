namespace MobileClientXT.Applications.Loc {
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
    public class ManageRiskAssessmentControllerRes {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ManageRiskAssessmentControllerRes() {
        }
        
        /// <summary>
        ///   Gibt die zwischengespeicherte ResourceManager-Instanz zurück, die von dieser Klasse verwendet wird.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("MobileClientXT.Applications.Loc.ManageRiskAssessmentControllerRes", typeof(ManageRiskAssessmentControllerRes).Assembly);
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
        ///   Sucht eine lokalisierte Zeichenfolge, die Zurück ohne zu Speichern ähnelt.
        /// </summary>
        public static string BearbeitungBeenden {
            get {
                return ResourceManager.GetString("BearbeitungBeenden", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Bearbeitung beenden ähnelt.
        /// </summary>
        public static string BearbeitungBeenden_Title {
            get {
                return ResourceManager.GetString("BearbeitungBeenden_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Zum Bearbeiten antippen ähnelt.
        /// </summary>
        public static string BearbeitungsModus {
            get {
                return ResourceManager.GetString("BearbeitungsModus", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Änderungen im  Bearbeitungsmodus werden verworfen. Wollen Sie wirklich beenden? ähnelt.
        /// </summary>
        public static string BearbeitungsModusErzwingen {
            get {
                return ResourceManager.GetString("BearbeitungsModusErzwingen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Ausstehend ähnelt.
        /// </summary>
        public static string HEADING_OPEN_LIST {
            get {
                return ResourceManager.GetString("HEADING_OPEN_LIST", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Erfolgreich übermittelt ähnelt.
        /// </summary>
        public static string HEADING_TRANSMITTED_LIST {
            get {
                return ResourceManager.GetString("HEADING_TRANSMITTED_LIST", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ZURÜCK ähnelt.
        /// </summary>
        public static string NAV_BACK {
            get {
                return ResourceManager.GetString("NAV_BACK", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Wollen Sie den Vorgang abbrechen? Alle Änderungen gehen verloren. ähnelt.
        /// </summary>
        public static string ProzessAbbrechen {
            get {
                return ResourceManager.GetString("ProzessAbbrechen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Abbrechen? ähnelt.
        /// </summary>
        public static string ProzessAbbrechen_Title {
            get {
                return ResourceManager.GetString("ProzessAbbrechen_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Möchten Sie die Risikobeurteilung ähnelt.
        /// </summary>
        public static string RisikobeurteilungEntfernen {
            get {
                return ResourceManager.GetString("RisikobeurteilungEntfernen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Risikobeurteilung entfernen ähnelt.
        /// </summary>
        public static string RisikobeurteilungEntfernen_Title {
            get {
                return ResourceManager.GetString("RisikobeurteilungEntfernen_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die wirklich aus der Liste entfernen? ähnelt.
        /// </summary>
        public static string RisikobeurteilungEntfernenAddOn {
            get {
                return ResourceManager.GetString("RisikobeurteilungEntfernenAddOn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Zurück zu Risikobeurteilungen ähnelt.
        /// </summary>
        public static string ZuruckRisikobeurteilungen {
            get {
                return ResourceManager.GetString("ZuruckRisikobeurteilungen", resourceCulture);
            }
        }
    }
}
