namespace MobileClientXT.Presentation.Views {
    
    
    /// <summary>
    ///   Eine stark typisierte Ressourcenklasse, um lokalisierte Zeichenfolgen usw. zu suchen.
    /// </summary>
    // Diese Klasse wurde von der StronglyTypedResourceBuilder automatisch generiert
    // -Klasse über ein Tool wie ResGen oder Visual Studio automatisch generiert.
    // Um Änderungen vorzunehmen, bearbeiten Sie die .ResX-Datei und führen Sie ResGen
    // erneut aus (mit der Option /str), oder Sie erstellen Ihr VS-Projekt neu.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class DocumentPrintViewRes {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal DocumentPrintViewRes() {
        }
        
        /// <summary>
        ///   Gibt die zwischengespeicherte ResourceManager-Instanz zurück, die von dieser Klasse verwendet wird.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("MobileClientXT.Presentation.Views.DocumentPrintViewRes", typeof(DocumentPrintViewRes).Assembly);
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
        
        public static string NoShow {
            get {
                return ResourceManager.GetString("NoShow", resourceCulture);
            }
        }
        
        public static string Senden {
            get {
                return ResourceManager.GetString("Senden", resourceCulture);
            }
        }
        
        public static string Senden_Tooltip {
            get {
                return ResourceManager.GetString("Senden_Tooltip", resourceCulture);
            }
        }
        
        public static string Speichern {
            get {
                return ResourceManager.GetString("Speichern", resourceCulture);
            }
        }
        
        public static string Speichern_Tooltip {
            get {
                return ResourceManager.GetString("Speichern_Tooltip", resourceCulture);
            }
        }
        
        public static string Starten {
            get {
                return ResourceManager.GetString("Starten", resourceCulture);
            }
        }
        
        public static string Starten_Tooltip {
            get {
                return ResourceManager.GetString("Starten_Tooltip", resourceCulture);
            }
        }
        
        public static string Zuruck {
            get {
                return ResourceManager.GetString("Zuruck", resourceCulture);
            }
        }
        
        public static string Zuruck_Tooltip {
            get {
                return ResourceManager.GetString("Zuruck_Tooltip", resourceCulture);
            }
        }
    }
}
