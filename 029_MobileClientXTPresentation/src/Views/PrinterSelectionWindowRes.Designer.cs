namespace MobileClientXT.Presentation.Views {
    /// <summary>
    ///   Eine stark typisierte Ressourcenklasse zum Suchen von lokalisierten Zeichenfolgen usw.
    /// </summary>
    // Diese Klasse wurde von der StronglyTypedResourceBuilder automatisch generiert
    // -Klasse über ein Tool wie ResGen oder Visual Studio automatisch generiert.
    // Um Änderungen hinzuzufügen oder zu entfernen, bearbeiten Sie die .ResX-Datei und führen Sie ResGen
    // mit der /str-Option erneut aus, oder Sie erstellen Ihr VS-Projekt neu.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class PrinterSelectionWindowRes {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal PrinterSelectionWindowRes() {
        }
        
        /// <summary>
        ///   Gibt die zwischengespeicherte ResourceManager-Instanz zurück, die von dieser Klasse verwendet wird.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("MobileClientXT.Presentation.Views.PrinterSelectionWindowRes", typeof(PrinterSelectionWindowRes).Assembly);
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
        
        public static string AdjustPageSize {
            get {
                return ResourceManager.GetString("AdjustPageSize", resourceCulture);
            }
        }
        
        public static string AllPages {
            get {
                return ResourceManager.GetString("AllPages", resourceCulture);
            }
        }
        
        public static string AutoAdjustSize {
            get {
                return ResourceManager.GetString("AutoAdjustSize", resourceCulture);
            }
        }
        
        public static string Close {
            get {
                return ResourceManager.GetString("Close", resourceCulture);
            }
        }
        
        public static string Collate {
            get {
                return ResourceManager.GetString("Collate", resourceCulture);
            }
        }
        
        public static string DefaultSize {
            get {
                return ResourceManager.GetString("DefaultSize", resourceCulture);
            }
        }
        
        public static string DocCompilationFailedCaption {
            get {
                return ResourceManager.GetString("DocCompilationFailedCaption", resourceCulture);
            }
        }
        
        public static string DocCompilationFailedText {
            get {
                return ResourceManager.GetString("DocCompilationFailedText", resourceCulture);
            }
        }
        
        public static string DocumentPreview {
            get {
                return ResourceManager.GetString("DocumentPreview", resourceCulture);
            }
        }
        
        public static string DuplexPrint {
            get {
                return ResourceManager.GetString("DuplexPrint", resourceCulture);
            }
        }
        
        public static string NumberOfCopies {
            get {
                return ResourceManager.GetString("NumberOfCopies", resourceCulture);
            }
        }
        
        public static string PageNumberOf {
            get {
                return ResourceManager.GetString("PageNumberOf", resourceCulture);
            }
        }
        
        public static string PagesFromTo {
            get {
                return ResourceManager.GetString("PagesFromTo", resourceCulture);
            }
        }
        
        public static string PagesToPrint {
            get {
                return ResourceManager.GetString("PagesToPrint", resourceCulture);
            }
        }
        
        public static string PrintDocument {
            get {
                return ResourceManager.GetString("PrintDocument", resourceCulture);
            }
        }
        
        public static string Printer {
            get {
                return ResourceManager.GetString("Printer", resourceCulture);
            }
        }
        
        public static string PrinterSettings {
            get {
                return ResourceManager.GetString("PrinterSettings", resourceCulture);
            }
        }
        
        public static string PrintFailedCaption {
            get {
                return ResourceManager.GetString("PrintFailedCaption", resourceCulture);
            }
        }
        
        public static string PrintFailedMessage {
            get {
                return ResourceManager.GetString("PrintFailedMessage", resourceCulture);
            }
        }
        
        public static string Title {
            get {
                return ResourceManager.GetString("Title", resourceCulture);
            }
        }
        
        public static string ToolTipPrinterInitializationFailed {
            get {
                return ResourceManager.GetString("ToolTipPrinterInitializationFailed", resourceCulture);
            }
        }
        
        public static string UserDefinedSize {
            get {
                return ResourceManager.GetString("UserDefinedSize", resourceCulture);
            }
        }
    }
}
